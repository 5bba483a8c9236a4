/*
 * Drives the board driver wrappers through each job a game needs: opening serial and USB CDC
 * links, creating IOB and IOB2 managers on them, creating AC1, TBS and UJK nodes, sending
 * commands, reading node, device and link status, and writing firmware. xUnit builds a new
 * instance per test, so the constructor opens the driver and Dispose closes it. Dispose also
 * destroys whatever manager and link are left in m_Mgr and m_Link; tests destroy any other objects
 * they create themselves. Output commands are checked twice, through the lines captured from
 * stderr and through the counters in the device status.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Xunit;

namespace Garvetra.Aio.Tests
{
    /// <summary>
    /// Jobs 1 and 3 to 15 through the wrappers, as a game calls them, on the stand-in of the board
    /// driver. Each test opens the driver, uses its own ports and serial numbers, and destroys what
    /// it made, so that no finalizer runs into a later test.
    /// </summary>
    public class DriverTests : IDisposable
    {
        /// <summary>
        /// Mode flag shared by every manager the tests create.
        /// </summary>
        private const aioNMgrIob.MODEFLAG RETRY = aioNMgrIob.MODEFLAG.MF_ENABLE_SENDRECV_FAILED_RETRY;

        /// <summary>
        /// Set by Manage or directly by a test. Dispose destroys whatever is left in these two,
        /// manager first.
        /// </summary>
        private aioSciComm m_Link;
        private aioNMgrIob2 m_Mgr;

        /// <summary>
        /// Runs before every test and is paired with the SystemFinalize in Dispose.
        /// </summary>
        public DriverTests()
        {
            aioSystem.SystemInitialize();
        }

        /// <summary>
        /// The manager is destroyed before the link it was created on. The ?. skips tests that
        /// never set one, such as those that use only a link.
        /// </summary>
        public void Dispose()
        {
            m_Mgr?.Destroy();
            m_Link?.Destroy();
            aioSystem.SystemFinalize();
        }

        /// <summary>
        /// Opens the USB CDC link of the board with this serial number and an IOB2 manager on it.
        /// </summary>
        private aioNMgrIob2 Manage(uint i_SerialNumber)
        {
            // Each test passes its own serial number, because a serial that is already open is
            // refused, as BusyPortsAndDeviceIdsAreRefused shows.
            m_Link = aioIob2Bi2x.OpenSciUsbCdc(i_SerialNumber);
            m_Mgr = aioNMgrIob2.Create(m_Link, RETRY);
            return m_Mgr;
        }

        /// <summary>
        /// Builds an AC1 node with every setting zeroed except the LED count of tape LED channel 1.
        /// The arrays passed hold four coins, four counters, four amp volumes and eight tape LED
        /// channels.
        /// </summary>
        private aioIob2Bi2xAC1 CreateAC1(uint i_DevId, ushort i_cntTapeLedCh1)
        {
            aioIob2Bi2xAC1.SETTING setting = new aioIob2Bi2xAC1.SETTING
            {
                m_aCoin = new aioIob2Bi2xAC1.SETTING_COIN[4],
                m_aCounter = new aioIob2Bi2xAC1.SETTING_COUNTER[4],
                m_aAmpVol = new aioIob2Bi2xAC1.SETTING_AMPVOL[4],
                m_aTapeLed = new ushort[8],
            };
            // This count is the channel size that SetTapeLedDataPart later logs, for example "of
            // 60" when 60 is passed.
            setting.m_aTapeLed[1] = i_cntTapeLedCh1;
            return aioIob2Bi2xAC1.Create(m_Mgr, i_DevId, ref setting);
        }

        [Fact]
        public void Job1_LinksOpenOnlyWhileTheDriverIsOpen()
        {
            aioSciComm link = aioSciComm.OpenB8PNS1(1, 115200);
            Assert.NotNull(link);
            link.Destroy();

            // With the driver closed, opening a link returns null. Port 2 is used so that a
            // refusal can't come from port 1 being busy.
            aioSystem.SystemFinalize();
            Assert.Null(aioSciComm.OpenB8PNS1(2, 115200));
            // Reopened so that the SystemFinalize in Dispose still has an initialize to pair with.
            aioSystem.SystemInitialize();
        }

        [Fact]
        public void Job3_SerialLinkCountsOpenLinksAndClosesOnDestroy()
        {
            m_Link = aioSciComm.OpenB8PNS1(3, 115200);
            aioSciComm other = aioSciComm.OpenB8PNS1(4, 115200);
            m_Link.GetCommStatus();
            // cntOpened counts every open link, not just this one: it is 2 while both are open and
            // 1 after the other is destroyed.
            Assert.Equal(2, m_Link.m_CommStatus.cntOpened);
            Assert.Equal(0u, m_Link.m_CommStatus.cntSend);

            other.Destroy();
            m_Link.GetCommStatus();
            Assert.Equal(1, m_Link.m_CommStatus.cntOpened);
            unsafe
            {
                // Destroy clears the wrapper's native pointer.
                Assert.True(other.m_pSci == null);
            }
        }

        [Fact]
        public void Job4_UsbCdcLinkIsFreedForTheSerialNumberByDestroy()
        {
            aioSciComm link = aioIob2Bi2x.OpenSciUsbCdc(1004);
            Assert.NotNull(link);
            // Destroying the link releases the serial number. Without this call the second open
            // would return null.
            link.Destroy();

            m_Link = aioIob2Bi2x.OpenSciUsbCdc(1004);
            Assert.NotNull(m_Link);
        }

        [Fact]
        public void Job5_ManagerWaitsUntilBeginManageAndCountsItsPackets()
        {
            m_Link = aioSciComm.OpenB8PNS1(5, 115200);
            aioNMgrIob mgr = aioNMgrIob.Create(m_Link, RETRY);
            // Before BeginManage the manager is neither ready nor in error, so a caller polling
            // for either state keeps waiting.
            int state = mgr.GetState();
            Assert.False(mgr.IsReady(state));
            Assert.False(mgr.IsError(state));

            mgr.BeginManage();
            Assert.True(mgr.IsReady(mgr.GetState()));
            mgr.GetCommStatus();
            Assert.Equal(1, mgr.m_CommStatus.cntOpened);
            // BeginManage itself sends one packet, and it is the only send counted so far.
            Assert.Equal(1u, mgr.m_CommStatus.cntSend);
            Assert.Equal(1u, mgr.m_CommStatus.cntPktSend);
            mgr.Destroy();
        }

        [Fact]
        public void Job6_NodeFollowsItsManagerAndIsPolled()
        {
            Manage(1006);
            aioIob2Bi2xTBS first = aioIob2Bi2xTBS.Create(m_Mgr, 3);
            aioIob2Bi2xUJK second = aioIob2Bi2xUJK.Create(m_Mgr, 4);
            // Nodes follow their manager: they are not ready until BeginManage.
            Assert.False(first.IsReady(first.GetState()));

            m_Mgr.BeginManage();
            Assert.True(first.IsReady(first.GetState()));
            aioNodeCtl.UpdateDevicesStatus();
            second.GetNodeInfo();
            // Node ids are handed out in creation order starting from 1, apart from the device id.
            // The second node gets id 2 while its device id is 4.
            Assert.Equal(1, second.m_NodeInfo.NodeIdSetResult);
            Assert.Equal(2, second.m_NodeInfo.NodeId);
            Assert.Equal(4, second.m_NodeInfo.DevId);
            Assert.Equal("UJK", Encoding.ASCII.GetString(second.m_NodeInfo.FirmInfo.Type, 0, 3));
            Assert.Contains("stand-in", second.m_NodeInfo.FirmInfo.Detail);

            m_Link.GetCommStatus();
            // One poll makes one receive per node. The received bytes equal the sum of both nodes'
            // DEVSTATUS sizes, so each node's status arrives as one struct-sized read.
            Assert.Equal(2u, m_Link.m_CommStatus.cntRecv);
            Assert.Equal((ulong)(Marshal.SizeOf<aioIob2Bi2xTBS.DEVSTATUS>() + Marshal.SizeOf<aioIob2Bi2xUJK.DEVSTATUS>()), m_Link.m_CommStatus.cbRecv);
            first.Destroy();
            second.Destroy();
        }

        [Fact]
        public void Job7_NodeOpensEachOfItsOwnPortsOnce()
        {
            Manage(1007);
            aioIob2Bi2xTBS node = aioIob2Bi2xTBS.Create(m_Mgr, 0);
            aioIob2Bi2xUJK other = aioIob2Bi2xUJK.Create(m_Mgr, 1);
            aioSciComm port = node.SciOpenB8PNS1(1, 38400);
            Assert.NotNull(port);
            // A second open of port 1 on the same node is refused while the first is open. Ports
            // belong to each node, so the other node can still open its own port 1.
            Assert.Null(node.SciOpenB8PNS1(1, 38400));

            aioSciComm otherPort = other.SciOpenB8PNS1(1, 38400);
            Assert.NotNull(otherPort);
            port.Destroy();
            otherPort.Destroy();
            node.Destroy();
            other.Destroy();
        }

        [Fact]
        public void Job8_TapeLedGroupsAndLimitsReachTheBoard()
        {
            Manage(1008);
            aioIob2Bi2xTBS node = aioIob2Bi2xTBS.Create(m_Mgr, 0);
            m_Mgr.BeginManage();
            StderrCapture capture = new StderrCapture();
            // Each log line names the node type, node id 1 and device id 0. The group mask prints
            // as two hex digits.
            node.SetTapeLedDataGroup(0x03);
            node.SetTapeLedDataLimit(1, 2, 200);
            capture.Dispose();

            Assert.Equal("aio: TBS node 1 (dev 0): SetTapeLedDataGroup groups=0x03\n" +
                "aio: TBS node 1 (dev 0): SetTapeLedDataLimit ch=1 scale=2 limit=200\n", capture.m_Text);
            node.GetDeviceStatus();
            // Both the group call and the limit call count as tape LED commands, which gives 2.
            Assert.Equal(2, node.m_DevStatus.TapeLedCounter);
            node.Destroy();
        }

        [Fact]
        public unsafe void Job9_FirmwareIsWrittenToEachSelectedBoard()
        {
            AIO_IOB2_BI2X_WRFIRM* pWrFirm = aioIob2Bi2x.CreateWriteFirmContext(1009,
                aioIob2Bi2x.WF_IOB.WF_IOB_BIO2 | aioIob2Bi2x.WF_IOB.WF_IOB_BI2A);
            // The state advances from one call to the next: the first poll is neither completed
            // nor in error, and the second reports completed.
            int state = aioIob2Bi2x.WriteFirmGetState(pWrFirm);
            Assert.False(aioIob2Bi2x.WriteFirmIsCompleted(state));
            Assert.False(aioIob2Bi2x.WriteFirmIsError(state));

            state = aioIob2Bi2x.WriteFirmGetState(pWrFirm);
            Assert.True(aioIob2Bi2x.WriteFirmIsCompleted(state));
            Assert.False(aioIob2Bi2x.WriteFirmIsError(state));
            aioIob2Bi2x.DestroyWriteFirmContext(pWrFirm);
        }

        [Fact]
        public void Job10_AC1StatusCountsThePolls()
        {
            Manage(1010);
            aioIob2Bi2xAC1 node = CreateAC1(0, 60);
            m_Mgr.BeginManage();
            aioNodeCtl.UpdateDevicesStatus();
            aioNodeCtl.UpdateDevicesStatus();

            node.GetDeviceStatus();
            // Two polls give 2 on both the input counter and the device I/O counter. No command
            // was sent, so the output counter stays at 0.
            Assert.Equal(2, node.m_DevStatus.InputCounter);
            Assert.Equal(2, node.m_DevStatus.Input.DevIoCounter);
            Assert.Equal(0, node.m_DevStatus.OutputCounter);
            // ICnPinHist has 20 entries.
            Assert.Equal(20, node.m_DevStatus.ICnPinHist.Length);
            node.Destroy();
        }

        [Fact]
        public void Job11_AC1CommandsReachTheBoard()
        {
            Manage(1011);
            aioIob2Bi2xAC1 node = CreateAC1(0, 60);
            m_Mgr.BeginManage();
            StderrCapture capture = new StderrCapture();
            node.IoReset(aioIob2Bi2xAC1.IORESET.IORESET_EXIO_AB | aioIob2Bi2xAC1.IORESET.IORESET_COIN_JAM);
            node.SetWatchDogTimer(100);
            node.AddCounter(aioIob2Bi2xAC1.COUNTER.COUNTER_2, 3);
            node.SetAmpVolume(aioIob2Bi2xAC1.AMP.AMP_1, 9);
            node.SetOutputData(aioIob2Bi2xAC1.OCNPIN_CN.OCNPIN_CN10_1, 0x5a);
            // Six bytes at three per LED are two LEDs, written from offset 4 in reverse. The log
            // prints each LED as six hex digits, along with the channel size of 60 set in
            // CreateAC1.
            node.SetTapeLedDataPart(1, 4, new byte[] { 0xff, 0, 0, 0, 0x80, 0 }, 2, true);
            capture.Dispose();

            Assert.EndsWith("SetTapeLedDataPart ch=1 offset=4 leds=2 of 60 reverse=1 ff0000 008000\n", capture.m_Text);
            node.GetDeviceStatus();
            // Each of the six commands counts as one output. IoReset and SetTapeLedDataPart also
            // raise their own counters.
            Assert.Equal(6, node.m_DevStatus.OutputCounter);
            Assert.Equal(1, node.m_DevStatus.IoResetCounter);
            Assert.Equal(1, node.m_DevStatus.TapeLedCounter);
            // SetOutputData stores its byte at the index given by its pin enum, so that enum value
            // indexes Data.
            Assert.Equal(0x5a, node.m_DevStatus.OutputData.Data[(int)aioIob2Bi2xAC1.OCNPIN_CN.OCNPIN_CN10_1]);
            m_Link.GetCommStatus();
            // Seven sends: the packet from BeginManage plus the six commands.
            Assert.Equal(7u, m_Link.m_CommStatus.cntSend);
            // The expected byte count is the sum of seven sizes, one term for each send.
            Assert.Equal(4u + 1 + 8 + 8 + 5 + 16 + 6, m_Link.m_CommStatus.cbSend);
            node.Destroy();
        }

        [Fact]
        public void Job12_TBSStatusFillsBothViews()
        {
            Manage(1012);
            aioIob2Bi2xTBS node = aioIob2Bi2xTBS.Create(m_Mgr, 0);
            m_Mgr.BeginManage();
            aioNodeCtl.UpdateDevicesStatus();

            node.GetDeviceStatus();
            Assert.Equal(1, node.m_DevStatus.InputCounter);
            Assert.Equal(1, node.m_DevStatus.Input.DevIoCounter);
            // The cast reads the AC1-level m_DevStatus, which GetDeviceStatus fills as well as the
            // TBS one.
            Assert.Equal(1, ((aioIob2Bi2xAC1)node).m_DevStatus.InputCounter);
            node.Destroy();
        }

        [Fact]
        public void Job13_TBSCommandsReachTheBoard()
        {
            Manage(1013);
            aioIob2Bi2xTBS node = aioIob2Bi2xTBS.Create(m_Mgr, 0);
            m_Mgr.BeginManage();
            StderrCapture capture = new StderrCapture();
            node.IoReset(aioIob2Bi2xAC1.IORESET.IORESET_COIN_JAM);
            node.SetWatchDogTimer(50);
            node.ControlCoinBlocker(aioIob2Bi2xTBS.SLOT.SLOT_1, true);
            node.AddCounter(aioIob2Bi2xTBS.COUNTER.COUNTER_COIN, 1);
            node.SetAmpVolume(aioIob2Bi2xTBS.AMP.AMP_HP, 13);
            node.EnableUsbCharger(true);
            node.SetIrLed(false);
            node.SetButton0Lamp(true);
            node.SetIccrLed(0x00ff00);
            node.SetStickLed(0x0000ff);
            node.SetTapeLedData(aioIob2Bi2xTBS.TAPELED.TAPELED_CABINET_LEFT, new byte[] { 0x10, 0x20, 0x30 });
            capture.Dispose();

            // Every line carries the same node prefix. Enum values print as numbers: SLOT_1 as
            // slot 0, COUNTER_COIN and AMP_HP as 0, and TAPELED_CABINET_LEFT as strip 1. Booleans
            // print as open, on or off, colors as six hex digits, and tape data as its first three
            // bytes.
            Assert.Equal(string.Join("", Array.ConvertAll(new[] { "IoReset bits=0x10", "SetWatchDogTimer count=50",
                "ControlCoinBlocker slot=0 open", "AddCounter counter=0 count=1", "SetAmpVolume amp=0 volume=13",
                "EnableUsbCharger on", "SetIrLed off", "SetButton0Lamp on", "SetIccrLed #00ff00", "SetStickLed #0000ff",
                "SetTapeLedData strip=1 first=102030" }, i_Line => "aio: TBS node 1 (dev 0): " + i_Line + "\n")), capture.m_Text);
            node.GetDeviceStatus();
            // All eleven commands count as outputs, including IoReset and SetTapeLedData.
            Assert.Equal(11, node.m_DevStatus.OutputCounter);
            Assert.Equal(1, node.m_DevStatus.IoResetCounter);
            Assert.Equal(1, node.m_DevStatus.TapeLedCounter);
            node.Destroy();
        }

        [Fact]
        public void Job14_UJKStatusFillsBothViews()
        {
            Manage(1014);
            aioIob2Bi2xUJK node = aioIob2Bi2xUJK.Create(m_Mgr, 0);
            m_Mgr.BeginManage();
            aioNodeCtl.UpdateDevicesStatus();

            node.GetDeviceStatus();
            Assert.Equal(1, node.m_DevStatus.InputCounter);
            Assert.Equal(1, node.m_DevStatus.Input.DevIoCounter);
            // As with TBS, the AC1-level status read through the cast is filled by the same
            // GetDeviceStatus call.
            Assert.Equal(1, ((aioIob2Bi2xAC1)node).m_DevStatus.InputCounter);
            node.Destroy();
        }

        [Fact]
        public void Job15_UJKCommandsReachTheBoard()
        {
            Manage(1015);
            aioIob2Bi2xUJK node = aioIob2Bi2xUJK.Create(m_Mgr, 0);
            m_Mgr.BeginManage();
            StderrCapture capture = new StderrCapture();
            node.IoReset(aioIob2Bi2xAC1.IORESET.IORESET_EXIO_AB | aioIob2Bi2xAC1.IORESET.IORESET_COIN_JAM);
            node.SetWatchDogTimer(50);
            node.ControlCoinBlocker(aioIob2Bi2xUJK.SLOT.SLOT_1, false);
            node.AddCounter(aioIob2Bi2xUJK.COUNTER.COUNTER_COIN, 2);
            node.SetAmpVolume(aioIob2Bi2xUJK.AMP.AMP_HP, 7);
            node.SetSkillButtonLamp(true);
            node.SetIccrLed(0xff0000);
            node.SetTapeLedData(aioIob2Bi2xUJK.TAPELED.TAPELED_TRACKBALL, new byte[] { 1, 2, 3 });
            capture.Dispose();

            Assert.Contains("aio: UJK node 1 (dev 0): SetSkillButtonLamp on\n", capture.m_Text);
            Assert.Contains("aio: UJK node 1 (dev 0): SetTapeLedData strip=4 first=010203\n", capture.m_Text);
            node.GetDeviceStatus();
            // Eight commands, eight outputs.
            Assert.Equal(8, node.m_DevStatus.OutputCounter);
            Assert.Equal(1, node.m_DevStatus.TapeLedCounter);
            // Data holds the reset bits. 17 is 0x10 for IORESET_COIN_JAM, as logged in Job13, ORed
            // with 0x01 for IORESET_EXIO_AB.
            Assert.Equal(new byte[] { 17, 0, 0, 0 }, node.m_DevStatus.IoResetData.Data);
            node.Destroy();
        }

        [Fact]
        public void BusyPortsAndDeviceIdsAreRefused()
        {
            m_Link = aioSciComm.OpenB8PNS1(20, 115200);
            // A port that is already open is refused even at another baud rate, and so is a USB
            // serial number that is already open.
            Assert.Null(aioSciComm.OpenB8PNS1(20, 9600));
            aioSciComm usb = aioIob2Bi2x.OpenSciUsbCdc(1020);
            Assert.Null(aioIob2Bi2x.OpenSciUsbCdc(1020));

            aioNMgrIob2 mgr = aioNMgrIob2.Create(m_Link, RETRY);
            aioNMgrIob2 otherMgr = aioNMgrIob2.Create(usb, RETRY);
            aioIob2Bi2xTBS node = aioIob2Bi2xTBS.Create(mgr, 7);
            // Device ids must be unique per manager across node types: id 7 is taken on mgr but
            // still free on otherMgr.
            Assert.Null(aioIob2Bi2xUJK.Create(mgr, 7));
            aioIob2Bi2xUJK otherNode = aioIob2Bi2xUJK.Create(otherMgr, 7);
            Assert.NotNull(otherNode);
            node.Destroy();
            otherNode.Destroy();
            mgr.Destroy();
            otherMgr.Destroy();
            usb.Destroy();
        }

        [Fact]
        public void LostLinkOrManagerPutsItsNodesInError()
        {
            Manage(1021);
            aioIob2Bi2xTBS node = aioIob2Bi2xTBS.Create(m_Mgr, 0);
            m_Mgr.BeginManage();
            aioSciComm link = aioSciComm.OpenB8PNS1(21, 115200);
            aioNMgrIob2 mgr = aioNMgrIob2.Create(link, RETRY);
            aioIob2Bi2xUJK other = aioIob2Bi2xUJK.Create(mgr, 0);
            mgr.BeginManage();

            // Destroying the link under a running manager puts that manager and its node in error.
            m_Link.Destroy();
            Assert.True(m_Mgr.IsError(m_Mgr.GetState()));
            Assert.True(node.IsError(node.GetState()));
            // m_Link no longer has a native pointer, and no manager can be created on it.
            Assert.Null(aioNMgrIob2.Create(m_Link, RETRY));
            // Destroying a manager likewise puts its node in error.
            mgr.Destroy();
            Assert.True(other.IsError(other.GetState()));

            StderrCapture capture = new StderrCapture();
            // A node in error neither logs its commands nor takes part in polling, so nothing is
            // written and its counters stay at 0.
            node.SetIccrLed(0xffffff);
            aioNodeCtl.UpdateDevicesStatus();
            capture.Dispose();
            Assert.Equal("", capture.m_Text);
            node.GetDeviceStatus();
            Assert.Equal(0, node.m_DevStatus.OutputCounter);
            Assert.Equal(0, node.m_DevStatus.InputCounter);
            node.Destroy();
            other.Destroy();
            link.Destroy();
        }

        [Fact]
        public unsafe void FirmwareContextWithNoBoardIsInError()
        {
            // An empty board mask selects no board, so the context reports error and is never
            // completed.
            AIO_IOB2_BI2X_WRFIRM* pWrFirm = aioIob2Bi2x.CreateWriteFirmContext(1022, 0);
            int state = aioIob2Bi2x.WriteFirmGetState(pWrFirm);
            Assert.True(aioIob2Bi2x.WriteFirmIsError(state));
            Assert.False(aioIob2Bi2x.WriteFirmIsCompleted(state));
            aioIob2Bi2x.DestroyWriteFirmContext(pWrFirm);
        }
    }
}
