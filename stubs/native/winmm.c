/* Stand-in for winmm.dll's mixer calls (Windows audio mixer; not on Linux), built as libwinmm.so,
 * which Mono loads for DllImport("winmm.dll"). One mixer with one speaker line and one volume
 * control (0..65535); it keeps the volume set and reads it back. No sound device is touched. */
#include <stdint.h>
#include <string.h>

/* Laid out as the caller declares them (MainVolumnControl.cs: dwUser, wMid and wPid are ints
 * there). The names are filled in: the caller reads them back as strings. */
typedef struct
{
    uint32_t cbStruct, dwDestination, dwSource, dwLineID, fdwLine, dwUser, dwComponentType;
    uint32_t cChannels, cConnections, cControls;
    char szShortName[16];
    char szName[64];
    uint32_t dwType, dwDeviceID, wMid, wPid, vDriverVersion;
    char szPname[32];
} MIXERLINE;

typedef struct
{
    uint32_t cbStruct, dwLineID, dwControlType, cControls, cbmxctrl;
    void *pamxctrl;
} MIXERLINECONTROLS;

typedef struct
{
    uint32_t cbStruct, dwControlID, dwControlType, fdwControl, cMultipleItems;
    char szShortName[16];
    char szName[64];
    int32_t lMinimum, lMaximum;
} MIXERCONTROL;

typedef struct
{
    uint32_t cbStruct, dwControlID, cChannels;
    uint32_t item;
    uint32_t cbDetails;
    void *paDetails;
} MIXERCONTROLDETAILS;

#define MMSYSERR_NOERROR 0
#define MIXERR_INVALLINE 1024
#define MIXERR_INVALCONTROL 1025
#define MIXERLINE_COMPONENTTYPE_DST_SPEAKERS 4
#define MIXERCONTROL_CONTROLTYPE_VOLUME 0x50030001
#define SPEAKER_LINE_ID 1
#define VOLUME_CONTROL_ID 1
#define VOLUME_MAX 65535

static uint32_t volume = VOLUME_MAX;

int mixerOpen(int *phmx, int uMxId, int dwCallback, int dwInstance, int fdwOpen)
{
    *phmx = 1;
    return MMSYSERR_NOERROR;
}

int mixerClose(int hmx)
{
    return MMSYSERR_NOERROR;
}

int mixerGetLineInfoA(int hmxobj, MIXERLINE *pmxl, int fdwInfo)
{
    if (pmxl->dwComponentType != MIXERLINE_COMPONENTTYPE_DST_SPEAKERS)
        return MIXERR_INVALLINE;
    pmxl->dwLineID = SPEAKER_LINE_ID;
    pmxl->cChannels = 1;
    pmxl->cControls = 1;
    strncpy(pmxl->szShortName, "Speakers", sizeof pmxl->szShortName);
    strncpy(pmxl->szName, "Speakers", sizeof pmxl->szName);
    strncpy(pmxl->szPname, "Stand-in mixer", sizeof pmxl->szPname);
    return MMSYSERR_NOERROR;
}

int mixerGetLineControlsA(int hmxobj, MIXERLINECONTROLS *pmxlc, int fdwControls)
{
    MIXERCONTROL *control = (MIXERCONTROL *)pmxlc->pamxctrl;
    if (pmxlc->dwLineID != SPEAKER_LINE_ID || pmxlc->dwControlType != MIXERCONTROL_CONTROLTYPE_VOLUME)
        return MIXERR_INVALCONTROL;
    memset(control, 0, sizeof *control);
    control->cbStruct = pmxlc->cbmxctrl;
    control->dwControlID = VOLUME_CONTROL_ID;
    control->dwControlType = MIXERCONTROL_CONTROLTYPE_VOLUME;
    strncpy(control->szShortName, "Volume", sizeof control->szShortName);
    strncpy(control->szName, "Volume", sizeof control->szName);
    control->lMinimum = 0;
    control->lMaximum = VOLUME_MAX;
    return MMSYSERR_NOERROR;
}

int mixerSetControlDetails(int hmxobj, MIXERCONTROLDETAILS *pmxcd, int fdwDetails)
{
    if (pmxcd->dwControlID != VOLUME_CONTROL_ID)
        return MIXERR_INVALCONTROL;
    volume = *(uint32_t *)pmxcd->paDetails;
    return MMSYSERR_NOERROR;
}

int mixerGetControlDetailsA(int hmxobj, MIXERCONTROLDETAILS *pmxcd, int fdwDetails)
{
    if (pmxcd->dwControlID != VOLUME_CONTROL_ID)
        return MIXERR_INVALCONTROL;
    *(uint32_t *)pmxcd->paDetails = volume;
    return MMSYSERR_NOERROR;
}
