/*
 * Wraps exported functions of the native library "aio-iob2_video" for an I/O board node and its
 * AC1 variant, and declares the structures and enums those functions exchange. Each wrapper object
 * holds a native control-block pointer, passed up the constructor chain and cast back from
 * m_pNodeCtl before every call. Instance methods do no checking and forward their arguments to the
 * matching native export. AC1 objects come from Create, which returns null when the native side
 * returns null; GetDeviceStatus must run before m_DevStatus holds device data. The write-firmware
 * functions are static and share one context pointer from CreateWriteFirmContext.
 */
using System.Runtime.InteropServices;

namespace Garvetra.Aio
{
	/// <summary>
	/// I/O制御クラス
	/// </summary>
	public class aioIob2Bi2x : aioNCtlIob2
	{
		#region クラスメンバの宣言

		/// <summary>
		/// Native library name used by every DllImport in this class; the AC1 class declares its
		/// own constant with the same value.
		/// </summary>
		private const string dllName = "aio-iob2_video";

		// SCI交信制御ブロック起動
		[DllImport(dllName, EntryPoint = "aioIob2Bi2x_OpenSciUsbCdc")]
		public unsafe static extern AIO_SCI_COMM* aioIob2Bi2x_OpenSciUsbCdc(uint i_SerialNumber);

		/// <summary>
		/// Opens a serial channel on a port and baud rate through this node's control block and
		/// returns the native channel block, which SciOpenB8PNS1 wraps.
		/// </summary>
		[DllImport(dllName, EntryPoint = "aioIob2Bi2x_SciOpenB8PNS1")]
		public unsafe static extern AIO_SCI_COMM* aioIob2Bi2x_SciOpenB8PNS1(AIO_IOB2_BI2X* i_pNodeCtl, uint i_Port, uint i_BaudRate);

		/// <summary>
		/// Takes the group selection as a raw uint; the C# wrapper passes it through unchanged.
		/// </summary>
		[DllImport(dllName, EntryPoint = "aioIob2Bi2x_SetTapeLedDataGroup")]
		public unsafe static extern void aioIob2Bi2x_SetTapeLedDataGroup(AIO_IOB2_BI2X* i_pNodeCtl, uint i_bfGroup);

		[DllImport(dllName, EntryPoint = "aioIob2Bi2x_SetTapeLedDataLimit")]
		public unsafe static extern void aioIob2Bi2x_SetTapeLedDataLimit(AIO_IOB2_BI2X* i_pNodeCtl, uint i_Channel, byte i_Scale, byte i_Limit);

		/// <summary>
		/// Returns a native context pointer that the state query and destroy functions below take
		/// as their argument.
		/// </summary>
		[DllImport(dllName, EntryPoint = "aioIob2Bi2x_CreateWriteFirmContext")]
		public unsafe static extern AIO_IOB2_BI2X_WRFIRM* aioIob2Bi2x_CreateWriteFirmContext(uint i_SerialNumber, uint i_bfIob);

		[DllImport(dllName, EntryPoint = "aioIob2Bi2x_DestroyWriteFirmContext")]
		public unsafe static extern void aioIob2Bi2x_DestroyWriteFirmContext(AIO_IOB2_BI2X_WRFIRM* i_pWrFirm);

		[DllImport(dllName, EntryPoint = "aioIob2Bi2x_WriteFirmGetState")]
		public unsafe static extern int aioIob2Bi2x_WriteFirmGetState(AIO_IOB2_BI2X_WRFIRM* i_pWrFirm);

		/// <summary>
		/// MarshalAs U1 reads the native result as a one-byte bool instead of the default four-byte
		/// Win32 BOOL.
		/// </summary>
		[DllImport(dllName, EntryPoint = "aioIob2Bi2x_WriteFirmIsCompleted")]
		[return: MarshalAs(UnmanagedType.U1)]
		public static extern bool aioIob2Bi2x_WriteFirmIsCompleted(int i_State);

		[DllImport(dllName, EntryPoint = "aioIob2Bi2x_WriteFirmIsError")]
		[return: MarshalAs(UnmanagedType.U1)]
		public static extern bool aioIob2Bi2x_WriteFirmIsError(int i_State);

		#endregion

		#region クラスコンストラクタ、デストラクタ

		/// <summary>
		/// Casts the pointer to the base block type for the base constructor; the instance methods
		/// below cast m_pNodeCtl back to AIO_IOB2_BI2X* for each call, so this pointer must remain
		/// valid while they are used.
		/// </summary>
		public unsafe aioIob2Bi2x(AIO_IOB2_BI2X* i_pNodeCtl) : base((AIO_NCTL_IOB2*)i_pNodeCtl)
		{
		}

		#endregion

		#region メソッド

		/// <summary>
		/// Static, so no node is needed: the channel is opened by device serial number alone. It
		/// returns a new aioSciComm around the native block, or null when the native open returns
		/// null.
		/// </summary>
		public unsafe static aioSciComm OpenSciUsbCdc(uint i_SerialNumber)
		{
			AIO_SCI_COMM* pAioSci = aioIob2Bi2x_OpenSciUsbCdc(i_SerialNumber);
			if (pAioSci != null)
			{
				aioSciComm pSci = new aioSciComm(pAioSci);
				if (pSci != null)
				{
					return pSci;
				}

				aioSci.aioSci_Destroy((AIO_SCI*)pAioSci);
			}
			return null;
		}
		/// <summary>
		/// Instance counterpart of OpenSciUsbCdc that opens the channel through this node's control
		/// block; it also returns null when the native open returns null.
		/// </summary>
		public unsafe aioSciComm SciOpenB8PNS1(uint i_Port, uint i_BaudRate)
		{
			AIO_SCI_COMM* pAioSci = aioIob2Bi2x_SciOpenB8PNS1((AIO_IOB2_BI2X*)m_pNodeCtl, i_Port, i_BaudRate);
			if (pAioSci != null)
			{
				aioSciComm pSci = new aioSciComm(pAioSci);
				if (pSci != null)
				{
					return pSci;
				}

				aioSci.aioSci_Destroy((AIO_SCI*)pAioSci);
			}
			return null;
		}
		public void SetTapeLedDataGroup(uint i_bfGroup)
		{
			unsafe
			{
				aioIob2Bi2x_SetTapeLedDataGroup((AIO_IOB2_BI2X*)m_pNodeCtl, i_bfGroup);
			}
		}
		/// <summary>
		/// There is no range check here, so a channel at or above TAPELED_CH_MAX (8) reaches the
		/// native function as given.
		/// </summary>
		public void SetTapeLedDataLimit(uint i_Channel, byte i_Scale, byte i_Limit)
		{
			unsafe
			{
				aioIob2Bi2x_SetTapeLedDataLimit((AIO_IOB2_BI2X*)m_pNodeCtl, i_Channel, i_Scale, i_Limit);
			}
		}
		/// <summary>
		/// WF_IOB values are distinct bits, so WF_IOB_BIO2 | WF_IOB_BI2A casts to 3 before it is
		/// passed as the uint selection.
		/// </summary>
		public unsafe static AIO_IOB2_BI2X_WRFIRM* CreateWriteFirmContext(uint i_SerialNumber, WF_IOB i_bfIob)
		{
			return aioIob2Bi2x_CreateWriteFirmContext(i_SerialNumber, (uint)i_bfIob);
		}

		/// <summary>
		/// Pass the pointer returned by CreateWriteFirmContext.
		/// </summary>
		public unsafe static void DestroyWriteFirmContext(AIO_IOB2_BI2X_WRFIRM* i_pWrFirm)
		{
			aioIob2Bi2x_DestroyWriteFirmContext(i_pWrFirm);
		}

		/// <summary>
		/// The returned int is read only through WriteFirmIsCompleted and WriteFirmIsError, which
		/// both take this state value.
		/// </summary>
		public unsafe static int WriteFirmGetState(AIO_IOB2_BI2X_WRFIRM* i_pWrFirm)
		{
			return aioIob2Bi2x_WriteFirmGetState(i_pWrFirm);
		}

		public static bool WriteFirmIsCompleted(int i_State)
		{
			return aioIob2Bi2x_WriteFirmIsCompleted(i_State);
		}

		public static bool WriteFirmIsError(int i_State)
		{
			return aioIob2Bi2x_WriteFirmIsError(i_State);
		}

		#endregion

		#region 定数定義

		/// <summary>
		/// Bit values for the board selection given to CreateWriteFirmContext.
		/// </summary>
		public enum WF_IOB
		{
			WF_IOB_BIO2 = 0x0001,
			WF_IOB_BI2A = 0x0002,
		}
		public enum CONSTVAL
		{
			/// <summary>
			/// Channel count that sizes SETTING.m_aTapeLed and DEVSTATUS.TapeLedRate, both 8
			/// entries.
			/// </summary>
			TAPELED_CH_MAX = 8,
		}
		#endregion
	}

	/// <summary>
	/// AC1 variant: adds creation through a node manager, typed controls for reset, counters, amp
	/// volume, outputs and tape LED data, and a status buffer filled on request.
	/// </summary>
	public class aioIob2Bi2xAC1 : aioIob2Bi2x
	{
		#region クラスメンバの宣言

		private const string dllName = "aio-iob2_video";

		// 制御ブロック生成
		[DllImport(dllName, EntryPoint = "aioIob2Bi2xAC1_Create")]
		public unsafe static extern AIO_IOB2_BI2X_AC1* aioIob2Bi2xAC1_Create(AIO_NMGR_IOB2* i_pNodeMgr, uint i_DevId, ref SETTING i_Setting);

		// デバイス情報取得
		[DllImport(dllName, EntryPoint = "aioIob2Bi2xAC1_GetDeviceStatus")]
		public unsafe static extern void aioIob2Bi2xAC1_GetDeviceStatus(AIO_IOB2_BI2X_AC1* i_pNodeCtl, ref DEVSTATUS o_DevStatus);

		// I/O リセット指定
		[DllImport(dllName, EntryPoint = "aioIob2Bi2xAC1_IoReset")]
		public unsafe static extern void aioIob2Bi2xAC1_IoReset(AIO_IOB2_BI2X_AC1* i_pNodeCtl, uint i_bfIoReset);

		// ウォッチドッグタイマ
		[DllImport(dllName, EntryPoint = "aioIob2Bi2xAC1_SetWatchDogTimer")]
		public unsafe static extern void aioIob2Bi2xAC1_SetWatchDogTimer(AIO_IOB2_BI2X_AC1* i_pNodeCtl, byte i_Count);

		// カウンタ動作指定
		[DllImport(dllName, EntryPoint = "aioIob2Bi2xAC1_AddCounter")]
		public unsafe static extern void aioIob2Bi2xAC1_AddCounter(AIO_IOB2_BI2X_AC1* i_pNodeCtl,  uint i_Counter,  uint i_Count);

		//アンプ・ボリューム動作指定
		[DllImport(dllName, EntryPoint = "aioIob2Bi2xAC1_SetAmpVolume")]
		public unsafe static extern void aioIob2Bi2xAC1_SetAmpVolume(AIO_IOB2_BI2X_AC1* i_pNodeCtl, uint i_Amp, uint i_Volume);

		// 出力設定
		[DllImport(dllName, EntryPoint = "aioIob2Bi2xAC1_SetOutputData")]
		public unsafe static extern void aioIob2Bi2xAC1_SetOutputData(AIO_IOB2_BI2X_AC1* i_pNodeCtl, uint i_CnPin, byte i_Data);

		// テープLED制御指定
		[DllImport(dllName, EntryPoint = "aioIob2Bi2xAC1_SetTapeLedDataPart")]
		public unsafe static extern void aioIob2Bi2xAC1_SetTapeLedDataPart(AIO_IOB2_BI2X_AC1* i_pNodeCtl, uint i_TapeLedCh, uint i_Offset, byte[] i_pData, uint i_cntTapeLed, bool i_bReverse);

		#endregion

		#region クラスコンストラクタ、デストラクタ

		/// <summary>
		/// Casts up to AIO_IOB2_BI2X* so the base constructor can cast again to AIO_NCTL_IOB2*.
		/// </summary>
		public unsafe aioIob2Bi2xAC1(AIO_IOB2_BI2X_AC1* i_pNodeCtl) : base((AIO_IOB2_BI2X*)i_pNodeCtl)
		{
		}

		#endregion

		#region メソッド

		/// <summary>
		/// i_pNodeMgr is dereferenced for m_pNodeMgr, so a null manager throws
		/// NullReferenceException before any native call. SETTING goes by ref and is marshaled
		/// field by field; its inline arrays need at least their SizeConst lengths (4, 4, 4 and 8),
		/// because a shorter array cannot be marshaled. The method returns null when the native
		/// create returns null.
		/// </summary>
		public unsafe static aioIob2Bi2xAC1 Create(aioNMgrIob2 i_pNodeMgr, uint i_DevId, ref SETTING i_Setting)
		{
			AIO_IOB2_BI2X_AC1* pNodeCtl = aioIob2Bi2xAC1_Create((AIO_NMGR_IOB2*)i_pNodeMgr.m_pNodeMgr, i_DevId, ref i_Setting);
			if (pNodeCtl != null)
			{
				aioIob2Bi2xAC1 pDev = new aioIob2Bi2xAC1(pNodeCtl);
				if (pDev != null)
				{
					return pDev;
				}

				aioNodeCtl.aioNodeCtl_Destroy((AIO_NCTL*)pNodeCtl);
			}
			return null;
		}

		/// <summary>
		/// Virtual: fills m_DevStatus in place through a ref argument, so callers read its fields
		/// only after this call, and each call overwrites the previous snapshot.
		/// </summary>
		public virtual void GetDeviceStatus()
		{
			unsafe
			{
				aioIob2Bi2xAC1_GetDeviceStatus((AIO_IOB2_BI2X_AC1*)m_pNodeCtl, ref m_DevStatus);
			}
		}

		// I/O リセット指定
		public void IoReset(IORESET i_bfIoReset)
		{
			unsafe
			{
				// IORESET values are separate bits, so IORESET_EXIO_AB | IORESET_COIN_JAM becomes
				// 17 when cast to uint.
				aioIob2Bi2xAC1_IoReset((AIO_IOB2_BI2X_AC1*)m_pNodeCtl, (uint)i_bfIoReset);
			}
		}

		public void SetWatchDogTimer(byte i_Count)
		{
			unsafe
			{
				aioIob2Bi2xAC1_SetWatchDogTimer((AIO_IOB2_BI2X_AC1*)m_pNodeCtl, i_Count);
			}

		}


		//カウンタ動作指定
		public void AddCounter(COUNTER i_Counter, uint i_Count)
		{
			unsafe
			{
				// The enum is cast to uint unchecked; COUNTER_MAX (4) is the count that sizes
				// SETTING.m_aCounter.
				aioIob2Bi2xAC1_AddCounter((AIO_IOB2_BI2X_AC1*)m_pNodeCtl, (uint)i_Counter, i_Count);
			}
		}

		//アンプ・ボリューム動作指定
		public void SetAmpVolume(AMP i_Amp, uint i_Volume)
		{
			unsafe
			{
				aioIob2Bi2xAC1_SetAmpVolume((AIO_IOB2_BI2X_AC1*)m_pNodeCtl, (uint)i_Amp, i_Volume);
			}
		}

		// 出力設定
		public void SetOutputData(OCNPIN_CN i_CnPin, byte i_Data)
		{
			unsafe
			{
				// Output index from OCNPIN_CN, 0 to 38, forwarded as a uint.
				aioIob2Bi2xAC1_SetOutputData((AIO_IOB2_BI2X_AC1*)m_pNodeCtl, (uint)i_CnPin, i_Data);
			}
		}

		// テープLED制御指定
		public void SetTapeLedDataPart(uint i_TapeLedCh,  uint i_Offset, byte[] i_pData, uint i_cntTapeLed, bool i_bReverse)
		{
			unsafe
			{
				// The byte array reaches native code as a pointer to its elements; i_cntTapeLed is
				// passed separately and is not taken from the array length. TAPELED_CNT_MAX is
				// 2048.
				aioIob2Bi2xAC1_SetTapeLedDataPart((AIO_IOB2_BI2X_AC1*)m_pNodeCtl, i_TapeLedCh, i_Offset, i_pData, i_cntTapeLed, i_bReverse);
			}
		}

		#endregion

		#region メンバ変数

		// デバイス情報更新
		public DEVSTATUS m_DevStatus;

		#endregion

		#region 構造体、列挙型、定数定義

		/// <summary>
		/// SIZEOF values give byte lengths of the raw buffers INPUTDATA (247), OUTPUTDATA (48) and
		/// IORESETDATA (4); ICNPIN_HIST gives the 20 entries of DEVSTATUS.ICnPinHist.
		/// </summary>
		public enum CONSTVAL
		{
			SIZEOF_INPUTDATA        = 247,
			SIZEOF_OUTPUTDATA       = 48,
			SIZEOF_IORESETDATA      = 4,
			IO_COUNTER_TIME_DEFAULT = 2000,
			IO_COUNTER_TIME_MIN     = 1000,
			ICNPIN_HIST             = 20
		}

		public enum IORESET
		{
			   IORESET_EXIO_AB = 1,
			   IORESET_COIN_JAM = 16
		}
		/// <summary>
		/// SLOT_MAX (4) is the element count of SETTING.m_aCoin, not a slot index.
		/// </summary>
		public enum SLOT
		{
			 SLOT_1 = 0,
			 SLOT_2 = 1,
			 SLOT_3 = 2,
			 SLOT_4 = 3,
			 SLOT_MAX = 4
		}
		public enum TAPELED_CNT
		{
			TAPELED_CNT_MAX = 2048
		}
		public enum COUNTER
		{
			COUNTER_1 = 0,
			COUNTER_2 = 1,
			COUNTER_3 = 2,
			COUNTER_4 = 3,
			COUNTER_MAX = 4
		}
		public enum AMP
		{
			AMP_1 = 0,
			AMP_2 = 1,
			AMP_3 = 2,
			AMP_4 = 3,
			AMP_MAX = 4
		}



		/// <summary>
		/// Raw input bytes, marshaled inline as exactly 247 bytes.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct INPUTDATA
		{

			[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)CONSTVAL.SIZEOF_INPUTDATA)]
			public byte[] Data;
		};
		/// <summary>
		/// Sequential layout must match the native structure byte for byte; field order and types
		/// here decide every offset.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct INPUT
		{
			public byte DevIoCounter;
			public byte bExIoAErr;
			public byte bExIoBErr;
			public byte bPcPowerOn;
			public byte bPcPowerCheck;
			public byte bCoin1Jam;
			public byte bCoin2Jam;
			public byte bCoin3Jam;
			public byte bCoin4Jam;
			public byte            Coin1Count;
			public byte            Coin2Count;
			public byte            Coin3Count;
			public byte            Coin4Count;
			/// <summary>
			/// The 13 single bytes above end at offset 13, so default alignment puts AnalogCh1 at
			/// offset 14 after one padding byte. The four analog values end at 22, and the 56 pin
			/// bytes below bring INPUT to 78 bytes.
			/// </summary>
			public ushort            AnalogCh1;
			public ushort            AnalogCh2;
			public ushort            AnalogCh3;
			public ushort            AnalogCh4;
			public byte            CN8_8;
			public byte            CN8_9;
			public byte            CN8_10;
			public byte            CN9_8;
			public byte            CN9_9;
			public byte            CN9_10;
			public byte            CN11_11;
			public byte            CN11_12;
			public byte            CN11_13;
			public byte            CN11_14;
			public byte            CN11_15;
			public byte            CN11_16;
			public byte            CN11_17;
			public byte            CN11_18;
			public byte            CN11_19;
			public byte            CN11_20;
			public byte            CN12_11;
			public byte            CN12_12;
			public byte            CN12_13;
			public byte            CN12_14;
			public byte            CN12_15;
			public byte            CN12_16;
			public byte            CN12_17;
			public byte            CN12_18;
			public byte            CN12_19;
			public byte            CN12_20;
			public byte            CN12_21;
			public byte            CN12_22;
			public byte            CN12_23;
			public byte            CN12_24;
			public byte            CN15_3;
			public byte            CN15_4;
			public byte            CN15_5;
			public byte            CN15_6;
			public byte            CN15_7;
			public byte            CN15_8;
			public byte            CN15_9;
			public byte            CN15_10;
			public byte            CN15_11;
			public byte            CN15_12;
			public byte            CN15_13;
			public byte            CN15_14;
			public byte            CN15_15;
			public byte            CN15_16;
			public byte            CN15_17;
			public byte            CN15_18;
			public byte            CN15_19;
			public byte            CN15_20;
			public byte            CN19_8;
			public byte            CN19_9;
			public byte            CN19_10;
			public byte            CN19_11;
			public byte            CN19_12;
			public byte            CN19_13;
			public byte            CN19_14;
			public byte            CN19_15;

		};
		[StructLayout(LayoutKind.Sequential)]
		public struct OUTPUTDATA
		{

			[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)CONSTVAL.SIZEOF_OUTPUTDATA)]
			public byte[] Data;
		};
		[StructLayout(LayoutKind.Sequential)]
		public struct IORESETDATA
		{

			[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)CONSTVAL.SIZEOF_IORESETDATA)]
			public byte[] Data;
		};
		/// <summary>
		/// The four ushort values take 8 bytes, so CnPin starts at offset 8 and each entry is 16
		/// bytes.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct ICNPIN
		{

			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
			public ushort[] Ain;
			public ulong CnPin;
		};


		/// <summary>
		/// Ordinals 0 to 55 follow the same order as the 56 pin bytes in INPUT, from CN8_8 through
		/// CN19_15.
		/// </summary>
		public enum ICNPIN_CN
		{
			ICNPIN_CN8_8 = 0,
			ICNPIN_CN8_9 = 1,
			ICNPIN_CN8_10 = 2,
			ICNPIN_CN9_8 = 3,
			ICNPIN_CN9_9 = 4,
			ICNPIN_CN9_10 = 5,
			ICNPIN_CN11_11 = 6,
			ICNPIN_CN11_12 = 7,
			ICNPIN_CN11_13 = 8,
			ICNPIN_CN11_14 = 9,
			ICNPIN_CN11_15 = 10,
			ICNPIN_CN11_16 = 11,
			ICNPIN_CN11_17 = 12,
			ICNPIN_CN11_18 = 13,
			ICNPIN_CN11_19 = 14,
			ICNPIN_CN11_20 = 15,
			ICNPIN_CN12_11 = 16,
			ICNPIN_CN12_12 = 17,
			ICNPIN_CN12_13 = 18,
			ICNPIN_CN12_14 = 19,
			ICNPIN_CN12_15 = 20,
			ICNPIN_CN12_16 = 21,
			ICNPIN_CN12_17 = 22,
			ICNPIN_CN12_18 = 23,
			ICNPIN_CN12_19 = 24,
			ICNPIN_CN12_20 = 25,
			ICNPIN_CN12_21 = 26,
			ICNPIN_CN12_22 = 27,
			ICNPIN_CN12_23 = 28,
			ICNPIN_CN12_24 = 29,
			ICNPIN_CN15_3 = 30,
			ICNPIN_CN15_4 = 31,
			ICNPIN_CN15_5 = 32,
			ICNPIN_CN15_6 = 33,
			ICNPIN_CN15_7 = 34,
			ICNPIN_CN15_8 = 35,
			ICNPIN_CN15_9 = 36,
			ICNPIN_CN15_10 = 37,
			ICNPIN_CN15_11 = 38,
			ICNPIN_CN15_12 = 39,
			ICNPIN_CN15_13 = 40,
			ICNPIN_CN15_14 = 41,
			ICNPIN_CN15_15 = 42,
			ICNPIN_CN15_16 = 43,
			ICNPIN_CN15_17 = 44,
			ICNPIN_CN15_18 = 45,
			ICNPIN_CN15_19 = 46,
			ICNPIN_CN15_20 = 47,
			ICNPIN_CN19_8 = 48,
			ICNPIN_CN19_9 = 49,
			ICNPIN_CN19_10 = 50,
			ICNPIN_CN19_11 = 51,
			ICNPIN_CN19_12 = 52,
			ICNPIN_CN19_13 = 53,
			ICNPIN_CN19_14 = 54,
			ICNPIN_CN19_15 = 55
		};
		/// <summary>
		/// Output indices for SetOutputData, 39 values from 0 to 38.
		/// </summary>
		public enum OCNPIN_CN
		{
			OCNPIN_CN8_4 = 0,
			OCNPIN_CN8_6 = 1,
			OCNPIN_CN9_4 = 2,
			OCNPIN_CN9_6 = 3,
			OCNPIN_CN10_1 = 4,
			OCNPIN_CN10_2 = 5,
			OCNPIN_CN10_3 = 6,
			OCNPIN_CN10_4 = 7,
			OCNPIN_CN10_5 = 8,
			OCNPIN_CN10_6 = 9,
			OCNPIN_CN10_7 = 10,
			OCNPIN_CN10_8 = 11,
			OCNPIN_CN11_3 = 12,
			OCNPIN_CN11_4 = 13,
			OCNPIN_CN11_5 = 14,
			OCNPIN_CN11_6 = 15,
			OCNPIN_CN11_7 = 16,
			OCNPIN_CN11_8 = 17,
			OCNPIN_CN11_9 = 18,
			OCNPIN_CN11_10 = 19,
			OCNPIN_CN12_3 = 20,
			OCNPIN_CN12_4 = 21,
			OCNPIN_CN12_5 = 22,
			OCNPIN_CN12_6 = 23,
			OCNPIN_CN12_7 = 24,
			OCNPIN_CN12_8 = 25,
			OCNPIN_CN12_9 = 26,
			OCNPIN_CN12_10 = 27,
			OCNPIN_CN14_1 = 28,
			OCNPIN_CN14_2 = 29,
			OCNPIN_CN14_3 = 30,
			OCNPIN_CN14_4 = 31,
			OCNPIN_CN19_1 = 32,
			OCNPIN_CN19_2 = 33,
			OCNPIN_CN19_3 = 34,
			OCNPIN_CN19_4 = 35,
			OCNPIN_CN19_5 = 36,
			OCNPIN_CN19_6 = 37,
			OCNPIN_CN19_7 = 38
		};
		/// <summary>
		/// Four bytes followed by m_JamTimeout at offset 4 make a 6-byte element, repeated four
		/// times in SETTING.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct SETTING_COIN
		{
			public byte m_Connector;
			public byte m_Pin;
			public byte m_OnTime;
			public byte m_OffTime;
			public ushort m_JamTimeout;
		};
		/// <summary>
		/// Two bytes and two ushorts make a 6-byte element.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct SETTING_COUNTER
		{
			public byte m_Connector;
			public byte m_Pin;
			public ushort m_OnTime;
			public ushort m_OffTime;
		};
		/// <summary>
		/// Six bytes and two ushorts make a 10-byte element.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct SETTING_AMPVOL
		{
			public byte m_CnDown;
			public byte m_PinDown;
			public byte m_CnUp;
			public byte m_PinUp;
			public byte m_CnMute;
			public byte m_PinMute;
			public ushort m_OnTime;
			public ushort m_OffTime;
		};
		/// <summary>
		/// Inline arrays take 24 + 24 + 40 + 16 = 104 bytes, m_IoInterval sits at 104, and the five
		/// trailing bytes end at 111, padded to 112 by two-byte alignment.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct SETTING
		{
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)SLOT.SLOT_MAX)]
			public SETTING_COIN[] m_aCoin;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)COUNTER.COUNTER_MAX)]
			public SETTING_COUNTER[] m_aCounter;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)AMP.AMP_MAX)]
			public SETTING_AMPVOL[] m_aAmpVol;
			/// <summary>
			/// One entry per tape LED channel.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)aioIob2Bi2x.CONSTVAL.TAPELED_CH_MAX)]
			public ushort[] m_aTapeLed;
			public ushort m_IoInterval;
			public byte m_TestFirm;
			public byte m_bfUseSci;
			public byte m_DbgMonPort;
			public byte m_SciCmdPort;
			public byte m_bEnablePcPwrCtl;
		};
		/// <summary>
		/// Offsets: the four counters take 0 to 3, TapeLedRate 4 to 11, Input 12 to 89, InputData
		/// 90 to 336 and OutputData 337 to 384; ICnPinHist then aligns for its ulong field.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct DEVSTATUS
		{
			public byte InputCounter;
			public byte OutputCounter;
			public byte IoResetCounter;
			public byte TapeLedCounter;
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)aioIob2Bi2x.CONSTVAL.TAPELED_CH_MAX)]
			public byte[] TapeLedRate;
			public INPUT Input;
			public INPUTDATA InputData;
			public OUTPUTDATA OutputData;
			/// <summary>
			/// Holds ICNPIN_HIST samples.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)CONSTVAL.ICNPIN_HIST)]
			public ICNPIN[] ICnPinHist;
		};



		#endregion
	}
}
