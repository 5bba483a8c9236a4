/*
 * Wraps one native I/O board device of the TBS kind, created on a node manager of the IOB2 type.
 * Create turns a null native handle into a null result. Otherwise the handle is stored in the
 * node-control pointer inherited through aioIob2Bi2xAC1, and each instance method casts it back to
 * the TBS type before calling the video library. GetDeviceStatus refreshes the inherited status
 * and then m_DevStatus, which callers read after the call. Enum arguments are passed to native
 * code as their plain numbers.
 */
namespace Garvetra.Aio
{
    using System.Runtime.InteropServices;

    public class aioIob2Bi2xTBS : aioIob2Bi2xAC1
    {
        private const string dllName = "aio-iob2_video";

        /// <summary>
        /// Filled only by GetDeviceStatus; reading it before the first call yields zeroes.
        /// </summary>
        public DEVSTATUS m_DevStatus;

        [DllImport(dllName)]
        public unsafe static extern AIO_IOB2_BI2X_TBS* aioIob2Bi2xTBS_Create(AIO_NMGR_IOB2* i_pNodeMgr, uint i_DevId);

        [DllImport(dllName)]
        public unsafe static extern void aioIob2Bi2xTBS_GetDeviceStatus(AIO_IOB2_BI2X_TBS* i_pNodeCtl, ref DEVSTATUS o_DevStatus);

        [DllImport(dllName)]
        public unsafe static extern void aioIob2Bi2xTBS_IoReset(AIO_IOB2_BI2X_TBS* i_pNodeCtl, uint i_bfIoReset);

        [DllImport(dllName)]
        public unsafe static extern void aioIob2Bi2xTBS_SetWatchDogTimer(AIO_IOB2_BI2X_TBS* i_pNodeCtl, byte i_Count);

        /// <summary>
        /// The bool parameter uses default marshalling, a four-byte value, unlike the I1 returns in
        /// the base wrappers.
        /// </summary>
        [DllImport(dllName)]
        public unsafe static extern void aioIob2Bi2xTBS_ControlCoinBlocker(AIO_IOB2_BI2X_TBS* i_pNodeCtl, uint i_Slot, bool i_bOpen);

        [DllImport(dllName)]
        public unsafe static extern void aioIob2Bi2xTBS_AddCounter(AIO_IOB2_BI2X_TBS* i_pNodeCtl, uint i_Counter, uint i_Count);

        [DllImport(dllName)]
        public unsafe static extern void aioIob2Bi2xTBS_SetAmpVolume(AIO_IOB2_BI2X_TBS* i_pNodeCtl, uint i_Amp, uint i_Volume);

        [DllImport(dllName)]
        public unsafe static extern void aioIob2Bi2xTBS_EnableUsbCharger(AIO_IOB2_BI2X_TBS* i_pNodeCtl, bool i_bEnable);

        [DllImport(dllName)]
        public unsafe static extern void aioIob2Bi2xTBS_SetIrLed(AIO_IOB2_BI2X_TBS* i_pNodeCtl, bool i_bOn);

        [DllImport(dllName)]
        public unsafe static extern void aioIob2Bi2xTBS_SetButton0Lamp(AIO_IOB2_BI2X_TBS* i_pNodeCtl, bool i_bOn);

        [DllImport(dllName)]
        public unsafe static extern void aioIob2Bi2xTBS_SetIccrLed(AIO_IOB2_BI2X_TBS* i_pNodeCtl, uint i_RGB);

        [DllImport(dllName)]
        public unsafe static extern void aioIob2Bi2xTBS_SetStickLed(AIO_IOB2_BI2X_TBS* i_pNodeCtl, uint i_RGB);

        /// <summary>
        /// The byte array is passed as a pointer to its data; the attribute sets a size constant of
        /// 1024 bytes.
        /// </summary>
        [DllImport(dllName)]
        public unsafe static extern void aioIob2Bi2xTBS_SetTapeLedData(AIO_IOB2_BI2X_TBS* i_pNodeCtl, uint i_TapeLed, [MarshalAs(UnmanagedType.LPArray, SizeConst = 1024)] byte[] i_pData);

        public unsafe aioIob2Bi2xTBS(AIO_IOB2_BI2X_TBS* i_pNodeCtl) : base((AIO_IOB2_BI2X_AC1*)i_pNodeCtl)
        {
        }

        public static aioIob2Bi2xTBS Create(aioNMgrIob2 i_pNodeMgr, uint i_DevId)
        {
            unsafe
            {
                // i_pNodeMgr must be non-null, or reading m_pNodeMgr throws
                // NullReferenceException. Its pointer is cast to the IOB2 manager type the native
                // create expects.
                AIO_IOB2_BI2X_TBS* pNodeCtl = aioIob2Bi2xTBS_Create((AIO_NMGR_IOB2*)i_pNodeMgr.m_pNodeMgr, i_DevId);
                if (pNodeCtl != null)
                {
                    aioIob2Bi2xTBS aio_iob2_x_tbs = new aioIob2Bi2xTBS(pNodeCtl);
                    if (aio_iob2_x_tbs != null)
                    {
                        return aio_iob2_x_tbs;
                    }
                    aioNodeCtl.aioNodeCtl_Destroy((AIO_NCTL*)pNodeCtl);
                }
            }
            return null;
        }

        public override void GetDeviceStatus()
        {
            unsafe
            {
                // One call refreshes the inherited status first and m_DevStatus second.
                base.GetDeviceStatus();
                aioIob2Bi2xTBS_GetDeviceStatus((AIO_IOB2_BI2X_TBS*)m_pNodeCtl, ref m_DevStatus);
            }
        }

        public void IoReset(IORESET i_bfIoReset)
        {
            unsafe
            {
                // The enum value is sent as its underlying number, unchanged.
                aioIob2Bi2xTBS_IoReset((AIO_IOB2_BI2X_TBS*)m_pNodeCtl, (uint)i_bfIoReset);
            }
        }

        public void SetWatchDogTimer(byte i_Count)
        {
            unsafe
            {
                aioIob2Bi2xTBS_SetWatchDogTimer((AIO_IOB2_BI2X_TBS*)m_pNodeCtl, i_Count);
            }
        }

        /// <summary>
        /// Slot values go through as ordinals, for example SLOT_1 is sent as 0.
        /// </summary>
        public void ControlCoinBlocker(SLOT i_Slot, bool i_bOpen)
        {
            unsafe
            {
                aioIob2Bi2xTBS_ControlCoinBlocker((AIO_IOB2_BI2X_TBS*)m_pNodeCtl, (uint)i_Slot, i_bOpen);
            }
        }

        public void AddCounter(COUNTER i_Counter, uint i_Count)
        {
            unsafe
            {
                // COUNTER_COIN is sent as 0; i_Count is passed as given with no range check here.
                aioIob2Bi2xTBS_AddCounter((AIO_IOB2_BI2X_TBS*)m_pNodeCtl, (uint)i_Counter, i_Count);
            }
        }

        public void SetAmpVolume(AMP i_Amp, uint i_Volume)
        {
            unsafe
            {
                // i_Volume is not checked against CONSTVAL.VOLUME_MAX (13) here; any uint is
                // forwarded.
                aioIob2Bi2xTBS_SetAmpVolume((AIO_IOB2_BI2X_TBS*)m_pNodeCtl, (uint)i_Amp, i_Volume);
            }
        }

        public void EnableUsbCharger(bool i_bEnable)
        {
            unsafe
            {
                aioIob2Bi2xTBS_EnableUsbCharger((AIO_IOB2_BI2X_TBS*)m_pNodeCtl, i_bEnable);
            }
        }

        public void SetIrLed(bool i_bOn)
        {
            unsafe
            {
                aioIob2Bi2xTBS_SetIrLed((AIO_IOB2_BI2X_TBS*)m_pNodeCtl, i_bOn);
            }
        }

        public void SetButton0Lamp(bool i_bOn)
        {
            unsafe
            {
                aioIob2Bi2xTBS_SetButton0Lamp((AIO_IOB2_BI2X_TBS*)m_pNodeCtl, i_bOn);
            }
        }

        public void SetIccrLed(uint i_RGB)
        {
            unsafe
            {
                // i_RGB is forwarded as one uint without being split or checked.
                aioIob2Bi2xTBS_SetIccrLed((AIO_IOB2_BI2X_TBS*)m_pNodeCtl, i_RGB);
            }
        }

        public void SetStickLed(uint i_RGB)
        {
            unsafe
            {
                aioIob2Bi2xTBS_SetStickLed((AIO_IOB2_BI2X_TBS*)m_pNodeCtl, i_RGB);
            }
        }

        public void SetTapeLedData(TAPELED i_TapeLed, byte[] i_pData)
        {
            unsafe
            {
                // A null i_pData reaches native code as a null pointer; the wrapper does not
                // compare the array length with 1024.
                aioIob2Bi2xTBS_SetTapeLedData((AIO_IOB2_BI2X_TBS*)m_pNodeCtl, (uint)i_TapeLed, i_pData);
            }
        }

        /// <summary>
        /// Each _MAX member's value equals the number of members before it: AMP_HP is 0 and AMP_MAX
        /// is 1.
        /// </summary>
        public enum AMP
        {
            AMP_HP,
            AMP_MAX
        }

        public enum CONSTVAL
        {
            /// <summary>
            /// 0x7d0 is 2000 in decimal.
            /// </summary>
            IO_COUNTER_TIME = 0x7d0,
            VOLUME_MAX = 13
        }

        public enum COUNTER
        {
            COUNTER_COIN,
            COUNTER_MAX
        }

        /// <summary>
        /// Layout mirrors the native struct written by aioIob2Bi2xTBS_GetDeviceStatus. The nested
        /// INPUT, INPUTDATA and OUTPUTDATA are embedded inline, so reordering or resizing any field
        /// shifts everything after it.
        /// </summary>
        public unsafe struct DEVSTATUS
        {
            public byte InputCounter;
            public byte OutputCounter;
            public byte IoResetCounter;
            public byte TapeLedCounter;
            public INPUT Input;
            public INPUTDATA InputData;
            public OUTPUTDATA OutputData;
        }

        public unsafe struct INPUT
        {
            public byte DevIoCounter;
            public byte bExIoAErr;
            public byte bExIoBErr;
            public byte bPcPowerOn;
            public byte bPcPowerCheck;
            public byte CoinCount;
            public byte bTest;
            public byte bService;
            public byte bCoinSw;
            public byte bCoinJam;
            public byte bHPDetect;
            /// <summary>
            /// Under default sequential layout, two-byte fields after single bytes get alignment
            /// padding, and the native struct must share that padding.
            /// </summary>
            public ushort StickX;
            public ushort StickY;
            public byte bStickBtn;
            public byte bTrigger1;
            public byte bTrigger2;
            public byte bButton0;
            public byte bButton1;
            public byte bButton2;
            public byte bButton3;
        }

        public enum SLOT
        {
            SLOT_1,
            SLOT_MAX
        }

        public enum TAPELED
        {
            /// <summary>
            /// TAPELED_TITLE is sent as 0 and TAPELED_CABINET_LEFT as 1 by SetTapeLedData.
            /// </summary>
            TAPELED_TITLE,
            TAPELED_CABINET_LEFT,
            TAPELED_MAX
        }

        public enum TAPELED_CNT
        {
            /// <summary>
            /// In decimal, 0x30 is 48 and 0x31 is 49.
            /// </summary>
            TAPELED_CNT_TITLE = 0x30,
            TAPELED_CNT_CABINET_LEFT = 0x31
        }
    }
}
