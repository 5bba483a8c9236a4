/*
 * Wraps a native IOB node manager built on top of an open serial handle. Create passes the aioSci
 * pointer and mode flags to the native library and returns null if no manager comes back.
 * GetCommStatus copies counters into m_CommStatus, and BeginManage is called on the stored handle.
 * NODEINFO and the firmware structs give the layout that aioNCtlIob reads node data into.
 */
namespace Garvetra.Aio
{
    using System;
    using System.Runtime.InteropServices;

    public class aioNMgrIob : aioNodeMgr
    {
        private const string dllName = "aio-iob";

        /// <summary>
        /// Filled by GetCommStatus. Its first seven fields follow the same order as
        /// aioSci.COMMSTATUS, and packet counters come after them.
        /// </summary>
        public COMMSTATUS m_CommStatus;

        [DllImport(dllName)]
        public unsafe static extern AIO_NMGR_IOB* aioNMgrIob_Create(AIO_SCI* i_pSci, uint i_bfMode);

        [DllImport(dllName)]
        public unsafe static extern void aioNMgrIob_GetCommStatus(AIO_NMGR_IOB* i_pNodeMgr, ref COMMSTATUS o_CommStatus);

        [DllImport(dllName)]
        public unsafe static extern void aioNMgrIob_BeginManage(AIO_NMGR_IOB* i_pNodeMgr);

        public unsafe aioNMgrIob(AIO_NMGR_IOB* i_pNodeMgr) : base((AIO_NMGR*)i_pNodeMgr)
        {
        }

        public static aioNMgrIob Create(aioSci i_pSci, MODEFLAG i_bfMode)
        {
            unsafe
            {
                // A null i_pSci throws NullReferenceException here.
                // MF_ENABLE_SENDRECV_FAILED_RETRY goes out as 1 and (MODEFLAG)0 as 0.
                AIO_NMGR_IOB* pNodeMgr = aioNMgrIob_Create(i_pSci.m_pSci, (uint)i_bfMode);
                if (pNodeMgr != null)
                {
                    aioNMgrIob aio_manager_iob = new aioNMgrIob(pNodeMgr);
                    if (aio_manager_iob != null)
                    {
                        return aio_manager_iob;
                    }
                    aioNodeMgr.aioNodeMgr_Destroy((AIO_NMGR*)pNodeMgr);
                }
            }
            return null;
        }

        public void GetCommStatus()
        {
            unsafe
            {
                aioNMgrIob_GetCommStatus((AIO_NMGR_IOB*)m_pNodeMgr, ref m_CommStatus);
            }
        }

        public void BeginManage()
        {
            unsafe
            {
                aioNMgrIob_BeginManage((AIO_NMGR_IOB*)m_pNodeMgr);
            }
        }

        /// <summary>
        /// Order and types must match the native struct, since it is filled by reference with
        /// default sequential layout.
        /// </summary>
        public unsafe struct COMMSTATUS
        {
            public ushort cntOpened;
            public ulong cbSend;
            public ulong cbRecv;
            public uint cntSend;
            public uint cntRecv;
            public uint cntSendErr;
            public uint cntRecvErr;
            public ulong cbRecvDiscard;
            public uint cntPktSend;
            public uint cntPktRecv;
            public uint cntRecvPktDiscard;
            public uint cntRecvPktLost;
            public uint cntSendRecvFailed;
        }

        /// <summary>
        /// The ByValArray and ByValTStr fields are stored inline with fixed sizes. That makes the
        /// struct non-blittable, so the marshaller copies it in and out.
        /// </summary>
        public unsafe struct FIRMINFO
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] Type;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public byte[] Flag;
            public FIRMVER FirmVer;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public sbyte[] PCode;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] BuildTime;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            public byte[] ExFlags;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] PRomSum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] BRomSum;
            /// <summary>
            /// With the default ANSI character set this takes 128 bytes inline and is read as a
            /// string up to the first null.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string Detail;
        }

        public unsafe struct FIRMVER
        {
            public byte Major;
            public byte Minor;
            public byte Revision;
        }

        public enum MODEFLAG
        {
            MF_ENABLE_SENDRECV_FAILED_RETRY = 1
        }

        /// <summary>
        /// Embedded in aioNCtlIob.m_NodeInfo; FirmInfo is inline, so its fixed arrays sit within
        /// this struct.
        /// </summary>
        public unsafe struct NODEINFO
        {
            public byte NodeIdSetResult;
            public byte NodeId;
            public byte DevId;
            public FIRMINFO FirmInfo;
        }
    }
}
