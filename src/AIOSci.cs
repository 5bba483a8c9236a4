/*
 * Wraps a native serial-communication handle and keeps a copy of its transfer counters.
 * GetCommStatus fills m_CommStatus by reference, so callers read that field only after calling it.
 * aioSciComm hands its handle in here, and node managers read m_pSci when they are created.
 */
namespace Garvetra.Aio
{
    using System.Runtime.InteropServices;

    public class aioSci
    {
        private const string dllName = "aio";

        public unsafe AIO_SCI* m_pSci = null;
        /// <summary>
        /// Holds the last counters copied by GetCommStatus; it stays all zero until the first call.
        /// </summary>
        public COMMSTATUS m_CommStatus;

        [DllImport(dllName)]
        public static extern unsafe void aioSci_Destroy(AIO_SCI* i_pSci);

        [DllImport(dllName)]
        public unsafe static extern void aioSci_GetCommStatus(AIO_SCI* i_pSci, ref COMMSTATUS o_CommStatus);

        public unsafe aioSci(AIO_SCI* i_pSci)
        {
            this.m_pSci = i_pSci;
        }

        ~aioSci()
        {
            this.Destroy();
        }

        public void Destroy()
        {
            unsafe
            {
                if (m_pSci != null)
                {
                    aioSci_Destroy(m_pSci);
                    m_pSci = null;
                }
            }
        }

        public void GetCommStatus()
        {
            unsafe
            {
                aioSci_GetCommStatus(m_pSci, ref m_CommStatus);
            }
        }

        /// <summary>
        /// Default sequential layout: field order and types must match the native struct the
        /// library writes.
        /// </summary>
        public unsafe struct COMMSTATUS
        {
            // オープンされているポートの数
            public ushort cntOpened;
            // 送信データ数 [byte]
            public ulong cbSend;
            // 受信データ数 [byte]
            public ulong cbRecv;
            // 送信回数 [回]
            public uint cntSend;
            // 受信回数 [回]
            public uint cntRecv;
            // 送信エラー回数 [回]
            public uint cntSendErr;
            // 受信エラー回数 [回]
            public uint cntRecvErr;
        }
    }
}
