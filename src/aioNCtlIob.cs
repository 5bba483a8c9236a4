/*
 * Adds node-information lookup to the node-control wrapper for the aio-iob library; GetNodeInfo
 * copies the native data into m_NodeInfo.
 */
namespace Garvetra.Aio
{
    using System.Runtime.InteropServices;

    public class aioNCtlIob : aioNodeCtl
    {
        private const string dllName = "aio-iob";

        /// <summary>
        /// Stays at its default until GetNodeInfo runs, so its FIRMINFO arrays are null before
        /// then.
        /// </summary>
        public aioNMgrIob.NODEINFO m_NodeInfo;

        [DllImport(dllName)]
        public static extern unsafe void aioNCtlIob_GetNodeInfo(AIO_NCTL_IOB* i_pNodeCtl, ref aioNMgrIob.NODEINFO o_NodeInfo);

        public unsafe aioNCtlIob(AIO_NCTL_IOB* i_pNodeCtl) : base((AIO_NCTL*)i_pNodeCtl)
        {
        }

        public void GetNodeInfo()
        {
            unsafe
            {
                aioNCtlIob_GetNodeInfo((AIO_NCTL_IOB*)m_pNodeCtl, ref m_NodeInfo);
            }
        }
    }
}
