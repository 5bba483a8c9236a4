/*
 * Wraps one native I/O board device of the UJK kind with the same pattern as the TBS wrapper.
 * Create yields null on a null native handle, the handle lives in the inherited node-control
 * pointer, and each instance method casts it back before calling the video library. Its status
 * struct has a different layout, ending in IoResetData with no IoResetCounter. It offers a skill
 * button lamp where TBS has stick LED, IR LED, USB charger and button lamp controls.
 */
namespace Garvetra.Aio
{
    using System.Runtime.InteropServices;

    public class aioIob2Bi2xUJK : aioIob2Bi2xAC1
    {
        private const string dllName = "aio-iob2_video";

        /// <summary>
        /// Written only by GetDeviceStatus; read it after that call.
        /// </summary>
        public DEVSTATUS m_DevStatus;

        [DllImport(dllName)]
        public unsafe static extern AIO_IOB2_BI2X_UJK* aioIob2Bi2xUJK_Create(AIO_NMGR_IOB2* i_pNodeMgr, uint i_DevId);

        [DllImport(dllName)]
        public unsafe static extern void aioIob2Bi2xUJK_GetDeviceStatus(AIO_IOB2_BI2X_UJK* i_pNodeCtl, ref DEVSTATUS o_DevStatus);

        [DllImport(dllName)]
        public unsafe static extern void aioIob2Bi2xUJK_IoReset(AIO_IOB2_BI2X_UJK* i_pNodeCtl, uint i_bfIoReset);

        [DllImport(dllName)]
        public unsafe static extern void aioIob2Bi2xUJK_SetWatchDogTimer(AIO_IOB2_BI2X_UJK* i_pNodeCtl, byte i_Count);

        /// <summary>
        /// i_bOpen uses the default four-byte bool marshalling.
        /// </summary>
        [DllImport(dllName)]
        public unsafe static extern void aioIob2Bi2xUJK_ControlCoinBlocker(AIO_IOB2_BI2X_UJK* i_pNodeCtl, uint i_Slot, bool i_bOpen);

        [DllImport(dllName)]
        public unsafe static extern void aioIob2Bi2xUJK_AddCounter(AIO_IOB2_BI2X_UJK* i_pNodeCtl, uint i_Counter, uint i_Count);

        [DllImport(dllName)]
        public unsafe static extern void aioIob2Bi2xUJK_SetAmpVolume(AIO_IOB2_BI2X_UJK* i_pNodeCtl, uint i_Amp, uint i_Volume);

        [DllImport(dllName)]
        public unsafe static extern void aioIob2Bi2xUJK_SetSkillButtonLamp(AIO_IOB2_BI2X_UJK* i_pNodeCtl, bool i_bOn);

        [DllImport(dllName)]
        public unsafe static extern void aioIob2Bi2xUJK_SetIccrLed(AIO_IOB2_BI2X_UJK* i_pNodeCtl, uint i_RGB);

        [DllImport(dllName)]
        public unsafe static extern void aioIob2Bi2xUJK_SetTapeLedData(AIO_IOB2_BI2X_UJK* i_pNodeCtl, uint i_TapeLed, [MarshalAs(UnmanagedType.LPArray, SizeConst = 1024)] byte[] i_pData);

        /// <summary>
        /// The pointer is cast to the AC1 type so the base chain can store it; the methods here
        /// cast it back.
        /// </summary>
        public unsafe aioIob2Bi2xUJK(AIO_IOB2_BI2X_UJK* i_pNodeCtl) : base((AIO_IOB2_BI2X_AC1*)i_pNodeCtl)
        {
        }

        public static aioIob2Bi2xUJK Create(aioNMgrIob2 i_pNodeMgr, uint i_DevId)
        {
            unsafe
            {
                // Reading i_pNodeMgr.m_pNodeMgr throws NullReferenceException if no manager is
                // passed.
                AIO_IOB2_BI2X_UJK* pNodeCtl = aioIob2Bi2xUJK_Create((AIO_NMGR_IOB2*)i_pNodeMgr.m_pNodeMgr, i_DevId);
                if (pNodeCtl != null)
                {
                    aioIob2Bi2xUJK aio_iob2_x_ujk = new aioIob2Bi2xUJK(pNodeCtl);
                    if (aio_iob2_x_ujk != null)
                    {
                        return aio_iob2_x_ujk;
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
                // The inherited status is refreshed before m_DevStatus.
                base.GetDeviceStatus();
                aioIob2Bi2xUJK_GetDeviceStatus((AIO_IOB2_BI2X_UJK*)m_pNodeCtl, ref m_DevStatus);
            }
        }

        public void IoReset(IORESET i_bfIoReset)
        {
            unsafe
            {
                // The IORESET value is forwarded as its number.
                aioIob2Bi2xUJK_IoReset((AIO_IOB2_BI2X_UJK*)m_pNodeCtl, (uint)i_bfIoReset);
            }
        }

        public void SetWatchDogTimer(byte i_Count)
        {
            unsafe
            {
                aioIob2Bi2xUJK_SetWatchDogTimer((AIO_IOB2_BI2X_UJK*)m_pNodeCtl, i_Count);
            }
        }

        public void ControlCoinBlocker(SLOT i_Slot, bool i_bOpen)
        {
            unsafe
            {
                // SLOT_1 goes out as 0.
                aioIob2Bi2xUJK_ControlCoinBlocker((AIO_IOB2_BI2X_UJK*)m_pNodeCtl, (uint)i_Slot, i_bOpen);
            }
        }

        public void AddCounter(COUNTER i_Counter, uint i_Count)
        {
            unsafe
            {
                // COUNTER_COIN is sent as 0 and i_Count unchanged.
                aioIob2Bi2xUJK_AddCounter((AIO_IOB2_BI2X_UJK*)m_pNodeCtl, (uint)i_Counter, i_Count);
            }
        }

        public void SetAmpVolume(AMP i_Amp, uint i_Volume)
        {
            unsafe
            {
                // AMP_HP goes out as 0; the volume is forwarded without clamping to VOLUME_MAX.
                aioIob2Bi2xUJK_SetAmpVolume((AIO_IOB2_BI2X_UJK*)m_pNodeCtl, (uint)i_Amp, i_Volume);
            }
        }

        public void SetSkillButtonLamp(bool i_bOn)
        {
            unsafe
            {
                aioIob2Bi2xUJK_SetSkillButtonLamp((AIO_IOB2_BI2X_UJK*)m_pNodeCtl, i_bOn);
            }
        }

        public void SetIccrLed(uint i_RGB)
        {
            unsafe
            {
                aioIob2Bi2xUJK_SetIccrLed((AIO_IOB2_BI2X_UJK*)m_pNodeCtl, i_RGB);
            }
        }

        public void SetTapeLedData(TAPELED i_TapeLed, byte[] i_pData)
        {
            unsafe
            {
                // The array reference is marshalled as a pointer to its bytes; its length is not
                // compared with 1024.
                aioIob2Bi2xUJK_SetTapeLedData((AIO_IOB2_BI2X_UJK*)m_pNodeCtl, (uint)i_TapeLed, i_pData);
            }
        }

        public enum AMP
        {
            AMP_HP,
            AMP_MAX
        }

        public enum CONSTVAL
        {
            /// <summary>
            /// 0x7d0 equals 2000.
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
        /// Field order differs from the TBS struct: there is no IoResetCounter and IORESETDATA sits
        /// last, so the two DEVSTATUS types are not interchangeable across the native calls.
        /// </summary>
        public unsafe struct DEVSTATUS
        {
            public byte InputCounter;
            public byte OutputCounter;
            public byte TapeLedCounter;
            public INPUT Input;
            public INPUTDATA InputData;
            public OUTPUTDATA OutputData;
            public IORESETDATA IoResetData;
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
            /// The ushort fields after the byte run are aligned under default sequential layout;
            /// the native struct must match.
            /// </summary>
            public ushort StickX;
            public ushort StickY;
            public byte bTrigger;
            public byte bSkillBtn;
            public byte bButton1;
            public byte bButton2;
            public byte bButton3;
        }

        public enum SLOT
        {
            SLOT_1,
            SLOT_MAX
        }

        /// <summary>
        /// Ordinals as sent: LED_J 0, GIMMICK_UPPER 1, LED_K 2, GIMMICK_LOWER 3, TRACKBALL 4;
        /// TAPELED_MAX is 5, the number of members before it.
        /// </summary>
        public enum TAPELED
        {
            TAPELED_LED_J,
            TAPELED_GIMMICK_UPPER,
            TAPELED_LED_K,
            TAPELED_GIMMICK_LOWER,
            TAPELED_TRACKBALL,
            TAPELED_MAX
        }

        public enum TAPELED_CNT
        {
            /// <summary>
            /// In decimal, 0x2d is 45, 0x39 is 57 and 0x41 is 65.
            /// </summary>
            TAPELED_CNT_LED_J = 0x2d,
            TAPELED_CNT_LED_K = 0x39,
            TAPELED_CNT_GIMMICK = 0x41,
            TAPELED_CNT_TRACKBALL = 1
        }
    }
}
