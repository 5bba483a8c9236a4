/*
 * Opens a serial port through the native library and wraps the handle as an aioSci, so release and
 * status reads go through the base class.
 */
namespace Garvetra.Aio
{
    using System.Runtime.InteropServices;

    public class aioSciComm : aioSci
    {
        private const string dllName = "aio";

        public unsafe aioSciComm(AIO_SCI_COMM* i_pSciComm) : base((AIO_SCI*)i_pSciComm)
        {
        }

        [DllImport(dllName)]
        public unsafe static extern AIO_SCI_COMM* aioSciComm_OpenB8PNS1(uint i_Port, uint i_BaudRate);

        public static aioSciComm OpenB8PNS1(uint i_Port, uint i_BaudRate)
        {
            unsafe
            {
                // A null handle from the native open makes OpenB8PNS1 return null, so callers must
                // check the result before use.
                AIO_SCI_COMM* pSciComm = aioSciComm_OpenB8PNS1(i_Port, i_BaudRate);
                if (pSciComm != null)
                {
                    aioSciComm aio_sci_comm = new aioSciComm(pSciComm);
                    if (aio_sci_comm != null)
                    {
                        return aio_sci_comm;
                    }
                    aioSci_Destroy((AIO_SCI*)pSciComm);
                }
            }
            return null;
        }
    }
}
