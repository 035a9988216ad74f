/*
 * Sets and reads the master output volume through the winmm mixer API, converting between a 0–100
 * level and the mixer's raw range. SetVolume and GetVolume each open mixer device 0 and call
 * GetMixer to find the speaker destination line and its volume control by type. GetVolume then
 * reads the current raw value. SetVolume instead writes a clamped value through SetMixer and reads
 * it back to confirm it. GetMixer and SetMixer pass marshalled copies of the native structs
 * declared here, using unmanaged buffers they free before returning, and no mixer handle is kept
 * in fields between calls.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Diagnostics;
 
namespace Nova.DrataVik.TC
 
{
    /// <summary>
    /// 调整程序总音量
    /// https://msdn.microsoft.com/en-us/library/tkehz2wb.aspx
    /// https://msdn.microsoft.com/en-us/library/office/ff535364(v=office.14).aspx
    /// </summary>
    public class MainVolumnControl
    {

        #region 声明方法
        /// <summary>
        /// Return code the winmm mixer calls give on success; the result checks in SetMixer and
        /// GetMixer compare against it.
        /// </summary>
        private const int MMSYSERR_NOERROR = 0;	// no error

        private const int MAXPNAMELEN = 32;	// max product name length (including NULL)
        private const int MIXER_LONG_NAME_CHARS = 64;
        private const int MIXER_SHORT_NAME_CHARS = 16;

        private const int MIXER_GETLINEINFOF_COMPONENTTYPE = 0x3;

        private const int MIXER_GETCONTROLDETAILSF_VALUE = 0x0;

        private const int MIXER_GETLINECONTROLSF_ONEBYTYPE = 0x2;

        private const int MIXER_SETCONTROLDETAILSF_VALUE = 0x0;
        /// <summary>
        /// Destination component types count up from 0 and source types from 0x1000, so the
        /// speakers destination below is 4, the microphone source 0x1003 and the line-in source
        /// 0x1002.
        /// </summary>
        private const int MIXERLINE_COMPONENTTYPE_DST_FIRST = 0x0;
        private const int MIXERLINE_COMPONENTTYPE_SRC_FIRST = 0x1000;
        //http://www.microsoft.com/table/vs/doc/ZH-CN/17A5842D-4C74-48CD-B406-84F3D322C20F/dxplayback.mixer_line.dwComponentType.property.htm
        //MIXERCONTROL_CONTROLTYPE_VOLUME
        //These values are defined in mmsystem.h.
        //声音
        private const int MIXERCONTROL_CT_CLASS_FADER = 0x50000000;
        /// <summary>
        /// Together with the fader class above, this unit flag builds the fader type 0x50030000;
        /// the volume control type below is that plus one, 0x50030001, which both public methods
        /// ask GetMixer for.
        /// </summary>
        private const int MIXERCONTROL_CT_UNITS_UNSIGNED = 0x00030000;
        //声音
        private const int MIXERCONTROL_CONTROLTYPE_FADER = MIXERCONTROL_CT_CLASS_FADER |
                                                           MIXERCONTROL_CT_UNITS_UNSIGNED;
        //音量
        private const int MIXERCONTROL_CONTROLTYPE_VOLUME = MIXERCONTROL_CONTROLTYPE_FADER + 1;

        //扬声器
        private const int MIXERLINE_COMPONENTTYPE_DST_SPEAKERS = (MIXERLINE_COMPONENTTYPE_DST_FIRST + 4);
        //麦克风
        private const int MIXERLINE_COMPONENTTYPE_SRC_MICROPHONE = (MIXERLINE_COMPONENTTYPE_SRC_FIRST + 3);
        //线路输入
        private const int MIXERLINE_COMPONENTTYPE_SRC_LINE = (MIXERLINE_COMPONENTTYPE_SRC_FIRST + 2);



        /// <summary>
        /// Fields map by position onto the native mixer line record, so their order and widths must
        /// stay as declared; GetMixer sets cbStruct and dwComponentType and the API fills in the
        /// rest, including dwLineID.
        /// </summary>
        private struct MixerLine
        {
            public int cbStruct;
            public int dwDestination;
            public int dwSource;
            public int dwLineID;
            public int fdwLine;
            public int dwUser;
            public int dwComponentType;
            public int cChannels;
            public int cConnections;
            public int cControls;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MIXER_SHORT_NAME_CHARS)]
            public string szShortName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MIXER_LONG_NAME_CHARS)]
            public string szName;
            public int dwType;
            public int dwDeviceID;
            public int wMid;
            public int wPid;
            public int vDriverVersion;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAXPNAMELEN)]
            public string szPname;
        }
        /// <summary>
        /// Request record for mixerGetLineControlsA: it names the line and control type and points
        /// pamxctrl at an unmanaged buffer of cbmxctrl bytes that receives the control description.
        /// </summary>
        private struct LineControls
        {
            public int cbStruct;
            public int dwLineID;
            public int dwControl;
            public int cControls;
            public int cbmxctrl;
            public IntPtr pamxctrl;
        }
        /// <summary>
        /// Control description copied out of that buffer; dwControlID identifies the control for
        /// later detail calls, and lMinimum and lMaximum give the raw range SetVolume clamps to.
        /// </summary>
        private struct Mixer
        {
            public int cbStruct;
            public int dwControlID;
            public int dwControlType;
            public int fdwControl;
            public int cMultipleItems;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MIXER_SHORT_NAME_CHARS)]
            public string szShortName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MIXER_LONG_NAME_CHARS)]
            public string szName;
            public int lMinimum;
            public int lMaximum;
            [MarshalAs(UnmanagedType.U4)]
            public int reserved;
        }
        /// <summary>
        /// Request record for reading or writing a control value; paDetails points at an unmanaged
        /// buffer of cChannels values, cbDetails bytes each, and both callers use one channel.
        /// </summary>
        private struct MixerDetails
        {
            public int cbStruct;
            public int dwControlID;
            public int cChannels;
            public int item;
            public int cbDetails;
            public IntPtr paDetails;
        }
        private struct UnsignedMixerDetails
        {
            public int dwValue;
        }

        [DllImport("winmm.dll", CharSet = CharSet.Ansi)]
        private static extern int mixerClose(int hmx);

        [DllImport("winmm.dll", CharSet = CharSet.Ansi)]
        private static extern int mixerOpen(out int phmx, int uMxId, int dwCallback, int dwInstance, int fdwOpen);

        [DllImport("winmm.dll", CharSet = CharSet.Ansi)]
        private static extern int mixerSetControlDetails(int hmxobj, ref MixerDetails pmxcd, int fdwDetails);

        [DllImport("winmm.dll", CharSet = CharSet.Ansi)]
        private static extern int mixerGetLineInfoA(int hmxobj, ref MixerLine pmxl, int fdwInfo);

        [DllImport("winmm.dll", CharSet = CharSet.Ansi)]
        private static extern int mixerGetControlDetailsA(int hmxobj, ref MixerDetails pmxcd, int fdwDetails);

        [DllImport("winmm.dll", CharSet = CharSet.Ansi)]
        private static extern int mixerGetLineControlsA(int hmxobj, ref LineControls pmxlc, int fdwControls);

        #endregion
        /// <summary>
        /// Prefix for Debug output, joining the app domain name with this class so each message
        /// shows where it came from.
        /// </summary>
        private static readonly string DebugInfoHead = AppDomain.CurrentDomain.FriendlyName + "--MainVolumnControl.cs:>>>>";

        /// <summary>
        /// TC将播放单元输出音量值
        /// </summary>
        /// <param name="volumeLevel">0~100的整数</param>
        public static bool SetVolume(int volumeLevel)
        {



            try
            {
                // Maps 0–100 onto the raw range: 50 gives 0.5 * 65536 = 32768, and 100 gives
                // 65536, which the clamp below lowers to the control's lMaximum when that is
                // smaller.
                float volume = (float)volumeLevel / 100;
                volumeLevel = (int)(volume * 65536);
                int mixerHandle;
                Mixer mixer = new Mixer();
                // Opens mixer device 0; the handle is used for every later call and closed on each
                // return inside the try block.
                mixerOpen(out mixerHandle, 0, 0, 0, 0);

                int ctrlType = MIXERCONTROL_CONTROLTYPE_VOLUME;
                int previousVolume;//原始数值
                // Reads the speaker line's volume control so its lMinimum and lMaximum are known
                // before clamping; if the lookup fails, nothing is written.
                if (!GetMixer(mixerHandle, MIXERLINE_COMPONENTTYPE_DST_SPEAKERS, ctrlType, out mixer, out previousVolume))
                {
                    Debug.WriteLine(DebugInfoHead + "音量设置失败");
                    mixerClose(mixerHandle);
                    return false;
                }


                // Clamping to the range the control reports keeps input such as 150 or a negative
                // level inside what the driver accepts.
                if (volumeLevel > mixer.lMaximum) volumeLevel = mixer.lMaximum;
                else if (volumeLevel < mixer.lMinimum) volumeLevel = mixer.lMinimum;
                // The result of the write is not used directly; success is judged by the read-back
                // below.
                SetMixer(mixerHandle, mixer, volumeLevel);

                int currentVolume;
                // A fresh lookup reads the value again; if that read fails, currentVolume is -1
                // and the comparison below returns false.
                GetMixer(mixerHandle, MIXERLINE_COMPONENTTYPE_DST_SPEAKERS, ctrlType, out mixer, out currentVolume);
                if (volumeLevel != currentVolume)
                {
                    Debug.WriteLine(DebugInfoHead + "音量设置失败");
                    mixerClose(mixerHandle);
                    return false;
                }
                mixerClose(mixerHandle);
                return true;
            }
            catch (Exception ex)
            {
                // Any exception is logged with its message and reported as false.
                Debug.WriteLine(DebugInfoHead + "音量设置时出现异常：" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// TC将播放单元原始音量值
        /// </summary>
        public static int GetVolume()
        {
            int previousVolume;
            int mixerHandle;
            Mixer mixer = new Mixer();
            // Opens device 0 and reads the speaker volume control with the same lookup SetVolume
            // uses.
            mixerOpen(out mixerHandle, 0, 0, 0, 0);

            int ctrlType = MIXERCONTROL_CONTROLTYPE_VOLUME;
            
            GetMixer(mixerHandle, MIXERLINE_COMPONENTTYPE_DST_SPEAKERS, ctrlType, out mixer, out previousVolume);


            mixerClose(mixerHandle);
            // Converts the raw value back to 0–100 with truncation: 32768 gives 50 and 65535 gives
            // 99. A failed read leaves -1, and -1 / 65536 * 100 truncates to 0.
            previousVolume = (int) (((float) previousVolume/65536)*100);
            return previousVolume;
        }

        /// <summary>
        /// 设置混音器的参数，以调节驱动级别。
        /// </summary>
        private static bool SetMixer(int mixerHandle, Mixer mixerControl, int volumeLevel)
        {
            bool success;
            MixerDetails details = new MixerDetails();
            UnsignedMixerDetails det = new UnsignedMixerDetails();

            // Fills the detail request with one channel, item 0 and a pointer to a single unsigned
            // value holding the new level.
            details.item = 0;
            details.dwControlID = mixerControl.dwControlID;
            // cbStruct and cbDetails give the API the size of the request and of each value, and
            // must match the marshalled structs.
            details.cbStruct = Marshal.SizeOf(details);
            details.cbDetails = Marshal.SizeOf(det);
            details.cChannels = 1;
            det.dwValue = volumeLevel;
            // The value is copied into unmanaged memory because the API reads it through
            // paDetails; the buffer is freed right after the call, whatever the call returns.
            details.paDetails = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(UnsignedMixerDetails)));
            Marshal.StructureToPtr(det, details.paDetails, false);
            int retVal = mixerSetControlDetails(mixerHandle, ref details, MIXER_SETCONTROLDETAILSF_VALUE);
            Marshal.FreeCoTaskMem(details.paDetails);
            // Only the no-error code gives true; any other mixer result gives false.
            if (MMSYSERR_NOERROR == retVal)
                success = true;
            else
                success = false;

            return success;
        }

        /// <summary>
        /// Finds the line of the given component type, then its first control of ctrlType, then
        /// reads that control's current value. Returns true only when the control lookup succeeded;
        /// currVolume stays -1 when a lookup or the read fails.
        /// </summary>
        private static bool GetMixer(int mixerHandle, int type, int ctrlType, out Mixer mixerControl, out int currVolume)
        {
            // Starts at -1 so a failed lookup or read can be told apart from a real value.
            currVolume = -1;
            int retVal;
            bool success;

            LineControls lineControls = new LineControls();
            MixerLine line = new MixerLine();
            MixerDetails details = new MixerDetails();
            UnsignedMixerDetails det = new UnsignedMixerDetails();

            mixerControl = new Mixer();
            // cbStruct must hold the struct size before the call; the API then fills in the line
            // whose component type matches type, which is the speakers destination in both
            // callers.
            line.cbStruct = Marshal.SizeOf(line);
            line.dwComponentType = type;
            retVal = mixerGetLineInfoA(mixerHandle, ref line, MIXER_GETLINEINFOF_COMPONENTTYPE);
            if (MMSYSERR_NOERROR == retVal)
            {
                // Byte size of the buffer that receives one control description; the same figure
                // goes into cbmxctrl so the API knows how much it may write.
                int ctrlSize = 152;
                int mixerSize = Marshal.SizeOf(typeof(Mixer));
                lineControls.pamxctrl = Marshal.AllocCoTaskMem(ctrlSize);
                lineControls.cbStruct = Marshal.SizeOf(lineControls);
                lineControls.dwLineID = line.dwLineID;
                lineControls.dwControl = ctrlType;
                // The ONEBYTYPE flag with cControls set to 1 asks for the single control of
                // ctrlType on this line.
                lineControls.cControls = 1;
                lineControls.cbmxctrl = ctrlSize;
                mixerControl.cbStruct = ctrlSize;

                retVal = mixerGetLineControlsA(mixerHandle, ref lineControls, MIXER_GETLINECONTROLSF_ONEBYTYPE);
                if (MMSYSERR_NOERROR == retVal)
                {
                    success = true;
                    // The description is copied into managed memory before the buffer is freed
                    // below.
                    mixerControl = (Mixer)Marshal.PtrToStructure(lineControls.pamxctrl, typeof(Mixer));
                }
                else
                    success = false;
                Marshal.FreeCoTaskMem(lineControls.pamxctrl);

                int mixerDetailsSize = Marshal.SizeOf(typeof(MixerDetails));
                int unsignedMixerDetailsSize = Marshal.SizeOf(typeof(UnsignedMixerDetails));

                // Detail request for the control just found; when the lookup failed, mixerControl
                // is still the empty struct, so dwControlID is 0.
                details.cbStruct = mixerDetailsSize;
                details.dwControlID = mixerControl.dwControlID;
                details.paDetails = Marshal.AllocCoTaskMem(unsignedMixerDetailsSize);
                details.cChannels = 1;
                details.item = 0;
                details.cbDetails = unsignedMixerDetailsSize;

                // Runs even when the control lookup failed, using control ID 0; currVolume takes
                // the value only when both the lookup and this read succeeded, and stays -1 otherwise.
                retVal = mixerGetControlDetailsA(mixerHandle, ref details, MIXER_GETCONTROLDETAILSF_VALUE);
                // The value is copied out of the unmanaged buffer before the buffer is freed, even
                // when the call failed.
                det = (UnsignedMixerDetails)Marshal.PtrToStructure(details.paDetails, typeof(UnsignedMixerDetails));
                Marshal.FreeCoTaskMem(details.paDetails);
                if (success && MMSYSERR_NOERROR == retVal)
                    currVolume = det.dwValue;
                // The return value reflects only the control lookup, so true can still come with
                // currVolume at -1 when the read failed.
                return success;
            }
            else
            {
                // No line of that component type was found; mixerControl stays empty and
                // currVolume stays -1.
                success = false;
                return success;
            }
        }

    }
}
