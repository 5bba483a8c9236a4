/*
 * Stand-in for the board driver: the native libraries aio, aio-iob and aio-iob2_video, which do
 * not exist on these machines, and no board is attached. One file serves all three names, because
 * their handles pass between them. It keeps the state that the calls imply (the links, the managers
 * and the nodes on them, the statuses and the counters) and prints to stderr one line for each
 * command that a board receives, with the node, the command and its values.
 */
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* Structures shared with the wrappers (same fields, same order) */

typedef struct
{
	uint16_t cntOpened;
	uint64_t cbSend;
	uint64_t cbRecv;
	uint32_t cntSend;
	uint32_t cntRecv;
	uint32_t cntSendErr;
	uint32_t cntRecvErr;
} COMMSTATUS;

typedef struct
{
	COMMSTATUS Sci;	/* the seven counts of aioSci.COMMSTATUS */
	uint64_t cbRecvDiscard;
	uint32_t cntPktSend;
	uint32_t cntPktRecv;
	uint32_t cntRecvPktDiscard;
	uint32_t cntRecvPktLost;
	uint32_t cntSendRecvFailed;
} NMGR_COMMSTATUS;

typedef struct
{
	uint8_t Major;
	uint8_t Minor;
	uint8_t Revision;
} FIRMVER;

typedef struct
{
	uint8_t Type[4];
	uint8_t Flag[1];
	FIRMVER FirmVer;
	int8_t PCode[4];
	uint8_t BuildTime[4];
	uint8_t ExFlags[12];
	uint8_t PRomSum[2];
	uint8_t BRomSum[2];
	char Detail[128];
} FIRMINFO;

typedef struct
{
	uint8_t NodeIdSetResult;
	uint8_t NodeId;
	uint8_t DevId;
	FIRMINFO FirmInfo;
} NODEINFO;

typedef struct { uint8_t Data[247]; } INPUTDATA;
typedef struct { uint8_t Data[48]; } OUTPUTDATA;
typedef struct { uint8_t Data[4]; } IORESETDATA;

typedef struct
{
	uint16_t Ain[4];
	uint64_t CnPin;
} ICNPIN;

typedef struct
{
	uint8_t DevIoCounter;
	uint8_t bExIoAErr;
	uint8_t bExIoBErr;
	uint8_t bPcPowerOn;
	uint8_t bPcPowerCheck;
	uint8_t bCoin1Jam;
	uint8_t bCoin2Jam;
	uint8_t bCoin3Jam;
	uint8_t bCoin4Jam;
	uint8_t Coin1Count;
	uint8_t Coin2Count;
	uint8_t Coin3Count;
	uint8_t Coin4Count;
	uint16_t AnalogCh1;
	uint16_t AnalogCh2;
	uint16_t AnalogCh3;
	uint16_t AnalogCh4;
	uint8_t CnPin[56];	/* CN8_8 to CN19_15, one byte each, in the order of ICNPIN_CN */
} AC1_INPUT;

typedef struct
{
	uint8_t InputCounter;
	uint8_t OutputCounter;
	uint8_t IoResetCounter;
	uint8_t TapeLedCounter;
	uint8_t TapeLedRate[8];
	AC1_INPUT Input;
	INPUTDATA InputData;
	OUTPUTDATA OutputData;
	ICNPIN ICnPinHist[20];
} AC1_DEVSTATUS;

typedef struct
{
	uint8_t m_Connector;
	uint8_t m_Pin;
	uint8_t m_OnTime;
	uint8_t m_OffTime;
	uint16_t m_JamTimeout;
} SETTING_COIN;

typedef struct
{
	uint8_t m_Connector;
	uint8_t m_Pin;
	uint16_t m_OnTime;
	uint16_t m_OffTime;
} SETTING_COUNTER;

typedef struct
{
	uint8_t m_CnDown;
	uint8_t m_PinDown;
	uint8_t m_CnUp;
	uint8_t m_PinUp;
	uint8_t m_CnMute;
	uint8_t m_PinMute;
	uint16_t m_OnTime;
	uint16_t m_OffTime;
} SETTING_AMPVOL;

typedef struct
{
	SETTING_COIN m_aCoin[4];
	SETTING_COUNTER m_aCounter[4];
	SETTING_AMPVOL m_aAmpVol[4];
	uint16_t m_aTapeLed[8];
	uint16_t m_IoInterval;
	uint8_t m_TestFirm;
	uint8_t m_bfUseSci;
	uint8_t m_DbgMonPort;
	uint8_t m_SciCmdPort;
	uint8_t m_bEnablePcPwrCtl;
} SETTING;

typedef struct
{
	uint8_t DevIoCounter;
	uint8_t bExIoAErr;
	uint8_t bExIoBErr;
	uint8_t bPcPowerOn;
	uint8_t bPcPowerCheck;
	uint8_t CoinCount;
	uint8_t bTest;
	uint8_t bService;
	uint8_t bCoinSw;
	uint8_t bCoinJam;
	uint8_t bHPDetect;
	uint16_t StickX;
	uint16_t StickY;
	uint8_t bStickBtn;
	uint8_t bTrigger1;
	uint8_t bTrigger2;
	uint8_t bButton0;
	uint8_t bButton1;
	uint8_t bButton2;
	uint8_t bButton3;
} TBS_INPUT;

typedef struct
{
	uint8_t InputCounter;
	uint8_t OutputCounter;
	uint8_t IoResetCounter;
	uint8_t TapeLedCounter;
	TBS_INPUT Input;
	INPUTDATA InputData;
	OUTPUTDATA OutputData;
} TBS_DEVSTATUS;

typedef struct
{
	uint8_t DevIoCounter;
	uint8_t bExIoAErr;
	uint8_t bExIoBErr;
	uint8_t bPcPowerOn;
	uint8_t bPcPowerCheck;
	uint8_t CoinCount;
	uint8_t bTest;
	uint8_t bService;
	uint8_t bCoinSw;
	uint8_t bCoinJam;
	uint8_t bHPDetect;
	uint16_t StickX;
	uint16_t StickY;
	uint8_t bTrigger;
	uint8_t bSkillBtn;
	uint8_t bButton1;
	uint8_t bButton2;
	uint8_t bButton3;
} UJK_INPUT;

typedef struct
{
	uint8_t InputCounter;
	uint8_t OutputCounter;
	uint8_t TapeLedCounter;
	UJK_INPUT Input;
	INPUTDATA InputData;
	OUTPUTDATA OutputData;
	IORESETDATA IoResetData;
} UJK_DEVSTATUS;

/* The driver's own objects */

/* Each object starts with its link in one list of live objects, so that a Destroy can clear the
 * references to it from the others without ever touching an object that is already gone. */
enum { LINK_PORT, LINK_USBCDC, LINK_NODEPORT };
enum { STATE_ERROR = -1, STATE_WAITING = 0, STATE_READY = 1 };
enum { WF_IOB_BIO2 = 0x0001, WF_IOB_BI2A = 0x0002 };

typedef struct
{
	void* pNext;
	int Kind;
	const void* pNode;	/* the node whose own port it is, for LINK_NODEPORT */
	uint32_t Port;	/* the port, or the serial number for LINK_USBCDC */
	COMMSTATUS Status;
} LINK;

typedef struct
{
	void* pNext;
	LINK* pLink;	/* NULL once the link is destroyed */
	int bStarted;
	uint8_t cntNode;
	uint32_t cntPktSend;
	uint32_t cntPktRecv;
} MGR;

typedef struct
{
	void* pNext;
	MGR* pMgr;	/* NULL once the manager is destroyed */
	const char* szKind;
	uint32_t cbStatus;
	uint32_t DevId;
	uint8_t NodeId;
	uint16_t aTapeLed[8];	/* LED count of each tape LED channel, from the AC1 SETTING */
	uint8_t InputCounter;
	uint8_t OutputCounter;
	uint8_t IoResetCounter;
	uint8_t TapeLedCounter;
	uint8_t DevIoCounter;
	uint8_t OutputData[48];
	uint8_t IoResetData[4];
} NODE;

typedef struct
{
	uint32_t SerialNumber;
	uint32_t bfLeft;	/* the selected boards not written yet */
	int bError;
} WRFIRM;

static int g_cntInitialize = 0;
static void* g_pLinks = NULL;
static void* g_pMgrs = NULL;
static void* g_pNodes = NULL;

static void* Add(void** io_ppHead, void* i_pItem)
{
	*(void**)i_pItem = *io_ppHead;
	*io_ppHead = i_pItem;
	return i_pItem;
}

static void Release(void** io_ppHead, void* i_pItem)
{
	while (*io_ppHead != NULL && *io_ppHead != i_pItem)
	{
		io_ppHead = (void**)*io_ppHead;
	}
	if (*io_ppHead != NULL)
	{
		*io_ppHead = *(void**)i_pItem;
	}
	free(i_pItem);
}

static int MgrState(const MGR* i_pMgr)
{
	if (i_pMgr == NULL || i_pMgr->pLink == NULL)
	{
		return STATE_ERROR;
	}
	return i_pMgr->bStarted ? STATE_READY : STATE_WAITING;
}

/* A command that a node's board receives; only a ready node gets it. It is printed, and counted on
 * the node, its manager and its link. Returns whether the board got it. */
static int Send(NODE* i_pNode, uint32_t i_cbValues, const char* i_szFormat, ...)
{
	va_list args;

	if (MgrState(i_pNode->pMgr) != STATE_READY)
	{
		return 0;
	}
	fprintf(stderr, "aio: %s node %u (dev %u): ", i_pNode->szKind, i_pNode->NodeId, i_pNode->DevId);
	va_start(args, i_szFormat);
	vfprintf(stderr, i_szFormat, args);
	va_end(args);
	fputc('\n', stderr);
	i_pNode->OutputCounter++;
	i_pNode->pMgr->cntPktSend++;
	i_pNode->pMgr->pLink->Status.cntSend++;
	i_pNode->pMgr->pLink->Status.cbSend += i_cbValues;
	return 1;
}

static void SendSwitch(NODE* i_pNode, const char* i_szCmd, int i_bOn)
{
	Send(i_pNode, sizeof i_bOn, "%s %s", i_szCmd, i_bOn ? "on" : "off");
}

static void SendRgb(NODE* i_pNode, const char* i_szCmd, uint32_t i_RGB)
{
	Send(i_pNode, sizeof i_RGB, "%s #%06x", i_szCmd, i_RGB);
}

static LINK* OpenLink(int i_Kind, const void* i_pNode, uint32_t i_Port)
{
	LINK* pLink;

	if (g_cntInitialize == 0)
	{
		return NULL;
	}
	for (pLink = g_pLinks; pLink != NULL; pLink = pLink->pNext)
	{
		if (pLink->Kind == i_Kind && pLink->pNode == i_pNode && pLink->Port == i_Port)
		{
			return NULL;
		}
	}
	pLink = Add(&g_pLinks, calloc(1, sizeof(LINK)));
	pLink->Kind = i_Kind;
	pLink->pNode = i_pNode;
	pLink->Port = i_Port;
	return pLink;
}

static NODE* CreateNode(MGR* i_pMgr, uint32_t i_DevId, const char* i_szKind, uint32_t i_cbStatus)
{
	NODE* pNode;

	if (i_pMgr == NULL)
	{
		return NULL;
	}
	for (pNode = g_pNodes; pNode != NULL; pNode = pNode->pNext)
	{
		if (pNode->pMgr == i_pMgr && pNode->DevId == i_DevId)
		{
			return NULL;
		}
	}
	pNode = Add(&g_pNodes, calloc(1, sizeof(NODE)));
	pNode->pMgr = i_pMgr;
	pNode->szKind = i_szKind;
	pNode->cbStatus = i_cbStatus;
	pNode->DevId = i_DevId;
	pNode->NodeId = ++i_pMgr->cntNode;
	return pNode;
}

/* The fields that every board's DEVSTATUS has; the caller adds its own. */
#define COPY_DEVSTATUS(o_pStatus, i_pNode) \
	memset(o_pStatus, 0, sizeof *(o_pStatus)); \
	(o_pStatus)->InputCounter = (i_pNode)->InputCounter; \
	(o_pStatus)->OutputCounter = (i_pNode)->OutputCounter; \
	(o_pStatus)->TapeLedCounter = (i_pNode)->TapeLedCounter; \
	(o_pStatus)->Input.DevIoCounter = (i_pNode)->DevIoCounter; \
	memcpy((o_pStatus)->OutputData.Data, (i_pNode)->OutputData, sizeof (i_pNode)->OutputData)

/* A board's command that is the same call on another board is exported under both names. */
#define SAME_AS(name, target) __typeof__(target) name __attribute__((alias(#target)));

/* aio: system, links, managers and nodes */

void aioSystem_Initialize(void)
{
	g_cntInitialize++;
}

void aioSystem_Finalize(void)
{
	if (g_cntInitialize > 0)
	{
		g_cntInitialize--;
	}
}

LINK* aioSciComm_OpenB8PNS1(uint32_t i_Port, uint32_t i_BaudRate)
{
	return OpenLink(LINK_PORT, NULL, i_Port);
}

void aioSci_Destroy(LINK* i_pSci)
{
	MGR* pMgr;

	for (pMgr = g_pMgrs; pMgr != NULL; pMgr = pMgr->pNext)
	{
		if (pMgr->pLink == i_pSci)
		{
			pMgr->pLink = NULL;
		}
	}
	Release(&g_pLinks, i_pSci);
}

void aioSci_GetCommStatus(LINK* i_pSci, COMMSTATUS* o_CommStatus)
{
	LINK* pLink;

	*o_CommStatus = i_pSci->Status;
	o_CommStatus->cntOpened = 0;
	for (pLink = g_pLinks; pLink != NULL; pLink = pLink->pNext)
	{
		o_CommStatus->cntOpened++;
	}
}

void aioNodeMgr_Destroy(MGR* i_pNodeMgr)
{
	NODE* pNode;

	for (pNode = g_pNodes; pNode != NULL; pNode = pNode->pNext)
	{
		if (pNode->pMgr == i_pNodeMgr)
		{
			pNode->pMgr = NULL;
		}
	}
	Release(&g_pMgrs, i_pNodeMgr);
}

int aioNodeMgr_GetState(MGR* i_pNodeMgr)
{
	return MgrState(i_pNodeMgr);
}

unsigned char aioNodeMgr_IsReady(MGR* i_pNodeMgr, int i_State)
{
	return i_State == STATE_READY;
}

unsigned char aioNodeMgr_IsError(MGR* i_pNodeMgr, int i_State)
{
	return i_State == STATE_ERROR;
}

void aioNodeCtl_Destroy(NODE* i_pNodeCtl)
{
	LINK* pLink;

	for (pLink = g_pLinks; pLink != NULL; pLink = pLink->pNext)
	{
		if (pLink->pNode == i_pNodeCtl)
		{
			pLink->pNode = NULL;
		}
	}
	Release(&g_pNodes, i_pNodeCtl);
}

/* A node's state follows its manager's. */
int aioNodeCtl_GetState(NODE* i_pNodeCtl)
{
	return MgrState(i_pNodeCtl->pMgr);
}

SAME_AS(aioNodeCtl_IsReady, aioNodeMgr_IsReady)
SAME_AS(aioNodeCtl_IsError, aioNodeMgr_IsError)

/* Polls every ready node. Its inputs stay 0: no player is there. */
void aioNodeCtl_UpdateDevicesStatus(void)
{
	NODE* pNode;

	for (pNode = g_pNodes; pNode != NULL; pNode = pNode->pNext)
	{
		if (MgrState(pNode->pMgr) == STATE_READY)
		{
			pNode->InputCounter++;
			pNode->DevIoCounter++;
			pNode->pMgr->cntPktRecv++;
			pNode->pMgr->pLink->Status.cntRecv++;
			pNode->pMgr->pLink->Status.cbRecv += pNode->cbStatus;
		}
	}
}

/* aio-iob: node managers and node information */

MGR* aioNMgrIob_Create(LINK* i_pSci, uint32_t i_bfMode)
{
	MGR* pMgr;

	if (i_pSci == NULL)
	{
		return NULL;
	}
	pMgr = Add(&g_pMgrs, calloc(1, sizeof(MGR)));
	pMgr->pLink = i_pSci;
	return pMgr;
}

SAME_AS(aioNMgrIob2_Create, aioNMgrIob_Create)

void aioNMgrIob_BeginManage(MGR* i_pNodeMgr)
{
	if (i_pNodeMgr->pLink != NULL)
	{
		fputs("aio: manager: BeginManage\n", stderr);
		i_pNodeMgr->bStarted = 1;
		i_pNodeMgr->cntPktSend++;
		i_pNodeMgr->pLink->Status.cntSend++;
	}
}

void aioNMgrIob_GetCommStatus(MGR* i_pNodeMgr, NMGR_COMMSTATUS* o_CommStatus)
{
	memset(o_CommStatus, 0, sizeof *o_CommStatus);
	if (i_pNodeMgr->pLink != NULL)
	{
		aioSci_GetCommStatus(i_pNodeMgr->pLink, &o_CommStatus->Sci);
	}
	o_CommStatus->cntPktSend = i_pNodeMgr->cntPktSend;
	o_CommStatus->cntPktRecv = i_pNodeMgr->cntPktRecv;
}

void aioNCtlIob_GetNodeInfo(NODE* i_pNodeCtl, NODEINFO* o_NodeInfo)
{
	memset(o_NodeInfo, 0, sizeof *o_NodeInfo);
	o_NodeInfo->NodeIdSetResult = 1;
	o_NodeInfo->NodeId = i_pNodeCtl->NodeId;
	o_NodeInfo->DevId = (uint8_t)i_pNodeCtl->DevId;
	memcpy(o_NodeInfo->FirmInfo.Type, i_pNodeCtl->szKind, strlen(i_pNodeCtl->szKind));
	snprintf(o_NodeInfo->FirmInfo.Detail, sizeof o_NodeInfo->FirmInfo.Detail,
		"%s board of the stand-in for the board driver (stubs/aio.c)", i_pNodeCtl->szKind);
}

/* aio-iob2_video: BI2X links, tape LEDs and firmware */

LINK* aioIob2Bi2x_OpenSciUsbCdc(uint32_t i_SerialNumber)
{
	return OpenLink(LINK_USBCDC, NULL, i_SerialNumber);
}

LINK* aioIob2Bi2x_SciOpenB8PNS1(NODE* i_pNodeCtl, uint32_t i_Port, uint32_t i_BaudRate)
{
	return OpenLink(LINK_NODEPORT, i_pNodeCtl, i_Port);
}

void aioIob2Bi2x_SetTapeLedDataGroup(NODE* i_pNodeCtl, uint32_t i_bfGroup)
{
	if (Send(i_pNodeCtl, 4, "SetTapeLedDataGroup groups=0x%02x", i_bfGroup))
	{
		i_pNodeCtl->TapeLedCounter++;
	}
}

void aioIob2Bi2x_SetTapeLedDataLimit(NODE* i_pNodeCtl, uint32_t i_Channel, uint8_t i_Scale, uint8_t i_Limit)
{
	if (Send(i_pNodeCtl, 6, "SetTapeLedDataLimit ch=%u scale=%u limit=%u", i_Channel, i_Scale, i_Limit))
	{
		i_pNodeCtl->TapeLedCounter++;
	}
}

WRFIRM* aioIob2Bi2x_CreateWriteFirmContext(uint32_t i_SerialNumber, uint32_t i_bfIob)
{
	WRFIRM* pWrFirm = calloc(1, sizeof(WRFIRM));

	pWrFirm->SerialNumber = i_SerialNumber;
	pWrFirm->bfLeft = i_bfIob & (WF_IOB_BIO2 | WF_IOB_BI2A);
	pWrFirm->bError = pWrFirm->bfLeft == 0;
	return pWrFirm;
}

void aioIob2Bi2x_DestroyWriteFirmContext(WRFIRM* i_pWrFirm)
{
	free(i_pWrFirm);
}

/* Writes one more of the selected boards; the state is how many are left, or -1 for an error. */
int aioIob2Bi2x_WriteFirmGetState(WRFIRM* i_pWrFirm)
{
	uint32_t bfBoard = i_pWrFirm->bfLeft & -i_pWrFirm->bfLeft;

	if (i_pWrFirm->bError)
	{
		return STATE_ERROR;
	}
	if (bfBoard != 0)
	{
		i_pWrFirm->bfLeft &= ~bfBoard;
		fprintf(stderr, "aio: serial %u: firmware written to %s\n", i_pWrFirm->SerialNumber,
			bfBoard == WF_IOB_BIO2 ? "BIO2" : "BI2A");
	}
	return __builtin_popcount(i_pWrFirm->bfLeft);
}

unsigned char aioIob2Bi2x_WriteFirmIsCompleted(int i_State)
{
	return i_State == 0;
}

unsigned char aioIob2Bi2x_WriteFirmIsError(int i_State)
{
	return i_State == STATE_ERROR;
}

/* aio-iob2_video: AC1 board, whose status and commands the TBS and UJK share */

NODE* aioIob2Bi2xAC1_Create(MGR* i_pNodeMgr, uint32_t i_DevId, const SETTING* i_pSetting)
{
	NODE* pNode = CreateNode(i_pNodeMgr, i_DevId, "AC1", sizeof(AC1_DEVSTATUS));

	if (pNode != NULL)
	{
		memcpy(pNode->aTapeLed, i_pSetting->m_aTapeLed, sizeof pNode->aTapeLed);
	}
	return pNode;
}

void aioIob2Bi2xAC1_GetDeviceStatus(NODE* i_pNodeCtl, AC1_DEVSTATUS* o_DevStatus)
{
	COPY_DEVSTATUS(o_DevStatus, i_pNodeCtl);
	o_DevStatus->IoResetCounter = i_pNodeCtl->IoResetCounter;
}

void aioIob2Bi2xAC1_IoReset(NODE* i_pNodeCtl, uint32_t i_bfIoReset)
{
	if (Send(i_pNodeCtl, 4, "IoReset bits=0x%02x", i_bfIoReset))
	{
		i_pNodeCtl->IoResetCounter++;
		memcpy(i_pNodeCtl->IoResetData, &i_bfIoReset, sizeof i_pNodeCtl->IoResetData);
	}
}

void aioIob2Bi2xAC1_SetWatchDogTimer(NODE* i_pNodeCtl, uint8_t i_Count)
{
	Send(i_pNodeCtl, 1, "SetWatchDogTimer count=%u", i_Count);
}

void aioIob2Bi2xAC1_AddCounter(NODE* i_pNodeCtl, uint32_t i_Counter, uint32_t i_Count)
{
	Send(i_pNodeCtl, 8, "AddCounter counter=%u count=%u", i_Counter, i_Count);
}

void aioIob2Bi2xAC1_SetAmpVolume(NODE* i_pNodeCtl, uint32_t i_Amp, uint32_t i_Volume)
{
	Send(i_pNodeCtl, 8, "SetAmpVolume amp=%u volume=%u", i_Amp, i_Volume);
}

void aioIob2Bi2xAC1_SetOutputData(NODE* i_pNodeCtl, uint32_t i_CnPin, uint8_t i_Data)
{
	if (Send(i_pNodeCtl, 5, "SetOutputData pin=%u data=0x%02x", i_CnPin, i_Data) && i_CnPin < sizeof i_pNodeCtl->OutputData)
	{
		i_pNodeCtl->OutputData[i_CnPin] = i_Data;
	}
}

/* Three bytes a LED; the line shows the first eight LEDs sent and the channel's LED count from
 * the SETTING. */
void aioIob2Bi2xAC1_SetTapeLedDataPart(NODE* i_pNodeCtl, uint32_t i_TapeLedCh, uint32_t i_Offset, const uint8_t* i_pData, uint32_t i_cntTapeLed, int i_bReverse)
{
	char szLeds[7 * 8 + 1] = "";
	uint32_t cntLed = i_TapeLedCh < 8 ? i_pNodeCtl->aTapeLed[i_TapeLedCh] : 0;
	uint32_t iLed;

	for (iLed = 0; iLed < i_cntTapeLed && iLed < 8; iLed++)
	{
		sprintf(szLeds + 7 * iLed, " %02x%02x%02x", i_pData[3 * iLed], i_pData[3 * iLed + 1], i_pData[3 * iLed + 2]);
	}
	if (Send(i_pNodeCtl, 16 + 3 * i_cntTapeLed, "SetTapeLedDataPart ch=%u offset=%u leds=%u of %u reverse=%d%s%s",
		i_TapeLedCh, i_Offset, i_cntTapeLed, cntLed, i_bReverse != 0, szLeds, i_cntTapeLed > 8 ? " ..." : ""))
	{
		i_pNodeCtl->TapeLedCounter++;
	}
}

/* aio-iob2_video: TBS board */

NODE* aioIob2Bi2xTBS_Create(MGR* i_pNodeMgr, uint32_t i_DevId)
{
	return CreateNode(i_pNodeMgr, i_DevId, "TBS", sizeof(TBS_DEVSTATUS));
}

void aioIob2Bi2xTBS_GetDeviceStatus(NODE* i_pNodeCtl, TBS_DEVSTATUS* o_DevStatus)
{
	COPY_DEVSTATUS(o_DevStatus, i_pNodeCtl);
	o_DevStatus->IoResetCounter = i_pNodeCtl->IoResetCounter;
}

SAME_AS(aioIob2Bi2xTBS_IoReset, aioIob2Bi2xAC1_IoReset)
SAME_AS(aioIob2Bi2xTBS_SetWatchDogTimer, aioIob2Bi2xAC1_SetWatchDogTimer)
SAME_AS(aioIob2Bi2xTBS_AddCounter, aioIob2Bi2xAC1_AddCounter)
SAME_AS(aioIob2Bi2xTBS_SetAmpVolume, aioIob2Bi2xAC1_SetAmpVolume)

void aioIob2Bi2xTBS_ControlCoinBlocker(NODE* i_pNodeCtl, uint32_t i_Slot, int i_bOpen)
{
	Send(i_pNodeCtl, 8, "ControlCoinBlocker slot=%u %s", i_Slot, i_bOpen ? "open" : "closed");
}

void aioIob2Bi2xTBS_EnableUsbCharger(NODE* i_pNodeCtl, int i_bEnable)
{
	SendSwitch(i_pNodeCtl, "EnableUsbCharger", i_bEnable);
}

void aioIob2Bi2xTBS_SetIrLed(NODE* i_pNodeCtl, int i_bOn)
{
	SendSwitch(i_pNodeCtl, "SetIrLed", i_bOn);
}

void aioIob2Bi2xTBS_SetButton0Lamp(NODE* i_pNodeCtl, int i_bOn)
{
	SendSwitch(i_pNodeCtl, "SetButton0Lamp", i_bOn);
}

void aioIob2Bi2xTBS_SetIccrLed(NODE* i_pNodeCtl, uint32_t i_RGB)
{
	SendRgb(i_pNodeCtl, "SetIccrLed", i_RGB);
}

void aioIob2Bi2xTBS_SetStickLed(NODE* i_pNodeCtl, uint32_t i_RGB)
{
	SendRgb(i_pNodeCtl, "SetStickLed", i_RGB);
}

/* Only the first LED is read: the caller passes a whole strip, whose length the call does not give. */
void aioIob2Bi2xTBS_SetTapeLedData(NODE* i_pNodeCtl, uint32_t i_TapeLed, const uint8_t* i_pData)
{
	if (Send(i_pNodeCtl, 7, "SetTapeLedData strip=%u first=%02x%02x%02x", i_TapeLed, i_pData[0], i_pData[1], i_pData[2]))
	{
		i_pNodeCtl->TapeLedCounter++;
	}
}

/* aio-iob2_video: UJK board */

NODE* aioIob2Bi2xUJK_Create(MGR* i_pNodeMgr, uint32_t i_DevId)
{
	return CreateNode(i_pNodeMgr, i_DevId, "UJK", sizeof(UJK_DEVSTATUS));
}

void aioIob2Bi2xUJK_GetDeviceStatus(NODE* i_pNodeCtl, UJK_DEVSTATUS* o_DevStatus)
{
	COPY_DEVSTATUS(o_DevStatus, i_pNodeCtl);
	memcpy(o_DevStatus->IoResetData.Data, i_pNodeCtl->IoResetData, sizeof i_pNodeCtl->IoResetData);
}

SAME_AS(aioIob2Bi2xUJK_IoReset, aioIob2Bi2xAC1_IoReset)
SAME_AS(aioIob2Bi2xUJK_SetWatchDogTimer, aioIob2Bi2xAC1_SetWatchDogTimer)
SAME_AS(aioIob2Bi2xUJK_AddCounter, aioIob2Bi2xAC1_AddCounter)
SAME_AS(aioIob2Bi2xUJK_SetAmpVolume, aioIob2Bi2xAC1_SetAmpVolume)
SAME_AS(aioIob2Bi2xUJK_ControlCoinBlocker, aioIob2Bi2xTBS_ControlCoinBlocker)
SAME_AS(aioIob2Bi2xUJK_SetIccrLed, aioIob2Bi2xTBS_SetIccrLed)
SAME_AS(aioIob2Bi2xUJK_SetTapeLedData, aioIob2Bi2xTBS_SetTapeLedData)

void aioIob2Bi2xUJK_SetSkillButtonLamp(NODE* i_pNodeCtl, int i_bOn)
{
	SendSwitch(i_pNodeCtl, "SetSkillButtonLamp", i_bOn);
}
