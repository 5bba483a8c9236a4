/*
 * Runs a whole session with one TBS cabinet board. It starts the logging and driver libraries,
 * opens the USB CDC link for a serial number, and builds an IOB2 node manager with a TBS node on
 * it. It then starts managing and polls until the node is ready. Next it sends a fixed set of
 * lamp, LED, volume, counter and tape LED commands and reads the device and link counters.
 * Everything is torn down in the reverse order of creation, and any failure returns exit code 1.
 */
using System;
using System.Text;
using Garvetra.Acc;
using Garvetra.Aio;

namespace Garvetra.Aio.Example
{
    /// <summary>
    /// What a game does with a TBS cabinet: open the board by its serial number, wait for it,
    /// drive its lamps, LEDs, volume and coin counter, read its status, and close everything.
    /// Usage: dotnet run --project example [serial number]
    /// </summary>
    public static class Program
    {
        private const uint DevId = 0;
        private const int ReadyTries = 10;

        /// <summary>
        /// Logged at INFO. Reports only reach the log between acSystem.SystemInitialize and
        /// SystemFinalize, which is why every Step call sits between those two calls.
        /// </summary>
        private static void Step(string i_szMsg)
        {
            Console.WriteLine(i_szMsg);
            acSystem.LogReport(acSystem.AC_LOG_LEVEL.AC_LOG_LEVEL_INFO, "example", i_szMsg);
        }

        /// <summary>
        /// Returns 1 so that Main can exit with it directly through return Fail(...).
        /// </summary>
        private static int Fail(string i_szMsg)
        {
            Console.WriteLine("failed: " + i_szMsg);
            acSystem.LogReport(acSystem.AC_LOG_LEVEL.AC_LOG_LEVEL_FATAL, "example", i_szMsg);
            return 1;
        }

        public static int Main(string[] i_Args)
        {
            // Defaults to serial 1; uint.Parse throws on a non-numeric or negative argument.
            uint serialNumber = i_Args.Length > 0 ? uint.Parse(i_Args[0]) : 1;

            // acSystem is opened first and closed last, so the driver steps can be logged
            // throughout.
            acSystem.SystemInitialize();
            aioSystem.SystemInitialize();
            Step("driver open");

            aioSciComm link = aioIob2Bi2x.OpenSciUsbCdc(serialNumber);
            if (link == null)
            {
                return Fail("no USB CDC link to the board with serial " + serialNumber);
            }
            Step("link open to the board with serial " + serialNumber);
            aioNMgrIob2 manager = aioNMgrIob2.Create(link, aioNMgrIob.MODEFLAG.MF_ENABLE_SENDRECV_FAILED_RETRY);
            if (manager == null)
            {
                return Fail("no node manager on the link");
            }
            aioIob2Bi2xTBS tbs = aioIob2Bi2xTBS.Create(manager, DevId);
            if (tbs == null)
            {
                return Fail("no TBS node with device id " + DevId);
            }
            manager.BeginManage();
            Step("manager and TBS node created, managing");

            // The post-increment bounds the polling: tries runs from 0 to 9 while the loop
            // continues, so there are at most ten UpdateDevicesStatus calls. A ready or error
            // state ends the loop before tries is counted.
            int tries = 0;
            int state = tbs.GetState();
            while (!tbs.IsReady(state) && !tbs.IsError(state) && tries++ < ReadyTries)
            {
                aioNodeCtl.UpdateDevicesStatus();
                state = tbs.GetState();
            }
            // Covers the error state, and also a timeout where the state is still neither ready
            // nor in error.
            if (!tbs.IsReady(state))
            {
                return Fail("the TBS node is not ready (state " + state + ")");
            }
            tbs.GetNodeInfo();
            // FirmInfo.Type is a NUL-padded byte array, so its trailing zero bytes are trimmed
            // before printing.
            Step(string.Format("node ready: node id {0}, device id {1}, firmware type {2}",
                tbs.m_NodeInfo.NodeId, tbs.m_NodeInfo.DevId, Encoding.ASCII.GetString(tbs.m_NodeInfo.FirmInfo.Type).TrimEnd('\0')));

            tbs.SetIccrLed(0x0000ff);
            tbs.SetStickLed(0xff8000);
            tbs.SetButton0Lamp(true);
            tbs.SetIrLed(true);
            tbs.SetAmpVolume(aioIob2Bi2xTBS.AMP.AMP_HP, 8);
            tbs.AddCounter(aioIob2Bi2xTBS.COUNTER.COUNTER_COIN, 1);
            // Three bytes per LED across the title strip. The loop sets the first byte of each LED
            // to 0xff and leaves the other two at 0.
            byte[] title = new byte[(int)aioIob2Bi2xTBS.TAPELED_CNT.TAPELED_CNT_TITLE * 3];
            for (int i = 0; i < title.Length; i += 3)
            {
                title[i] = 0xff;
            }
            tbs.SetTapeLedData(aioIob2Bi2xTBS.TAPELED.TAPELED_TITLE, title);
            Step("cabinet driven: ICCR and stick LEDs, button lamp, IR LED, headphone volume, coin counter, title strip");

            // Polled first so that the status copied by GetDeviceStatus reflects the commands just
            // sent.
            aioNodeCtl.UpdateDevicesStatus();
            tbs.GetDeviceStatus();
            Step(string.Format("status: input {0}, output {1}, I/O reset {2}, tape LED {3}, device I/O {4}",
                tbs.m_DevStatus.InputCounter, tbs.m_DevStatus.OutputCounter, tbs.m_DevStatus.IoResetCounter,
                tbs.m_DevStatus.TapeLedCounter, tbs.m_DevStatus.Input.DevIoCounter));
            manager.GetCommStatus();
            Step(string.Format("link: {0} open, sent {1} ({2} bytes), received {3} ({4} bytes), packets sent {5}, received {6}",
                manager.m_CommStatus.cntOpened, manager.m_CommStatus.cntSend, manager.m_CommStatus.cbSend,
                manager.m_CommStatus.cntRecv, manager.m_CommStatus.cbRecv, manager.m_CommStatus.cntPktSend, manager.m_CommStatus.cntPktRecv));

            tbs.Destroy();
            manager.Destroy();
            link.Destroy();
            Step("node, manager and link destroyed");
            aioSystem.SystemFinalize();
            acSystem.SystemFinalize();
            return 0;
        }
    }
}
