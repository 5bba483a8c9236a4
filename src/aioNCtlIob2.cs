/*
 * Holds an IOB2 node-control handle, stored through the IOB wrapper's pointer.
 */
namespace Garvetra.Aio
{
    public class aioNCtlIob2 : aioNCtlIob
    {
        public unsafe aioNCtlIob2(AIO_NCTL_IOB2* i_pNodeCtl) : base((AIO_NCTL_IOB*)i_pNodeCtl)
        {
        }
    }
}
