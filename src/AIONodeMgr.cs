/*
 * Wraps a native node-manager handle the same way the node-control wrapper does: a raw pointer,
 * thin static imports, and instance methods that forward the pointer. Subclasses store their
 * manager types here by casting. Release goes through aioNodeMgr_Destroy once, after which the
 * field is null.
 */
namespace Garvetra.Aio
{
    using System.Runtime.InteropServices;

    public class aioNodeMgr
    {
        private const string dllName = "aio";

        public unsafe AIO_NMGR* m_pNodeMgr = null;

        [DllImport(dllName)]
        public static extern unsafe void aioNodeMgr_Destroy(AIO_NMGR* i_pNodeMgr);

        [DllImport(dllName)]
        public static extern unsafe int aioNodeMgr_GetState(AIO_NMGR* i_pNodeMgr);

        /// <summary>
        /// The one-byte I1 return matches a native C bool; without it the default marshals a
        /// four-byte value.
        /// </summary>
        [DllImport(dllName)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern unsafe bool aioNodeMgr_IsReady(AIO_NMGR* i_pNodeMgr, int i_State);

        [DllImport(dllName)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern unsafe bool aioNodeMgr_IsError(AIO_NMGR* i_pNodeMgr, int i_State);

        public unsafe aioNodeMgr(AIO_NMGR* i_pNodeMgr)
        {
            this.m_pNodeMgr = i_pNodeMgr;
        }

        ~aioNodeMgr()
        {
            this.Destroy();
        }

        public void Destroy()
        {
            unsafe
            {
                // The null check plus the reset makes repeated calls do nothing, including the
                // finalizer's call after an explicit Destroy.
                if (m_pNodeMgr != null)
                {
                    aioNodeMgr_Destroy(m_pNodeMgr);
                    m_pNodeMgr = null;
                }
            }
        }

        public int GetState()
        {
            unsafe
            {
                return aioNodeMgr_GetState(m_pNodeMgr);
            }
        }

        public bool IsReady(int i_State)
        {
            unsafe
            {
                return aioNodeMgr_IsReady(m_pNodeMgr, i_State);
            }
        }

        public bool IsError(int i_State)
        {
            unsafe
            {
                return aioNodeMgr_IsError(m_pNodeMgr, i_State);
            }
        }
    }
}
