/* Stand-in for DDCCIStackLib.dll, the product's native DDC/CI library, so that DDCCICommand's
 * monitor check, picture-by-picture modes and keyboard and mouse switch run under Mono on Linux
 * (built by .ci/test as libDDCCIStackLib.so). It talks to no monitor: each display ID asked for
 * stands for a monitor that keeps the values written to it, for the life of the process. The
 * display ID named by DC_DDCCI_USB_C_DISPLAY is the USB-C monitor: it reports bit 7 of its
 * manufacturer display ID. A call on a display with no open session returns 1. */
#include <stdlib.h>

#define MAX_DISPLAYS 16
#define OPCODE_MANUFACTURER_DISPLAYID 0xEF
#define USB_C_FLAG 0x80

typedef struct
{
    int eOpcode;
    unsigned short unCurrentValue;
    unsigned short unMaxValue;
    unsigned short unDisplayID;
    char bISuccess;
    int iNonContinuousValueCount;
    int arrMonitorOpcodeInfo[40];
} T_S_MONITOR_OPCODE_INFORMATION;

typedef struct
{
    int bKnown;
    int nDisplayID;
    int bSessionOpen;
    unsigned short arrValues[256];
} T_S_MONITOR;

static T_S_MONITOR g_arrMonitors[MAX_DISPLAYS];

static T_S_MONITOR *FindMonitor(int nDisplayID, int bAdd)
{
    for (int i = 0; i < MAX_DISPLAYS; i++)
        if (g_arrMonitors[i].bKnown && g_arrMonitors[i].nDisplayID == nDisplayID)
            return &g_arrMonitors[i];
    for (int i = 0; bAdd && i < MAX_DISPLAYS; i++)
        if (!g_arrMonitors[i].bKnown)
        {
            g_arrMonitors[i].bKnown = 1;
            g_arrMonitors[i].nDisplayID = nDisplayID;
            const char *usbc = getenv("DC_DDCCI_USB_C_DISPLAY");
            if (usbc != NULL && atoi(usbc) == nDisplayID)
                g_arrMonitors[i].arrValues[OPCODE_MANUFACTURER_DISPLAYID] = USB_C_FLAG;
            return &g_arrMonitors[i];
        }
    return NULL;
}

static T_S_MONITOR *FindOpenSession(int nDisplayID, int nOpcode)
{
    T_S_MONITOR *monitor = FindMonitor(nDisplayID, 0);
    if (monitor == NULL || !monitor->bSessionOpen || nOpcode < 0 || nOpcode > 0xFF)
        return NULL;
    return monitor;
}

void InitializeDDCCILib(void)
{
    /* Nothing to set up: a session is opened per display by DDCCIInitialize. */
}

void UnInitializeDDCCILib(void)
{
    for (int i = 0; i < MAX_DISPLAYS; i++)
        g_arrMonitors[i].bSessionOpen = 0;
}

int DDCCIInitialize(int nDisplayID)
{
    T_S_MONITOR *monitor = FindMonitor(nDisplayID, 1);
    if (monitor == NULL)
        return 0;
    monitor->bSessionOpen = 1;
    return 1;
}

int DDCCIUninitialize(int nDisplayID)
{
    T_S_MONITOR *monitor = FindMonitor(nDisplayID, 0);
    if (monitor == NULL || !monitor->bSessionOpen)
        return 0;
    monitor->bSessionOpen = 0;
    return 1;
}

long long SetOpcode(int nDisplayID, int nOpcode, int *pnCurrentValue, int bIsGetOperationNeeded)
{
    T_S_MONITOR *monitor = FindOpenSession(nDisplayID, nOpcode);
    if (monitor == NULL)
        return 1;
    monitor->arrValues[nOpcode] = (unsigned short)*pnCurrentValue;
    if (bIsGetOperationNeeded)
        *pnCurrentValue = monitor->arrValues[nOpcode];
    return 0;
}

long long GetOpcode(int nDisplayID, int nOpcode, T_S_MONITOR_OPCODE_INFORMATION *pstInfo)
{
    T_S_MONITOR *monitor = FindOpenSession(nDisplayID, nOpcode);
    if (monitor == NULL)
        return 1;
    pstInfo->eOpcode = nOpcode;
    pstInfo->unCurrentValue = monitor->arrValues[nOpcode];
    pstInfo->unDisplayID = (unsigned short)nDisplayID;
    pstInfo->bISuccess = 1;
    return 0;
}
