/*
 * Creates an IOB2 node manager on an aioSci handle, with the same null-on-failure pattern as the
 * IOB manager. The TBS and UJK device factories take the result.
 */
namespace Garvetra.Aio
{
    using System.Runtime.InteropServices;

    public class aioNMgrIob2 : aioNMgrIob
    {
        private const string dllName = "aio-iob";

        [DllImport(dllName)]
        public unsafe static extern AIO_NMGR_IOB2* aioNMgrIob2_Create(AIO_SCI* i_pSci, uint i_bfMode);

        public unsafe aioNMgrIob2(AIO_NMGR_IOB2* i_pNodeMgr) : base((AIO_NMGR_IOB*)i_pNodeMgr)
        {
        }

        public static aioNMgrIob2 Create(aioSci i_pSci, MODEFLAG i_bfMode)
        {
            unsafe
            {
                // The import lives in the aio-iob library like the base manager's; a null i_pSci
                // throws before the native call.
                AIO_NMGR_IOB2* pNodeMgr = aioNMgrIob2_Create(i_pSci.m_pSci, (uint)i_bfMode);
                if (pNodeMgr != null)
                {
                    aioNMgrIob2 aio_manager_iob2 = new aioNMgrIob2(pNodeMgr);
                    if (aio_manager_iob2 != null)
                    {
                        return aio_manager_iob2;
                    }
                    aioNodeMgr.aioNodeMgr_Destroy((AIO_NMGR*)pNodeMgr);
                }
            }
            return null;
        }
    }
}
