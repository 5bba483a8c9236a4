/*
 * Wraps a native node-control handle: the instance keeps the raw pointer and each instance method
 * forwards it to the matching aio export. Subclasses store their own handle types here by casting,
 * so all of them share this pointer and its release path. That release runs once, through Destroy
 * or the finalizer.
 */
namespace Garvetra.Aio
{
    using System.Runtime.InteropServices;

    public class aioNodeCtl
    {
        private const string dllName = "aio";

        public unsafe AIO_NCTL* m_pNodeCtl = null;

        [DllImport(dllName)]
        public unsafe static extern void aioNodeCtl_Destroy(AIO_NCTL* i_pNodeCtl);

        [DllImport(dllName)]
        public static extern unsafe int aioNodeCtl_GetState(AIO_NCTL* i_pNodeCtl);

        /// <summary>
        /// I1 marshals the return as a one-byte C bool instead of the default four-byte value.
        /// </summary>
        [DllImport(dllName)]
        [return: MarshalAs(UnmanagedType.I1)]
        public unsafe static extern bool aioNodeCtl_IsReady(AIO_NCTL* i_pNodeCtl, int i_State);

        [DllImport(dllName)]
        [return: MarshalAs(UnmanagedType.I1)]
        public unsafe static extern bool aioNodeCtl_IsError(AIO_NCTL* i_pNodeCtl, int i_State);

        [DllImport(dllName)]
        public unsafe static extern void aioNodeCtl_UpdateDevicesStatus();

        public unsafe aioNodeCtl(AIO_NCTL* i_pNodeCtl)
        {
            this.m_pNodeCtl = i_pNodeCtl;
        }

        /// <summary>
        /// If the caller never called Destroy, the handle is released here; otherwise the pointer
        /// is already null and nothing happens.
        /// </summary>
        ~aioNodeCtl()
        {
            this.Destroy();
        }

        public void Destroy()
        {
            unsafe
            {
                if (m_pNodeCtl != null)
                {
                    aioNodeCtl_Destroy(m_pNodeCtl);
                    m_pNodeCtl = null;
                }
            }
        }

        public int GetState()
        {
            unsafe
            {
                return aioNodeCtl_GetState(m_pNodeCtl);
            }
        }

        public bool IsReady(int i_State)
        {
            unsafe
            {
                return aioNodeCtl_IsReady(m_pNodeCtl, i_State);
            }
        }

        public bool IsError(int i_State)
        {
            unsafe
            {
                return aioNodeCtl_IsError(m_pNodeCtl, i_State);
            }
        }

        /// <summary>
        /// Takes no handle, so it is static and needs no instance.
        /// </summary>
        public static void UpdateDevicesStatus()
        {
            aioNodeCtl_UpdateDevicesStatus();
        }
    }
}
