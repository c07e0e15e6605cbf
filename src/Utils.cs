/*
 * Holds the shared constants, interop structures and helper routines that this service library
 * uses to exchange GUID-identified data blocks with the graphics device layer and to name displays
 * for the user. The structs mirror unmanaged layouts. A caller creates one, calls its Init in
 * place so that every ByValArray matches its declared size, and then converts it with
 * StructToByteArray, or back again with ByteArrayToStruct or OffsetByteArrayToStruct. Device IDs
 * are bit masks, four devices per group, in the low 16 bits. GetDeviceDisplayStrings and the
 * GetBitPosition overloads decode them into localized names, using the process-wide HDMI, USB and
 * DFP masks set through the Set* methods and the serial labels in DevSerialList. All localized
 * text and customization flags come from a lazily created ResourceManagerClass singleton. It fixes
 * its culture, resource file and registry key once, then on each lookup checks the registry before
 * the resource file.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace ServiceLibrary
{
    /// <summary>
    /// Acts only as a container. Every method is static and every field is const or static, so
    /// state such as the device masks and DevSerialList is shared by the whole process rather than
    /// held per instance.
    /// </summary>
    public class Utils
    {

        // Data Action Types

        public const uint GET_DATA = 0x00000001;
        /// <summary>
        /// GET_DATA and PUT_DATA select the transfer direction. As 1 and 2 they use separate bits,
        /// so comparing with == and testing with &amp; give the same answer for a single direction.
        /// </summary>
        public const uint PUT_DATA = 0x00000002;

        /// <summary>
        /// Integer truth values for the interop fields declared int instead of bool, such as
        /// bIsMFD, bEnableTurbo and bIsRGB. A C# bool cannot be assigned to those fields directly.
        /// </summary>
        public const int TRUE = 0x01;
        public const int FALSE = 0x00;

        // Display change notification constants
        public const int WMDEVICECHANGE = 0x0219;
        /// <summary>
        /// WMDEVICECHANGE and WMDISPLAYCHANGE carry the Windows message numbers of WM_DEVICECHANGE
        /// (0x0219) and WM_DISPLAYCHANGE (0x007E), for comparison against incoming window messages.
        /// </summary>
        public const int WMDISPLAYCHANGE = 0x007E;

        //define profile counts
        public const int NUM_PROFILES = 50;	//This is for 50 profiles, the max allowed

        // Device IDs
        public const uint CUIDEVICE_CRT1 = 0x00000001; // CRT1  =   1   =   2^0
        /// <summary>
        /// Device IDs give each display one bit of a 16-bit space, four per group: CRT in bits 0-3,
        /// TV in 4-7, DFP in 8-11 and LFP in 12-15. Device n of group g therefore sits at bit 4*g +
        /// n - 1. GetBitPosition(uint) depends on this layout: its 0x1111 mask picks the first
        /// device of every group, and each left shift moves on to the next device number.
        /// </summary>
        public const uint CUIDEVICE_CRT2 = 0x00000002; // CRT2  =   2   =   2^1
        public const uint CUIDEVICE_CRT3 = 0x00000004; // CRT3  =   4   =   2^2
        public const uint CUIDEVICE_CRT4 = 0x00000008; // CRT4  =   8   =   2^3
        public const uint CUIDEVICE_ALL_CRT = 0x0000000F; // ALL_CRT   =   15  =   2^0|2^1|2^2|2^3
        /// <summary>
        /// Each MULTI mask is its group's ALL mask without the group's first device: 0x0F &amp;
        /// ~0x01 = 0x0E here. The same holds for TV (0xF0 to 0xE0), DFP (0xF00 to 0xE00) and LFP
        /// (0xF000 to 0xE000).
        /// </summary>
        public const uint CUIDEVICE_MULTI_CRT = 0x0000000E; // MULTI_CRT   =   14  =   2^1|2^2|2^3
        //----------------
        public const uint CUIDEVICE_TV1 = 0x00000010; // TV1   =   16  =   2^4
        public const uint CUIDEVICE_TV2 = 0x00000020; // TV2   =   32  =   2^5
        public const uint CUIDEVICE_TV3 = 0x00000040; // TV3   =   64  =   2^6
        public const uint CUIDEVICE_TV4 = 0x00000080; // TV4   =   128 =   2^7
        public const uint CUIDEVICE_ALL_TV = 0x000000F0; // ALL_TV    =   240 =   2^4|2^5|2^6|2^7
        public const uint CUIDEVICE_MULTI_TV = 0x000000E0; // MULTI_TV    =   224 =   2^5|2^6|2^7
        //----------------
        public const uint CUIDEVICE_DFP1 = 0x00000100; // DFP1  =   256 =   2^8
        public const uint CUIDEVICE_DFP2 = 0x00000200; // DFP2  =   512 =   2^9
        public const uint CUIDEVICE_DFP3 = 0x00000400; // DFP3  =   1024    =   2^10
        public const uint CUIDEVICE_DFP4 = 0x00000800; // DFP4  =   2048    =   2^11
        public const uint CUIDEVICE_ALL_DFP = 0x00000F00; // ALL_DFP   =   3840    =   2^8|2^9|2^10|2^11
        public const uint CUIDEVICE_MULTI_DFP = 0x00000E00; // MULTI_DFP   =   3584    =   2^9|2^10|2^11
        //----------------
        public const uint CUIDEVICE_LFP1 = 0x00001000; // LFP1  =   4096    =   2^12
        public const uint CUIDEVICE_LFP2 = 0x00002000; // LFP2  =   8192    =   2^13
        public const uint CUIDEVICE_LFP3 = 0x00004000; // LFP3  =   16384   =   2^14
        public const uint CUIDEVICE_LFP4 = 0x00008000; // LFP4  =   32768   =   2^15
        public const uint CUIDEVICE_ALL_LFP = 0x0000F000; // ALL_LFP   =   61440   =   2^12|2^13|2^14|2^15
        public const uint CUIDEVICE_MULTI_LFP = 0x0000E000; // MULTI_LFP   =   57344   =   2^13|2^14|2^15
        //----------------
        public const uint CUIDEVICE_ANYDEVICE = 0x0000FFFF; // ANYDEVICE 16bits    =   65535
        /// <summary>
        /// MULTIDEVICE is the union of the four MULTI masks, 0x000E | 0x00E0 | 0x0E00 | 0xE000 =
        /// 0xEEEE, so it covers every device except the first of each group. ANYDEVICE sets all 16
        /// device bits.
        /// </summary>
        public const uint CUIDEVICE_MULTIDEVICE = 0x0000EEEE; // MULTIDEVICE 16bits    =   61166
        /// <summary>
        /// NULL uses bit 16, one above the highest device bit. It therefore never overlaps
        /// ANYDEVICE or any group mask, and (id &amp; CUIDEVICE_ANYDEVICE) != 0 is false for it.
        /// </summary>
        public const uint CUIDEVICE_NULL = 0x00010000; // Not a valid device

        // Max number of a Simultaneously active in a given operating mode
        public const uint MAX_ACTIVE_DEVICES = 4;
        /// <summary>
        /// MAX_ACTIVE_DEVICES (4) fixes the length of the per-device ByValArrays in the config
        /// structs below, such as DispCfg, dwDevRot and u32DispDev, so changing it changes their
        /// unmanaged size. MAX_DEVICES_SUPPORTED (16) equals the number of device bits.
        /// </summary>
        public const int MAX_DEVICES_SUPPORTED = 16;

        // CUI_GetCurrentConfig operating modes
        public const uint CUIMODE_STANDARD =    0x00000001; //  Operating mode - Standard
        /// <summary>
        /// The operating modes are single bits. Several can be OR-ed into the group masks further
        /// down, and a reported mode can be tested against those masks with &amp;.
        /// </summary>
        public const uint CUIMODE_SPIPE_SIM =   0x00000002; //  Operating mode - Twin
        public const uint CUIMODE_MPIPE_SIM =   0x00000004; //  Operating mode - Clone
        public const uint CUIMODE_MDS =         0x00000008; //  Operating mode - ATI Multiview mode
        public const uint CUIMODE_TRIVIEW =     0x00000010; //  Operating mode - Triview
        public const uint CUIMODE_TRIVIEW_CLONE = 0x00000020; // Operating mode - Triview Clone
        public const uint CUIMODE_QUADVIEW =    0x00000040; //  4 display concurrent active 
        public const uint CUIMODE_QUADVIEW_CLONE =0x00000080;//   Clone of 4 display active
        /// <summary>
        /// ALL_EDS is QUADVIEW 0x40 | TRIVIEW 0x10 | MDS 0x08 = 0x58. ALL_CLONE is QUADVIEW_CLONE
        /// 0x80 | TRIVIEW_CLONE 0x20 | MPIPE_SIM 0x04 = 0xA4. ALL_MUTIMODE is their union, 0xFC:
        /// every mode bit except STANDARD and SPIPE_SIM.
        /// </summary>
        public const uint CUIMODE_ALL_EDS =     0x00000058; //  ALL Extended Desktops
        public const uint CUIMODE_ALL_CLONE =   0x000000A4; //  ALL Clone Modes
        public const uint CUIMODE_ALL_MUTIMODE= 0x000000FC; //  ALL Multimode Configurations

       // Max Test configuration(s) avaliable
        public const uint MAX_TEST_CONFIGURATION = 1056;

       // Max modes avaliable for a given test configuration
        public const uint MAX_CUI_VIDEO_MODES = 1000;

       // flags for CUI_DetectDevice
        public const uint CUI_DETECTDEVICE_DO_LEGACY_CRT_DETECT = 1;  
        /// <summary>
        /// These detection values are 1, 2 and 3, and 3 carries both bits of the other two. They
        /// behave as distinct values to compare with ==, not as independent bits; OR-ing 1 and 2
        /// gives the third value.
        /// </summary>
        public const uint CUI_DETECTDEVICE_DO_ACTIVE_DETECTION = 2;  
        public const uint CUI_DETECTDEVICE_DO_PASSIVE_DETECTION = 3;  

        
        // Mininmum limitations for a mode to show up in a mode list
        public const uint MIN_RR = 24;      // Min refresh rate
        public const uint MAX_RR = 240;     // Max refresh rate
        public const uint MIN_XRES = 320;   // Minimal horizontal resolution that GUI should expose for Vertical Shrink
        public const uint MIN_YRES = 200;   // Minimal vertical resolution that GUI should expose for Vertical Shrink

        // EnumAllModesFlags
        public const uint CUI_FLAG_BASIC_MODE =  0x00000001;
        public const uint CUI_FLAG_ADV_MODE =    0x00000002;
        /// <summary>
        /// ALL_MODE is BASIC | ADV (1 | 2 = 3). REMOVE_MODE takes the next free bit, 4, so it can
        /// be combined with either.
        /// </summary>
        public const uint CUI_FLAG_ALL_MODE =   0x00000003;
        public const uint CUI_FLAG_REMOVE_MODE = 0x00000004;

        // Supported flag values

        public const uint CUI_SUPPORTED_XVYCC = 0x00000001;
        /// <summary>
        /// XVYCC and YCBCR occupy separate bits, so a device reporting both shows the value 3.
        /// </summary>
        public const uint CUI_SUPPORTED_YCBCR = 0x00000002;
        
        // Max modes avaliable for a given S3D test configuration
        public const uint CUI_MAX_S3D_MODES = 20;
        
        // API CallbackFlags
        public const uint CUI_VALIDATE_OK = 0x01;
        /// <summary>
        /// The callback flags take one bit each, from 0x01 to 0x20, so validation and advice
        /// results and the two markers can all be OR-ed into one flags word without clashing.
        /// </summary>
        public const uint CUI_VALIDATE_FAIL = 0x02;
        public const uint CUI_ADVISE_OK = 0x04;
        public const uint CUI_ADVISE_FAIL = 0x08;
        public const uint CUI_NO_VALIDATION_HIDE_MODES_UNCHECKED = 0x10;
        public const uint CUI_FIRST_BOOT = 0x20;

        // Multi-display topology
        public const int MAX_PATH_IN_TOPOLOGY = 3;
        //CUI_GetDeviceParameters/SetDeviceParameters
        public const int CUI_DEVICE_PARAMETERS_PHYSICAL        = 0x00000001;  // Physical size is valid
        public const int CUI_DEVICE_PARAMETERS_SCALING         = 0x00000002; // Scaling is valid
        public const int CUI_DEVICE_PARAMETERS_VIEWPORT        = 0x00000004; // Viewport is valid
        public const int CUI_DEVICE_PARAMETERS_DISPLAY         = 0x00000008; // Count flag

        // Bit fields for u32Flags, of SDVO Encoder data structure member
        public const int ENCODER_FLAG_VENDOR_ID            = 0x01;
        public const int ENCODER_FLAG_DEVICE_ID            = 0x02;
        public const int ENCODER_FLAG_DEVICE_REV_ID        = 0x04;
        public const int ENCODER_FLAG_SDVO_VERSION_MINOR   = 0x08;
        public const int ENCODER_FLAG_SDVO_VERSION_MAJOR   = 0x10;
        public const int ENCODER_FLAG_FIRMWARE_REV         = 0x20;
        public const int ENCODER_FLAG_FIRMWARE_SIGNATURE   = 0x40;

        // Media Page
        public const string szMediaValues = "Software\\Intel\\Display\\igfxcui\\Media";
        /// <summary>
        /// These are registry value names that go with the szMediaValues key path above. They are
        /// looked up by exact name, so editing any string here changes which stored value is read.
        /// </summary>
        public const string szEnableFMD = "EnableFMD";
        public const string szEnableNoiseReduction = "NoiseReductionEnabledAlways";
        public const string szNoiseReductionAutoDetect = "NoiseReductionAutoDetectEnabledAlways";
        public const string szNoiseReductionFactor = "NoiseReductionFactor";
        public const string szNoiseReductionFactorLC = "NoiseReductionFactorLC";
        public const string szNoiseReductionType = "NoiseReductionType";
        public const string szSharpnessFactor = "SharpnessFactor";
        public const string szEnableSharpness = "SharpnessEnabledAlways"; 
        public const string szProcAmpApplyAlways = "ProcAmpApplyAlways";       
        public const string szProcAmpHue = "ProcAmpHue";
        public const string szProcAmpSaturation = "ProcAmpSaturation";
        public const string szProcAmpContrast = "ProcAmpContrast";
        public const string szProcAmpBrightness = "ProcAmpBrightness";
        public const string szEnableNLAS = "EnableNLAS";
        public const string szNLASVerticalCrop = "NLASVerticalCrop";
        public const string szNLASHLinearRegion = "NLASHLinearRegion";
        public const string szNLASNonLinearCrop = "NLASNonLinearCrop";
        public const string szEnableOptimalSharpness = "UISharpnessOptimalEnabledAlways";
        public const string szUINLASHLinearRegion = "UINLASHLinearRegion";
        public const string szUINLASNonLinearCrop = "UINLASNonLinearCrop";
        public const string szEnableSTE = "EnableSTE";
        public const string szEnableACE = "EnableACE";
        public const string szEnableTCC = "EnableTCC";
        public const string szEnableIS = "EnableIS";
        public const string szSatFactorRed = "SatFactorRed";
        public const string szSatFactorBlue = "SatFactorBlue";
        public const string szSatFactorGreen = "SatFactorGreen";
        public const string szSatFactorYellow = "SatFactorYellow";
        public const string szSatFactorMagenta = "SatFactorMagenta";
        public const string szSatFactorCyan = "SatFactorCyan";
        public const string szSkinTone = "SkinTone";
        public const string szEnableGC = "EnableGC";
        public const string szEnableGE = "EnableGE";
        public const string szGamutCompression = "GamutCompression";
        public const string szGamutExpansion = "GamutExpansion";

        /*******************************
         * Power Conservation Settings *
         *******************************/

        internal const byte CUI_POWERSTATE_DC = 1; // Current feature state applied when the system is in battery mode.
        /// <summary>
        /// AC_DC is DC | AC (1 | 2 = 3), selecting both power sources at once.
        /// </summary>
        internal const byte CUI_POWERSTATE_AC = 2; // Current feature state applied when the system is on AC power.
        internal const byte CUI_POWERSTATE_AC_DC = 3;

        /// <summary>
        /// The eight power feature flags take one bit each, from 0x01 to 0x80, which fills the byte
        /// type these constants use. A ninth flag would not fit in a byte.
        /// </summary>
        internal const byte CUI_POWER_S2DDT = 0x01; /** Seamless 2D to Display Detection and Timing */
        internal const byte CUI_POWER_GSV = 0x02;   /** GPU Static Voltage */
        internal const byte CUI_POWER_CXSR = 0x04;  /** Display Self Refresh */
        internal const byte CUI_POWER_DPST = 0x08;  /** Display Power Saving Technology */
        internal const byte CUI_POWER_ADB = 0x10;   /** Adaptive Display Backlight */
        internal const byte CUI_POWER_SRD = 0x20;   /** Sharpness Reduction */
        internal const byte CUI_POWER_DPS = 0x40;   /** Dynamic Performance Scaling */
        internal const byte CUI_POWER_GRS = 0x80;   /** GT Render Standby */

        /// <summary>
        /// Unlike the feature bits above, these settings selectors count from 1 to 4, so each names
        /// one settings group. OR-ing two of them produces another selector's value (1 | 2 = 3).
        /// </summary>
        internal const byte CUI_POWER_FEATURE_SETTINGS = 0x01
                                                ; /** Represents Enable power conservation features */
        internal const byte CUI_POWER_BACKLIGHT_SETTINGS = 0x02
                                                ; /** Represents backlight settings */
        internal const byte CUI_POWER_PLAN_SETTINGS = 0x03; /** Represents Power plan settings */
        internal const byte CUI_POWER_TURBO_SETTINGS = 0x04; // Represents DPS turbo settings

        // Color & Gamma values
        /*! \brief Size of buffer sent with GetData to query value
         *
         *  this is an internal constant
         */
        internal const int COLOR_BUFFER_SIZE = 56;
        /*! \brief Gamma Min Value
         *
         *  Minimum amount of Gamma allowed by drivers.
         */
        internal const int MAIN_GAMMA_MIN = 40;
        /*! \brief Gamma Max Value
         *
         *  Maximum amount of Gamma allowed by drivers.
         */
        internal const int MAIN_GAMMA_MAX = 500;
        /*! \brief Gamma Default Value
         *
         *  Default amount of Gamma.
         */
        internal const int MAIN_GAMMA_DEFAULT = 100;
        /*! \brief Brightness Exposed Min Value
         *
         *  Current utilities expose -60 to 100 brightness values
         */
        internal const int MAIN_BRIGHT_MIN = -60;
        /*! \brief Brightness Exposed Max Value
         *
         *  Current utilities expose -60 to 100 brightness values
         */
        internal const int MAIN_BRIGHT_MAX = 100;
        /*! \brief Brightness Exposed Default Value
         *
         *  Current utilities expose -60 to 100 brightness values.
         */
        internal const int MAIN_BRIGHT_DEFAULT = 0;
        /*! \brief Contrast Exposed Min Value
         *
         *  Current utilities expose 40 to 100 contrast values
         */
        internal const int MAIN_CONTRAST_MIN = 40;
        /*! \brief Contrast Exposed Max Value
         *
         *  Current utilities expose 40 to 100 contrast values.
         */
        internal const int MAIN_CONTRAST_MAX = 100;
        /*! \brief Contrast Exposed Default Value
         *
         *  Current utilities expose 40 to 100 contrast values. 
         */
        internal const int MAIN_CONTRAST_DEFAULT = 50;
        /*! \brief Hue Exposed Min Value
         *
         *  Current utilities expose 0 to 360 hue values
         */
        internal const int MAIN_HUE_MIN = 0;
        /*! \brief Hue Exposed Max Value
         *
         *  Current utilities expose 0 to 360 hue values
         */
        internal const int MAIN_HUE_MAX = 360;
        /*! \brief Hue Exposed Default Value
         *
         *  Current utilities expose 0 to 360 hue values
         */
        internal const int MAIN_HUE_DEFAULT = 0;
        /*! \brief Saturation Exposed Min Value
         *
         *  Current utilities expose -100 to 100 saturation values
         */
        internal const int MAIN_SATURATION_MIN = -100;
        /*! \brief Saturation Exposed Max Value
         *
         *  Current utilities expose -100 to 100 saturation values
         */
        internal const int MAIN_SATURATION_MAX = 100;
        /*! \brief Saturation Exposed Default Value
         *
         *  Current utilities expose -100 to 100 saturation values
         */
        internal const int MAIN_SATURATION_DEFAULT = 0;

        /***************************
        * Color Settings *
        ***************************/
        public const int CSC_MATRIX_COEFFICIENTS = 9;
        /// <summary>
        /// GE_LEVEL_MIN and GE_LEVEL_MAX bound the level range 1 to 5 inclusive.
        /// CSC_MATRIX_COEFFICIENTS above sets the nine-entry length of every CSC ByValArray further
        /// down.
        /// </summary>
        public const int GE_LEVEL_MIN = 1; 
        public const int GE_LEVEL_MAX = 5;

        //3D APP Profile
        //Registry keys
        public const string    sz3dKey =                    "Software\\Intel\\Display\\igfxcui\\3D";


        //Optimization appname
        public const string    szAppName = "Default";

        //Optimization Type
        public const string szBasic            = "Basic";
        /// <summary>
        /// These option names go under the sz3dKey path. The groups of integer constants that
        /// follow list each option's allowed values, in the same order: Basic, VertexProcessing,
        /// TextureQuality, Anisotropic, VSync, AIL.
        /// </summary>
        public const string szVertexProcessing = "VertexProcessing"; 
        public const string szTextureQuality   = "TextureQuality";
        public const string szAnisotropicFilter = "AnisotropicFiltering";  
        public const string szVSync             = "VSync";
        public const string szAIL               = "AIL";

        //Value for Basic
        public const int CUI_BASIC_PERFORMANCE = 0;
        public const int CUI_BASIC_BALANCE = 1;
        public const int CUI_BASIC_QUALITY = 2;
        public const int CUI_BASIC_CUSTOM = 3;	//"Low" value should not be used.New value =3

        //Value for VertexProcessing
        public const int CUI_CUSTOM_VP_APPLICATION_CHOICE = 0;
        public const int CUI_CUSTOM_VP_DRIVER_CHOICE = 1;
        public const int CUI_CUSTOM_VP_FORCE_SOFTWARE = 2;

        //Value for TextureQuality
        public const int CUI_CUSTOM_TEXTURE_QUALITY_PERFORMANCE = 0;
        public const int CUI_CUSTOM_TEXTURE_QUALITY_BALANCE = 1;
        public const int CUI_CUSTOM_TEXTURE_QUALITY_QUALITY = 2;

        //Value for Anistropic filtering
        public const int CUI_CUSTOM_ANISOTROPIC_APPLICATION_CHOICE =    0;
        /// <summary>
        /// Each anisotropic value equals its filtering factor (2, 4, 8, 16), with 0 for application
        /// choice, so a stored value can be shown directly as the factor.
        /// </summary>
        public const int CUI_CUSTOM_ANISOTROPIC_2X =                    2;
        public const int CUI_CUSTOM_ANISOTROPIC_4X =                    4;
        public const int CUI_CUSTOM_ANISOTROPIC_8X =                    8;
        public const int CUI_CUSTOM_ANISOTROPIC_16X =                   16;

        //Value for VSync
        public const int CUI_CUSTOM_VSYNC_APPLICATION_CHOICE =    0;
        public const int CUI_CUSTOM_VSYNC_ALWAYS_ON =             1;
        public const int CUI_CUSTOM_VSYNC_ALWAYS_OFF =            2;

        //Value for Application Independence
        public const int CUI_CUSTOM_AIL_ENABLE =                 1;
        /// <summary>
        /// AIL uses 1 for enable and 0 for disable, the same numbers as TRUE and FALSE at the top
        /// of the class.
        /// </summary>
        public const int CUI_CUSTOM_AIL_DISABLE =                0;

        // HDTV overscan from 0 to 1000
        public const uint MAX_OVERSCAN_X = 1000;
        public const uint MAX_OVERSCAN_Y = 1000;

        public const uint CUI_HDTV_ALL = 0xFFF00000;
        public const byte TV_FORMAT_NEW_POLICY = 0xF9;
        /// <summary>
        /// BAR_INFO_SIZE sizes the barInfo ByValArray of CUI_AVI_INFOFRAME, and its Init allocates
        /// exactly this many bytes.
        /// </summary>
        public const int BAR_INFO_SIZE = 8;

        // Offsets inside the color buffer
        public const uint ColorBuffer_Size_56 = 2;
        /// <summary>
        /// Offsets into the 56-byte colorBuffer of CUI_COLOR_VALUES. Gamma, brightness, contrast
        /// and saturation take one 4-byte slot per channel, in red, green, blue order, from 0 to
        /// 44. Hue uses bytes 48 and 49, and gamut expansion starts at 52, so its 4 bytes end at 56
        /// = COLOR_BUFFER_SIZE.
        /// </summary>
        public const uint REDGAMMA = 0;
        public const uint GREENGAMMA = 4;
        public const uint BLUEGAMMA = 8;
        public const uint REDBRIGHTNESS = 12;
        public const uint GREENBRIGHTNESS = 16;
        public const uint BLUEBRIGHTNESS = 20;
        public const uint REDCONTRAST = 24;
        public const uint GREENCONTRAST = 28;
        public const uint BLUECONTRAST = 32;
        public const uint REDSATURATION = 36;
        public const uint GREENSATURATION = 40;
        public const uint BLUESATURATION = 44;
        public const uint ALLHUE_BYTE1 = 48;
        public const uint ALLHUE_BYTE2 = 49;
        public const uint GAMUTEXPANSION = 52;

        /// <summary>
        /// RedIndex, GreenIndex and BlueIndex are 0, 1 and 2, so they can index any array of
        /// NumColors (3) entries directly.
        /// </summary>
        public const int RedIndex = 0;
        public const int GreenIndex = 1;
        public const int BlueIndex = 2;
        public const int NumColors = 3;
        /// <summary>
        /// MAX_COLOR_VALUE_ARRAYSIZE fixes the ColorValues ByValArray of CUI_DISPLAY_PROFILE_DATA
        /// at six CUI_COLOR_VALUES entries, each with its own 56-byte color buffer.
        /// </summary>
        internal const int MAX_COLOR_VALUE_ARRAYSIZE = 6;

        /// <summary>
        /// ResourceManagerClass.GetString returns this text when the resource file is readable but
        /// has no entry for the requested key.
        /// </summary>
        public const string strNoResourceFound = "Can't load resource";

        // Tray window
        public const string SZTRAYWNDNAME = "igfxtrayWindow";
        /// <summary>
        /// Window name and class of the tray window. A window lookup needs both to address that
        /// window.
        /// </summary>
        public const string SZTRAYWNDCLASS = "igfxtrayClass";
        public const int WM_APP = 0x8000;
        /// <summary>
        /// These are app-private message numbers above WM_APP (0x8000): TORRITIX_NOTIFICATION is
        /// 0x807C and DP_TOPOLOGY_NOTIFICATION is 0x807D. Sender and receiver must use the same
        /// offsets.
        /// </summary>
        public const int TORRITIX_NOTIFICATION = WM_APP + 124;
        public const int DP_TOPOLOGY_NOTIFICATION = WM_APP + 125;

        // Profiles
        public const uint CUI_SYSTEM_PROFILE = 0;
        /// <summary>
        /// The profile constants reuse small numbers across sets. CUI_SYSTEM_PROFILE,
        /// CUI_DISPLAY_PROFILE and CUI_SET_PROFILE are all 0, so a value only has meaning together
        /// with the field it sits in. The enums near the end repeat these numbers.
        /// </summary>
        public const uint CUI_USER_PROFILE = 1;
        public const uint CUI_DISPLAY_PROFILE = 0;
        public const uint CUI_MEDIA_PROFILE = 1;
        public const uint CUI_SET_PROFILE = 0;
        public const uint CUI_GET_PROFILE = 1;
        public const uint CUI_RENAME_PROFILE = 2;
        public const uint CUI_DELETE_PROFILE = 3;
        public const uint CUI_EDIT_PROFILE = 4;
        /// <summary>
        /// GET_PROFILE_LIST shares the value 1 with GET_PROFILE, so only the call or field it is
        /// used with tells the two apart.
        /// </summary>
        public const uint CUI_GET_PROFILE_LIST = 1;
        public const uint CUI_PROFILE_VERSION1 = 1;
        /// <summary>
        /// PROFILES_MAX_LENGTH is 32, while the CUI_PROFILE_DATA name buffers hold 255 ushort
        /// entries.
        /// </summary>
        public const uint PROFILES_MAX_LENGTH = 32;

        // Media wizard and live preview
        public const double CUI_MEDIA_WIZARD_BRIGHTNESS_OPTIMAL = 25.0;
        public const double CUI_MEDIA_WIZARD_CONTRAST_OPTIMAL = 1.2;
        public const int MEDIA_INVALID_INDEX = -1;
        /// <summary>
        /// Live preview sizes come in a 180 and a 360 variant. The 360 image sizes are about twice
        /// the 180 ones: unscaled width 232 = 2 x 116 and scaled height 176 = 2 x 88.
        /// </summary>
        public const int MEDIA_LP_WINDOW_180_WIDTH = 180;
        public const int MEDIA_LP_WINDOW_180_HEIGHT = 180;
        public const int MEDIA_LP_WINDOW_360_WIDTH = 360;
        public const int MEDIA_LP_WINDOW_360_HEIGHT = 360;
        public const int MEDIA_LP_WINDOW_HEIGHT_FACTOR = 135;
        public const int MEDIA_LP_IMAGE_180 = 180;
        public const int MEDIA_LP_IMAGE_360 = 360;
        public const int MEDIA_UNSCALED_IMAGE_WIDTH_180 = 116;
        public const int MEDIA_UNSCALED_IMAGE_WIDTH_360 = 232;
        public const int MEDIA_SCALED_IMAGE_WIDTH_180 = 150;
        public const int MEDIA_SCALED_IMAGE_WIDTH_360 = 304;
        public const int MEDIA_SCALED_IMAGE_HEIGHT_180 = 88;
        public const int MEDIA_SCALED_IMAGE_HEIGHT_360 = 176;
        public const int LIVEPREVIEW_180_HRES = 1400;
        public const int LIVEPREVIEW_180_VRES = 1050;
        /// <summary>
        /// Consecutive zero-based indexes 0 to 3, one per media page, usable directly as positions
        /// in a four-entry collection.
        /// </summary>
        public const int MEDIA_COLOR_ENHANCEMENT_PAGE = 0;
        public const int MEDIA_IMAGE_ENHANCEMENT_PAGE = 1;
        public const int MEDIA_IMAGE_SCALING_PAGE = 2;
        public const int MEDIA_GAMUT_MAPPING_PAGE = 3;
        public const int MEDIA_LP_DEFAULT_STATUS = 1;

        // Video feature flags
        public const uint CLEAR_VIDEO_TECHNOLOGY = 0x0001;
        public const uint CUI_VIDEO_FMD = 0x0004;
        public const uint CUI_VIDEO_NOISE = 0x0008;
        public const uint CUI_VIDEO_PROCAMP = 0x0010;
        public const uint CUI_VIDEO_NLAS = 0x0020;
        public const uint CUI_VIDEO_SHARPNESS = 0x0040;
        public const uint CUI_VIDEO_TCC = 0x0080;
        public const uint CUI_VIDEO_STE = 0x0100;
        public const uint CUI_VIDEO_ACE = 0x0200;
        public const uint CUI_VIDEO_IS = 0x0400;
        public const uint CUI_VIDEO_GC = 0x0800;
        public const uint CUI_VIDEO_GE = 0x1000;

        // Media ranges and defaults
        public const uint CLEANUP_DEF_FMD = 1;
        public const uint CLEANUP_DEF_NOISE = 1;
        public const uint CLEANUP_DEF_SHARP = 0;
        public const uint CLEANUP_DEF_SHARP_OPTIMAL = 0;
        public const uint CLEANUP_DEF_NOISEAUTODETECT = 1;
        public const uint CLEANUP_DEF_STE = 3;
        /// <summary>
        /// Each media setting comes as a MIN, DEF and MAX triple with the default inside the range.
        /// Sharpness runs 0.0 &lt;= 44.0 &lt;= 64.0, and denoise defaults to its minimum, 0.0.
        /// </summary>
        public const double CLEANUP_MIN_SHARPNESS = 0.0;
        public const double CLEANUP_DEF_SHARPNESS = 44.0;
        public const double CLEANUP_MAX_SHARPNESS = 64.0;
        public const double CLEANUP_MIN_DENOISE = 0.0;
        public const double CLEANUP_DEF_DENOISE = 0.0;
        public const double CLEANUP_MAX_DENOISE = 64.0;
        public const uint PROCAMP_DEF_APPLYALWAYS = 0;
        /// <summary>
        /// Hue is centred on 0 over -180 to 180. Saturation and contrast default to 1.0 within 0 to
        /// 10, and brightness defaults to 0.0 within -100 to 100.
        /// </summary>
        public const double PROCAMP_MIN_HUE = -180.0;
        public const double PROCAMP_DEF_HUE = 0.0;
        public const double PROCAMP_MAX_HUE = 180.0;
        public const double PROCAMP_MIN_SAT = 0.0;
        public const double PROCAMP_DEF_SAT = 1.0;
        public const double PROCAMP_MAX_SAT = 10.0;
        public const double PROCAMP_MIN_BRIGHT = -100.0;
        public const double PROCAMP_DEF_BRIGHT = 0.0;
        public const double PROCAMP_MAX_BRIGHT = 100.0;
        public const double PROCAMP_MIN_CONTRAST = 0.0;
        public const double PROCAMP_DEF_CONTRAST = 1.0;
        public const double PROCAMP_MAX_CONTRAST = 10.0;
        public const double TCC_MIN = 0.0;
        /// <summary>
        /// TCC defaults to 220 on a 0 to 225 scale, close to its top.
        /// </summary>
        public const double TCC_DEF = 220.0;
        public const double TCC_MAX = 225.0;
        public const uint SCALING_DEF_NLAS = 0;
        public const double SCALING_MIN_VCROP = 0.0;
        public const double SCALING_DEF_VCROP = 0.0;
        public const double SCALING_MAX_VCROP = 1.0;
        /// <summary>
        /// For the horizontal linear region, minimum and default are the same, 0.11, so the default
        /// is also the lowest allowed value. Its top is 0.75, while non-linear crop ranges from 0
        /// to 0.4.
        /// </summary>
        public const double SCALING_MIN_HLIN_REG = 0.11;
        public const double SCALING_DEF_HLIN_REG = 0.11;
        public const double SCALING_MAX_HLIN_REG = 0.75;
        public const double SCALING_MIN_NLIN_CROP = 0.0;
        public const double SCALING_DEF_NLIN_CROP = 0.0;
        public const double SCALING_MAX_NLIN_CROP = 0.4;

        // Media profiles
        public const string szProfilesIntelRegPath = "Software\\intel\\display\\igfxcui\\profiles\\Media";
        public const string szProfilesCustomRegPath = "Software\\intel\\display\\igfxcui\\profiles\\Custom";
        public const string szProfilesCurrentRegPath = "Software\\intel\\display\\igfxcui\\profiles\\Current";
        public const string szCurrentProfileName = "CurrentPresetProfileName";
        public const string szCurrentProfileType = "CurrentPresetProfileType";
        public const string szNoneProfile = "Select Profile";
        public const string szIntelDefault = "Default";
        public const string szVivid = "Vivid Colors";
        public const string szDarkenMovie = "Darken Movie";
        public const string szBrightenMovie = "Brighten Movie";
        public const string szSGHide3DandMediaTabs = "SGHide3DandMediaTabs";
        public const uint SG_ATI_Rendering = 1;
        public const string szIntegratedRotationSupport = "EnableIntegratedRotationSupport";
        public const string szPowerPageAddition = "AddPowerPage";
        /// <summary>
        /// GET/SET_CURRENT_PROFILE select an operation (1, 2), while the three profile type
        /// constants after them (1 to 3) classify a profile. The two sets overlap in value, so they
        /// belong in separate fields.
        /// </summary>
        public const uint GET_CURRENT_PROFILE = 1;
        public const uint SET_CURRENT_PROFILE = 2;
        public const uint INTEL_PROFILE = 1;
        public const uint CUSTOM_PROFILE = 2;
        public const uint NONE_PROFILE = 3;

        // Noise reduction thresholds
        public const uint NOISE_GAUSSIAN_THRESHOLD_MIN = 0;
        /// <summary>
        /// The noise thresholds rise 0, 4, 12, 32. MIN and MAX bound the scale, and MEDIUM and HIGH
        /// are steps inside it.
        /// </summary>
        public const uint NOISE_GAUSSIAN_THRESHOLD_MEDIUM = 4;
        public const uint NOISE_GAUSSIAN_THRESHOLD_HIGH = 12;
        public const uint NOISE_GAUSSIAN_THRESHOLD_MAX = 32;
        /// <summary>
        /// STDE_SLIDER_DEFAULT matches CLEANUP_DEF_STE above; both are 3.
        /// </summary>
        public const int STDE_SLIDER_DEFAULT = 3;

        // Hotkeys
        public const int HOTKEY_ENABLED = 1;
        public const int HOTKEY_DISABLED = 0;
        public const int MULTI_DISPLAY_SUPPORT = 1;
        /// <summary>
        /// MAX_HOTKEYS_SUPPORTED is 15 and INVALIDHOTKEYINDEX is 16, above it, so the invalid
        /// marker never equals a real index. HOTKEY_ENABLE_DISABLE, 0xF000, uses only the top four
        /// bits of a 16-bit word.
        /// </summary>
        public const uint MAX_HOTKEYS_SUPPORTED = 15;
        public const uint MAX_HOTKEYS_MAP_INDEX = 2;
        public const uint INVALIDHOTKEYINDEX = 16;
        public const uint HOTKEY_ENABLE_DISABLE = 0xF000;
        /// <summary>
        /// Rotation values are 0, 1, 2 and 4 rather than 0 to 3, so each non-zero angle is its own
        /// bit. The CUI_ROTATION set further down uses the same numbers and combines 90 and 270 as
        /// 1 | 4 = 5.
        /// </summary>
        public const int ROTATION_0 = 0;
        public const int ROTATION_90 = 1;
        public const int ROTATION_180 = 2;
        public const int ROTATION_270 = 4;
        public const int WM_USER = 0x0400;
        /// <summary>
        /// The hotkey messages are WM_USER (0x0400) plus a small offset: CHANGED is 0x040C, HOTKEY
        /// 0x040D, ENABLE 0x040E and DISABLE 0x040F. Sender and receiver must agree on these
        /// offsets.
        /// </summary>
        public const int WM_CUI_HOTKEY = WM_USER + 13;
        public const int WM_CUIHOTKEY_ENABLE = WM_USER + 14;
        public const int WM_CUIHOTKEY_DISABLE = WM_USER + 15;
        public const int WM_CUI_HOTKEY_CHANGED = WM_USER + 12;
        public const string SZHKWNDNAME = "HkWndName";
        public const string SZHKWNDCLASS = "HkClass";
        public const int HK_KEYEVENT = 0x1234;
        /// <summary>
        /// These modifier bits have the values the Win32 RegisterHotKey call uses for Alt, Ctrl and
        /// Shift. Combine them with OR; for example Ctrl+Alt is 0x0002 | 0x0001 = 3.
        /// </summary>
        public const int MOD_ALT = 0x0001;
        public const int MOD_CONTROL = 0x0002;
        public const int MOD_SHIFT = 0x0004;
        /// <summary>
        /// Key labels for the top-row digits. The numpad labels below carry a "Num " prefix, so
        /// labels from the two rows never collide.
        /// </summary>
        public const string HOTKEY_NUM_0 = "0";
        public const string HOTKEY_NUM_1 = "1";
        public const string HOTKEY_NUM_2 = "2";
        public const string HOTKEY_NUM_3 = "3";
        public const string HOTKEY_NUM_4 = "4";
        public const string HOTKEY_NUM_5 = "5";
        public const string HOTKEY_NUM_6 = "6";
        public const string HOTKEY_NUM_7 = "7";
        public const string HOTKEY_NUM_8 = "8";
        public const string HOTKEY_NUM_9 = "9";
        public const string HOTKEY_NUMPAD0 = "Num 0";
        public const string HOTKEY_NUMPAD1 = "Num 1";
        public const string HOTKEY_NUMPAD2 = "Num 2";
        public const string HOTKEY_NUMPAD3 = "Num 3";
        public const string HOTKEY_NUMPAD4 = "Num 4";
        public const string HOTKEY_NUMPAD5 = "Num 5";
        public const string HOTKEY_NUMPAD6 = "Num 6";
        public const string HOTKEY_NUMPAD7 = "Num 7";
        public const string HOTKEY_NUMPAD8 = "Num 8";
        public const string HOTKEY_NUMPAD9 = "Num 9";

        /// <summary>
        /// IsRunningOnVista compares the OS major version with exactly this value.
        /// </summary>
        public const int OS_LH_MAJOR_VERSION = 6;
        /// <summary>
        /// Key path and value name that GetOEMDriverVersion reads from HKEY_LOCAL_MACHINE.
        /// </summary>
        public const string szOEMDriverVersionPath = "Software\\intel\\display\\igfxcui\\GfxUI";
        public const string szOEMDriverVersionVal = "OEMDriverVersion";

        // Setup API
        public const int DIGCF_PRESENT = 0x00000002;
        /// <summary>
        /// Values for the Windows setup API. DIGCF_PRESENT limits enumeration to present devices
        /// and INVALID_HANDLE_VALUE is the -1 failure handle. 122 is the Win32
        /// ERROR_INSUFFICIENT_BUFFER code returned when a property buffer is too small, and
        /// SPDRP_HARDWAREID requests the hardware ID property.
        /// </summary>
        public const int INVALID_HANDLE_VALUE = -1;
        public const long ERROR_INSUFFICIENT_BUFFER = 122;
        public const int BUFFER_SIZE = 512;
        public const int SPDRP_HARDWAREID = 0x00000001;

        // Video parameter flags
        public const int CUI_VP_FLAGS_TV_MODE = 0x0001;
        /// <summary>
        /// The video parameter flags take one bit each, from 0x0001 to 0x0200, so several can be
        /// OR-ed into one flags word.
        /// </summary>
        public const int CUI_VP_FLAGS_TV_STANDARD = 0x0002;
        public const int CUI_VP_FLAGS_FLICKER = 0x0004;
        public const int CUI_VP_FLAGS_OVERSCAN = 0x0008;
        public const int CUI_VP_FLAGS_MAX_UNSCALED = 0x0010;
        public const int CUI_VP_FLAGS_POSITION = 0x0020;
        public const int CUI_VP_FLAGS_BRIGHTNESS = 0x0040;
        public const int CUI_VP_FLAGS_CONTRAST = 0x0080;
        public const int CUI_VP_FLAGS_COPYPROTECT = 0x0100;
        public const int CUI_VP_FLAGS_OEM_CPPROTECT = 0x0200;

        // Aspect scaling options
        public const int AS_NOT_SUPPORTED = 0x00;
        /// <summary>
        /// The aspect options are bits (CENTER 1, FULLSCREEN 2, MAS 4, CUSTOM 8, MDS 0x40), so
        /// supported options can be OR-ed into one mask. AS_NOT_SUPPORTED is the empty mask, 0.
        /// </summary>
        public const int AS_CENTER = 0x01;
        public const int AS_FULLSCREEN = 0x02;
        public const int AS_MAS = 0x04;
        public const int AS_CUSTOM = 0x08;
        public const int AS_MDS = 0x40;

        /// <summary>
        /// Enum form of AS_CUSTOM with the same value, 8, so it can be cast to int and compared
        /// with the integer aspect options.
        /// </summary>
        public enum CUI_DISPLAY_COMPENSATION_ASPECT_RATIO
        {
            CUI_DISPLAY_COMPENSATION_ASPECT_RATIO_CUSTOMIZE = AS_CUSTOM
        }

        // Rotation values
        public const int CUI_ROTATION_0 = 0;
        public const int CUI_ROTATION_90 = 1;
        public const int CUI_ROTATION_180 = 2;
        public const int CUI_ROTATION_270 = 4;
        /// <summary>
        /// 90_270 is 90 | 270 = 1 | 4 = 5, the mask for both quarter turns. 180 keeps bit 2 to
        /// itself.
        /// </summary>
        public const int CUI_ROTATION_90_270 = 5;

        // Mode selection policy
        public const string ServiceRegPath = "Software\\Intel\\Display\\igfxcui\\igfxsrvc\\";
        /// <summary>
        /// ServiceRegPath ends in a backslash, so a name can be appended directly.
        /// DefModeSelectionPolicy names a value, and the two policy numbers that follow are 0 and
        /// 1.
        /// </summary>
        public const string DefModeSelectionPolicy = "ModeSelectionPolicy";
        public const int CUI_DEF_MODE_SELECTION_POLICY = 0;
        public const int CUI_EVRITRA_MODE_SELECTION_POLICY = 1;

        /// <summary>
        /// Being static, this single setting is shared by every caller in the process. It starts as
        /// false.
        /// </summary>
        public static bool bShowException;

        // Callback ID
        public static System.Guid TestConfig              = new Guid("196FA5A2-45ED-11D4-B561-00A0C92E6848");
        /// <summary>
        /// Each GUID selects the data block that a device query works on. DeviceDataFamilyName
        /// below shows the pattern: it passes GraphicsFamilyName to IgfxDev.GetDeviceData together
        /// with a boxed CUI_GRAPHICS_FAMILY_NAME buffer.
        /// </summary>
        public static System.Guid DetectDevice            = new Guid("44232C3B-4C8D-4277-A199-64E809EFD130");
        public static System.Guid ValidateSysConfig       = new Guid("014C0B8B-8642-4DC5-AC0F-888C991A329D");
        public static System.Guid ValidateAdvise          = new Guid("E0450AFC-0C0D-48C2-81DC-C16A5F4E125C");
        public static System.Guid DisplayCompensation     = new Guid("0BBD4BC1-B805-11D5-B075-000347681B06");
        public static System.Guid DeviceInfo              = new Guid("3542AE69-C6B5-4372-8DD6-A9565F1CEE62");
        public static System.Guid ConnectorInfo           = new Guid("AF2221EF-90FA-4F98-A55B-9A744BD2B21D");
        public static System.Guid CurSysConfig            = new Guid("5E6AFE47-6257-43A3-B6BF-51DFDF96FCD7");
        public static System.Guid CurSysConfig3Pipe       = new Guid("4D17AF7A-2746-4875-B15A-9EC2B11864F5");
        public static System.Guid OptimalModeGuid         = new Guid("9B082950-82D7-431B-AD64-ABD1B3DD796E");
        public static System.Guid CUIPersistConfig        = new Guid("96F2CF65-F35D-460C-AB1C-11ABF93A8C1C");
        public static System.Guid CUINextConfig           = new Guid("5D176783-CAFF-4881-8ADE-932FBCA73F78");
        public static System.Guid TMMModifyConfigData     = new Guid("A18A1BFD-FC51-4AD0-847D-DDA765013AD2");
        public static System.Guid QuadViewMode            = new Guid("72619B0A-DCC6-4568-819D-9502EA73607D");
        public static System.Guid ModeEnumArgsGuid        = new Guid("9013CCCF-B785-4D73-AD28-EF3737938FED");
        public static System.Guid ValidateAdviseArgs      = new Guid("721328D6-03E8-48CF-9570-0278707CF035");
        public static System.Guid AddCustomModes          = new Guid("20F24146-2C80-4904-824D-05DFD5D85BF0");
        public static System.Guid CustomModeList          = new Guid("DF95D261-87D0-425E-B7EC-D68F0D4759A5");
        public static System.Guid CustomModeTiming        = new Guid("6353717F-683D-4D35-A6FF-B576E63ECEDC");
        public static System.Guid S3DGetCaps              = new Guid("197A492C-C25D-4BB7-B96C-1DB9FC6EC078");
        public static System.Guid RotationEnabled         = new Guid("FB9F312C-D7BF-40EA-80F9-F483A1C9DA22");
        public static System.Guid Orientation             = new Guid("3F0D2E85-FBD5-11D2-9C98-0090275C8A13");
        public static System.Guid DDCIndependentRotation  = new Guid("D498861B-BE6C-444F-95C7-2D8469CA55DF");

        // Data ID
        // Additional Structures
        internal static System.Guid GraphicsFamilyName    = new Guid("28A83F3E-4046-480a-9CCF-4B1F20440091");// CUI_GRAPHICS_FAMILY_NAME
        /// <summary>
        /// The trailing comment on each data ID names the struct type to pair with it, as
        /// DeviceDataFamilyName does with GraphicsFamilyName and CUI_GRAPHICS_FAMILY_NAME.
        /// </summary>
        internal static System.Guid VBiosVersion          = new Guid("3cd22fb0-e38c-11d2-9588-00a0c956b208");// CUIVBIOS
        internal static System.Guid MemoryInfo            = new Guid("4124CBBE-6437-44f0-9F14-FF375AAFF166");// CUIMEMINFO
        internal static System.Guid DisplayParameters     = new Guid("E148F169-BE11-4c64-988C-E837E8920631");// CUI_DEVICE_PARAMETERS
        internal static System.Guid SDVOEncoder           = new Guid("E67B70FC-504E-406b-9073-7617EF0D4D36");// CUI_SDVO_ENCODER_DATA
        internal static System.Guid FeatureSupport        = new Guid("FE11FB99-C6B5-45bd-A625-ACE4A3BD808B");// CUI_FEATURE_SUPPORT_ARGS
        internal static System.Guid DriverVersionInfo     = new Guid("455EC29B-0A17-41e0-9DEE-31C3D9643D73");// DRIVER_VERSIONINFO_DATA
        internal static System.Guid DriverRegDWORD        = new Guid("D9D3D3D8-1F85-43f2-B961-2DFAB0C03226");// CUI_DRIVER_REG_DWORD
        internal static System.Guid StaticDetection       = new Guid("D5F9CBB2-EB88-444a-96D5-8013DB8918A2");// CUI_STATIC_INFO 
        internal static System.Guid COLORIMETRY_INFO_GUI  = new Guid("90F1F6FB-016F-4b13-B315-338B67D16615");// CUI_COLORIMETRY_INFO
        internal static System.Guid MBMInfo               = new Guid("D84F79B6-433D-4813-A837-E73AF2AB6D49");// CUI_MBM_INFO
        internal static System.Guid CPUNameInfo           = new Guid("3DD087CC-6AD6-475d-9989-70126FCD85A8");// CPU_INFO
        internal static System.Guid MediaInfo             = new Guid("84FA8F92-FB77-4d1f-B35C-238906F28095");// CUI_MEDIA_SOURCE_HDMI_GBD
        
        public static System.Guid gEDID                   = new Guid("3CD22FBB-E38C-11D2-9588-00A0C956B208");
        /// <summary>
        /// gEDID and gEDIDmodes are public, unlike the internal data IDs around them, so code
        /// outside this assembly can request EDID data with them.
        /// </summary>
        public static System.Guid gEDIDmodes              = new Guid("CB834CCE-16E7-4DDE-AB27-C6FD36554622");  

        internal static System.Guid PowerConservation     = new Guid("b6523540-4d2b-404e-94a9-4095ab24a3b0");
        internal static System.Guid PowerInfoCabc         = new Guid("68A854A3-BE86-4BE4-B4FC-42ADB483D4AB");
        internal static System.Guid ColorValues           = new Guid("9e47675f-7493-4636-9308-22b02738da0b");// CUI_COLOR_VALUES
        internal static System.Guid GammaSupport          = new Guid("AD0C9261-651D-42fd-80E3-24A658427B7D");// CUIBOOLEAN
        internal static System.Guid Gamma                 = new Guid("3CD22FB2-E38C-11d2-9588-00A0C956B208");// CUI_GAMMA_BUFFER
        internal static System.Guid HLSArgs               = new Guid("CDB22E00-DA2D-4b13-BDF6-58AE2405B9C3");// CUI_HLS_ARGS
        internal static System.Guid DefaultColorValues    = new Guid("77F33EA5-84BD-47d9-AF47-7BE4A560D513");// CUI_COLOR_DEFAULT
        internal static System.Guid WideGamutGUID         = new Guid("6AC71A07-8E61-49b6-9798-CD6625B54828");// CUI_WIDE_GAMUT
		internal static System.Guid D3DInfo				  = new Guid("D587D7CD-27C7-44e3-B3E3-CE6EE0323AEA");// CUI_D3D_INFO 
		
		internal static System.Guid StdTVControl          = new Guid("2C26F588-B60F-4265-9EAA-13DB8CCE0222");
		internal static System.Guid ExtTVControl          = new Guid("8ACC53AC-92CB-4315-BAE0-ED0F12AE8AF5");
		internal static System.Guid VideoParameter        = new Guid("A2781BE5-9231-4461-BBEC-097CA0C9E19C");
        internal static System.Guid AtomicI2C             = new Guid("1B9FD916-DA16-4a51-AFBE-8FA712FBB5CE");
        public  static System.Guid AVIFrameInfo           = new Guid("E8AE067B-A00F-4E34-BC18-15836474722D");

        //
        //Profiles
        //
        internal static System.Guid ProfileManager        = new Guid("{1DE9A2F1-368E-4247-AFBC-8193540C12B3}");// CUI_PROFILE_DATA
        /// <summary>
        /// The Guid constructor accepts the braced form, so these two parse exactly like the
        /// unbraced strings above.
        /// </summary>
        internal static System.Guid ProfileList              = new Guid("{20566CFA-F710-4143-836D-ADEA96819463}");// Profiles List

        //
        //Connector Types
        //
        public static uint CUI_CONNECTOR_TYPE_UNKNOWN                = 0xFFFFFFFF; //(-1)
        /// <summary>
        /// The connector types take one bit each, from VGA 0x001 to MIPI 0x400, with NONE as 0.
        /// UNKNOWN sets all 32 bits, so an &amp; test against it matches any connector, and it has
        /// to be compared with ==. These are static fields rather than const, so they cannot appear
        /// as case labels in a switch.
        /// </summary>
        public static uint CUI_CONNECTOR_TYPE_NONE                   = 0x00000000;
        public static uint CUI_CONNECTOR_TYPE_VGA                    = 0x00000001;
        public static uint CUI_CONNECTOR_TYPE_LVDS                   = 0x00000002;
        public static uint CUI_CONNECTOR_TYPE_DVI                    = 0x00000004;
        public static uint CUI_CONNECTOR_TYPE_HDMI                   = 0x00000008;
        public static uint CUI_CONNECTOR_TYPE_SVIDEO                 = 0x00000010;
        public static uint CUI_CONNECTOR_TYPE_COMPOSITE_VIDEO        = 0x00000020;
        public static uint CUI_CONNECTOR_TYPE_COMPONENT_VIDEO        = 0x00000040;
        public static uint CUI_CONNECTOR_TYPE_SECAM_VIDEO            = 0x00000080;
        public static uint CUI_CONNECTOR_TYPE_DISPLAY_PORT           = 0x00000100;
        public static uint CUI_CONNECTOR_TYPE_EMBEDDED_DISPLAY_PORT  = 0x00000200;
        public static uint CUI_CONNECTOR_TYPE_MIPI                   = 0x00000400;
        /// <summary>
        /// CUSTOMMODE_ALL_DEV is 0xFF0F: the CRT group 0x000F | DFP 0x0F00 | LFP 0xF000, leaving
        /// the TV group 0x00F0 out.
        /// </summary>
        public static uint CUSTOMMODE_ALL_DEV = 0x0000FF0F; // Includes Quad View

        //CUI_DetectDevice
        public static uint CUI_FLAG_GET_DEVICES     = 0x00000008;
        /// <summary>
        /// GET_DEVICES (0x08) and GET_TIMING (0x10) are separate bits and can be OR-ed into one
        /// request.
        /// </summary>
        public static uint CUI_FLAG_GET_TIMING      = 0x00000010;
        
        // Static variables
        private static uint _ALL_DEV_IDs = 0;
        /// <summary>
        /// _HDMIIDs starts as DFP1 while the USB and DFP masks start empty. Until the setters run,
        /// the HDMI test in GetDeviceDisplayStrings matches only DFP1, and the USB and DFP tests
        /// match nothing.
        /// </summary>
        private static uint _HDMIIDs     = CUIDEVICE_DFP1;
        private static uint _USBIDs      = 0;
        private static uint _DFPIDs      = 0;
        /// <summary>
        /// Serial labels keyed by device ID for GetDeviceDisplayStrings. Entries are matched by
        /// exact u32Value equality and the first match wins. The list is static, so all callers
        /// share and modify the same list.
        /// </summary>
        public static List<CIntStringPair> DevSerialList = new List<CIntStringPair>();

        /// <summary>
        /// Returns true only when the running OS reports a major version of exactly 6
        /// (OS_LH_MAJOR_VERSION). A major version of 5, 10 or any other number gives false.
        /// </summary>
        public static bool IsRunningOnVista()
        {
            bool bVista = false;
            if (OS_LH_MAJOR_VERSION == System.Environment.OSVersion.Version.Major)
            {
                bVista = true;
            }
            return bVista;
        }

        /// <summary>
        /// Packs two bytes into a 16-bit word with MSByte in the high half: MakeWord(0x34, 0x12) =
        /// 0x1200 | 0x34 = 0x1234. The shift happens in int, and the cast back to ushort loses
        /// nothing, because a byte shifted left by 8 stays below 0x10000.
        /// </summary>
        public static ushort MakeWord(byte LSByte, byte MSByte)
        {
            ushort highPart = (ushort)(MSByte << 8);
            return (ushort)(highPart | LSByte);
        }

        /// <summary>
        /// Same as MakeWord, one size up: MakeLong(0x5678, 0x1234) shifts 0x1234 to 0x12340000 and
        /// ORs in 0x5678, giving 0x12345678. MSWord is cast to uint before the shift, so the shift
        /// and the OR happen in unsigned arithmetic.
        /// </summary>
        public static uint MakeLong(ushort LSWord, ushort MSWord)
        {
            uint highPart = (uint)MSWord << 16;
            return highPart | LSWord;
        }

        /// <summary>
        /// Extracts n bits whose highest bit is bit p and returns them right-aligned. For x = 0xB4
        /// (1011 0100), p = 5 and n = 3: x &gt;&gt; 3 = 0x16, the mask ~(0xFFFFFFFF &lt;&lt; 3) =
        /// 7, and the result 0x16 &amp; 7 = 6 is bits 5 to 3, binary 110. n must not exceed p + 1.
        /// C# takes a uint shift count modulo 32, so n = 32 makes the mask 0 and the result 0;
        /// useful widths are 1 to 31.
        /// </summary>
        public static uint GetBits(uint x, byte p, byte n)
        {
            return (x >> (p + 1 - n)) & ~(uint.MaxValue << n);
        }

        /// <summary>
        /// Serializes a struct into its unmanaged byte image. The size comes from Marshal.SizeOf,
        /// the struct is marshalled into a temporary HGlobal block, and the block is copied into a
        /// new array. Layout follows the MarshalAs attributes, so ByValArray fields appear inline
        /// at their declared lengths; call the struct's Init first so those arrays exist at those
        /// lengths. ByteArrayToStruct performs the reverse.
        /// </summary>
        public static byte[] StructToByteArray(object structObj)
        {
            int size = getSizeOf(structObj);
            byte[] byteArray = new byte[size];
            // Starts at IntPtr.Zero so the finally block has a defined value to pass to
            // FreeHGlobal even if AllocHGlobal throws before assigning it.
            IntPtr buffer = IntPtr.Zero;
            try
            {
                try
                {
                    buffer = Marshal.AllocHGlobal(size);
                    try
                    {
                        // fDeleteOld is false because the block was just allocated and holds no
                        // earlier marshalled data whose references would need releasing.
                        Marshal.StructureToPtr(structObj, buffer, false);
                    }
                    catch (AccessViolationException ex)
                    {
                        // Both handlers write a note to the console and then rethrow with a bare
                        // throw, which keeps the original stack trace. The caller still receives
                        // the exception.
                        Console.Write(" Error message is " + ex.Message, "EXCEPTION");
                        throw;
                    }
                    Marshal.Copy(buffer, byteArray, 0, size);
                }
                catch (OutOfMemoryException)
                {
                    Console.Write("No space left :(");
                    throw;
                }
            }
            finally
            {
                // Runs on success and on every exception path, so the HGlobal block is released
                // exactly once per call.
                Marshal.FreeHGlobal(buffer);
            }
            return byteArray;
        }

        /// <summary>
        /// Rebuilds a struct from bytes. structObj must be a boxed instance of the target type,
        /// typically from object o = new T(); it supplies both the byte count, through
        /// Marshal.SizeOf, and the type. Exactly that many bytes are read from the start of bArr,
        /// so bArr must be at least that long or Marshal.Copy throws. Afterwards, unbox with
        /// (T)structObj.
        /// </summary>
        public static void ByteArrayToStruct(byte[] bArr, ref object structObj)
        {
            int size = getSizeOf(structObj);
            IntPtr buffer = Marshal.AllocHGlobal(size);
            try
            {
                Marshal.Copy(bArr, 0, buffer, size);
                // PtrToStructure creates a new object from the unmanaged block. That is why
                // structObj is passed by ref: the caller's variable is replaced with the new
                // object, not filled in.
                structObj = Marshal.PtrToStructure(buffer, structObj.GetType());
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        /// <summary>
        /// Like ByteArrayToStruct, but reading starts at u16Offset. The number of bytes read is the
        /// struct's marshalled size, and bytes u16Offset through u16Offset + size - 1 must lie
        /// inside bArr. For example, an 18-byte struct at offset 54 reads bytes 54 to 71.
        /// </summary>
        public static void OffsetByteArrayToStruct(byte[] bArr, ushort u16Offset, ushort u16Size, ref object structObj)
        {
            int size = getSizeOf(structObj);
            IntPtr buffer = Marshal.AllocHGlobal(size);
            Marshal.Copy(bArr, u16Offset, buffer, size);
            structObj = Marshal.PtrToStructure(buffer, structObj.GetType());
            Marshal.FreeHGlobal(buffer);
        }

        /// <summary>
        /// Returns the unmanaged size of the boxed struct. That size counts each ByValArray at its
        /// SizeConst length and can differ from the managed size. A null argument makes
        /// Marshal.SizeOf throw.
        /// </summary>
        public static int getSizeOf(object structObj)
        {
            return Marshal.SizeOf(structObj);
        }

        /// <summary>
        /// Looks up localized text through the ResourceManagerClass singleton, creating it on first
        /// use. The result follows ResourceManagerClass.GetString: a registry string for the key
        /// wins, then the resource file. Failing both, the result is strNoResourceFound or "Not
        /// Available". It can also be null when the registry key exists without that value and no
        /// resource manager was made.
        /// </summary>
        public static string LoadResource(string strKey)
        {
            string strValue = string.Empty;
            ResourceManagerClass resourceManager = ResourceManagerClass.GetResourceManagerInstance;
            if (resourceManager != null)
            {
                strValue = resourceManager.GetString(strKey);
            }
            return strValue;
        }

        /// <summary>
        /// True only when the language registry key opened by the resource manager holds a string
        /// value named strKey equal to exactly "Enable". A missing key, a missing value, other text
        /// such as "enable" or "Disable", or a non-string value all give false.
        /// </summary>
        public static bool IsFeatureCustomized(string strKey)
        {
            bool bCustomized = false;
            ResourceManagerClass resourceManager = ResourceManagerClass.GetResourceManagerInstance;
            if (resourceManager != null)
            {
                bCustomized = resourceManager.GetCustomizationStatus(strKey);
            }
            return bCustomized;
        }

        /// <summary>
        /// Reads the file version of a driver file under the Windows directory's system32\drivers
        /// folder. Returns the version text, or an empty string when the file reports none. When
        /// the file is missing it returns the exception's message, so the result is either a
        /// version or an error text. Exceptions other than FileNotFoundException propagate to the
        /// caller.
        /// </summary>
        public static string GetFileVersion()
        {
            string strVersion = string.Empty;
            System.Diagnostics.FileVersionInfo versionInfo = null;
            try
            {
                StringBuilder windowsDir = new StringBuilder(255);
                // Fills a 255-character buffer with the Windows directory. The next line appends
                // the fixed driver path and passes the result to FileVersionInfo.GetVersionInfo,
                // which throws FileNotFoundException when the file is absent.
                ServiceLibrary.HelperClasses.Win32API.GetWindowsDirectory(windowsDir, 255u);
                versionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(windowsDir.ToString() + "\\system32\\drivers\\igddim32.sys");
                if (!string.IsNullOrEmpty(versionInfo.FileVersion))
                {
                    strVersion = versionInfo.FileVersion;
                }
            }
            catch (System.IO.FileNotFoundException ex)
            {
                strVersion = ex.Message;
            }
            return strVersion;
        }

        /// <summary>
        /// Converts bytes to whole mebibytes by integer division by 1,048,576, dropping any
        /// fraction: 268,435,456 bytes gives "256 MB", 1,572,864 gives "1 MB", and anything below
        /// 1,048,576 gives "0 MB". The largest uint gives 4095, which fits the int cast. The
        /// invariant culture keeps the digits free of locale grouping.
        /// </summary>
        public static void FormatBytesAsMB(uint ui32Bytes, ref string FormatedString)
        {
            int megaBytes = (int)(ui32Bytes / (1024u * 1024u));
            FormatedString = megaBytes.ToString(System.Globalization.CultureInfo.InvariantCulture) + " MB";
        }

        /// <summary>
        /// Reads the OEMDriverVersion value from the GfxUI key under HKEY_LOCAL_MACHINE. Returns
        /// true and sets strOEMDriverVersion only when both the key and the value exist; otherwise
        /// the caller's string is left unchanged. The value has to be a registry string because it
        /// is cast directly to string.
        /// </summary>
        public static bool GetOEMDriverVersion(ref string strOEMDriverVersion)
        {
            bool bFound = false;
            Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine;
            // OpenSubKey opens the key read-only and returns null when the key is absent, which
            // the null check below handles.
            rKey = rKey.OpenSubKey(szOEMDriverVersionPath);
            if (rKey != null)
            {
                Object oValue = rKey.GetValue(szOEMDriverVersionVal);
                if (oValue != null)
                {
                    strOEMDriverVersion = (string)oValue;
                    bFound = true;
                }
                rKey.Close();
            }
            return bFound;
        }

        /// <summary>
        /// Reads the Identifier string of the first processor (CentralProcessor\0) from the
        /// hardware description under HKEY_LOCAL_MACHINE. It has the same contract as
        /// GetOEMDriverVersion: true, with the string set, only when the value exists.
        /// </summary>
        public static bool GetProcessorInfo(ref string ProcessorInfo)
        {
            bool bFound = false;
            Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine;
            rKey = rKey.OpenSubKey("HARDWARE\\DESCRIPTION\\System\\CentralProcessor\\0");
            if (rKey != null)
            {
                Object oValue = rKey.GetValue("Identifier");
                if (oValue != null)
                {
                    ProcessorInfo = (string)oValue;
                    bFound = true;
                }
                rKey.Close();
            }
            return bFound;
        }

        /// <summary>
        /// Reads the ~MHz value of the first processor. The value is a DWORD, which the registry
        /// API returns boxed as int, hence the int cast. It is formatted with the invariant
        /// culture, so 2400 becomes "2400 MHz". Returns false and leaves ProcessorSpeed unchanged
        /// when the key or value is missing.
        /// </summary>
        public static bool GetProcessorSpeed(ref string ProcessorSpeed)
        {
            bool bFound = false;
            Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine;
            rKey = rKey.OpenSubKey("HARDWARE\\DESCRIPTION\\System\\CentralProcessor\\0");
            if (rKey != null)
            {
                Object oValue = rKey.GetValue("~MHz");
                if (oValue != null)
                {
                    int speed = (int)oValue;
                    ProcessorSpeed = speed.ToString(System.Globalization.CultureInfo.InvariantCulture) + " MHz";
                    bFound = true;
                }
                rKey.Close();
            }
            return bFound;
        }

        /// <summary>
        /// Asks the device object for the graphics family data block (GraphicsFamilyName with a
        /// boxed CUI_GRAPHICS_FAMILY_NAME) and returns only whether the query succeeded. A null
        /// device instance gives false, and any exception from the query is swallowed and also
        /// reported as false.
        /// </summary>
        public static bool DeviceDataFamilyName()
        {
            bool bResult = false;
            IgfxDev igfxDev = IgfxDev.GetDevInstance();
            if (igfxDev != null)
            {
                try
                {
                    // Declared as object because GetDeviceData takes the buffer as ref object, and
                    // a ref argument must match the parameter type exactly. This is the same
                    // boxing pattern ByteArrayToStruct uses.
                    object familyName = new CUI_GRAPHICS_FAMILY_NAME();
                    bResult = igfxDev.GetDeviceData(GraphicsFamilyName, ref familyName);
                }
                catch (Exception)
                {
                }
            }
            return bResult;
        }

        /// <summary>
        /// Linear search that returns the index of the first pair whose u32Value equals
        /// u32Searchvalue, or -1 when none does. An empty array gives -1, and a null array throws.
        /// </summary>
        public static int GetIndexOf(CIntStringPair[] IntStringPairArray, uint u32Searchvalue)
        {
            int nIndex = -1;
            for (int i = 0; i < IntStringPairArray.Length; i++)
            {
                if (u32Searchvalue == IntStringPairArray[i].u32Value)
                {
                    nIndex = i;
                    break;
                }
            }
            return nIndex;
        }

        /// <summary>
        /// Returns the zero-based index of the single bit u32Searchvalue among the set bits of
        /// u32Mask, or -1 when the two share no bit. The loop counts mask bits from bit 0 up to and
        /// including the searched bit. For mask 0x0F00 and DFP3 = 0x0400, bits 8, 9 and 10 are
        /// counted, taking nIndex from -1 to 2. u32Searchvalue is expected to be a single bit; with
        /// several bits, the break never fires and the result is the mask's bit count minus one.
        /// </summary>
        public static int GetBitIndexIn(uint u32Mask, uint u32Searchvalue)
        {
            int nIndex = -1;
            if ((u32Searchvalue & u32Mask) != 0)
            {
                for (int bit = 0; bit < 32; bit++)
                {
                    if ((u32Mask & (1u << bit)) != 0)
                    {
                        nIndex++;
                    }
                    if (u32Searchvalue == (1u << bit))
                    {
                        break;
                    }
                }
            }
            return nIndex;
        }

        /// <summary>
        /// Isolates the lowest set bit and returns it as a value, not as a bit number. x &amp; (x -
        /// 1) clears that bit, and XOR with x leaves only it: for 0x0C, 0x0C &amp; 0x0B = 0x08 and
        /// 0x0C ^ 0x08 = 0x04. For 0, x - 1 wraps to 0xFFFFFFFF in the default unchecked context,
        /// the AND gives 0, and the result is 0.
        /// </summary>
        public static uint GetLSBitNumber(uint BitField)
        {
            uint lowestBit = BitField ^ (BitField & (BitField - 1u));
            return lowestBit;
        }

        /// <summary>
        /// Maps operating-mode numbers 1 to 4 to localized names through LoadResource. These are
        /// the same numbers as the SINGLE_DISPLAY to EXTENDED_DESKTOP members of eViewTypeUI. Any
        /// other number, including 0, gets the fixed English text below instead of a resource
        /// lookup.
        /// </summary>
        public static string GetOpModeDisplayString(uint OpMode)
        {
            string strOpMode = "";
            switch (OpMode)
            {
                case 1:
                    strOpMode = LoadResource("DeviceNameSingleDisplay");
                    break;
                case 2:
                    strOpMode = LoadResource("DeviceNameTwin");
                    break;
                case 3:
                    strOpMode = LoadResource("DeviceNameDDC");
                    break;
                case 4:
                    strOpMode = LoadResource("DeviceNameED");
                    break;
                default:
                    strOpMode = "Un Known OpMode";
                    break;
            }
            return strOpMode;
        }

        public static void SetALL_DEV_IDs(uint ALL_DEV_IDs)
        {
            _ALL_DEV_IDs = ALL_DEV_IDs;
        }

        /// <summary>
        /// SetHDMIIDs, SetUSBIDs and SetDFPIDs overwrite the process-wide masks that both
        /// GetDeviceDisplayStrings overloads read. They should run before names are built, because
        /// a name built earlier keeps the classification that applied at that time.
        /// </summary>
        public static void SetHDMIIDs(uint HDMIIDs)
        {
            _HDMIIDs = HDMIIDs;
        }

        public static void SetUSBIDs(uint USBIDs)
        {
            _USBIDs = USBIDs;
        }

        public static void SetDFPIDs(uint DFPIDs)
        {
            _DFPIDs = DFPIDs;
        }

        /// <summary>
        /// Builds a user-facing name for one device bit. It joins a localized type name, the
        /// device's position within that type when above 1, and, unless the device is an LFP
        /// without the LFPPNPName customization, its serial label from DevSerialList. For example,
        /// CRT3 (0x4) gives the DeviceNameMonitor text plus " 3", while CRT1 gives the text alone.
        /// The type tests come from CDevice.
        /// </summary>
        public static string GetDeviceDisplayStrings(uint DeviceID)
        {
            bool bShowSerial = false;
            string strDeviceName = "";
            int nPosition = 0;
            CDevice device = new CDevice(DeviceID);

            // The type tests are separate ifs, not else-ifs, so if more than one matches, the last
            // matching test's name and position win.
            if (device.IsCRT())
            {
                strDeviceName = LoadResource("DeviceNameMonitor");
                nPosition = GetBitPosition(DeviceID);
            }
            if (device.IsTV())
            {
                strDeviceName = LoadResource("DeviceNameTV");
                nPosition = GetBitPosition(DeviceID);
            }
            if (device.IsDFP())
            {
                // For DFPs, the name comes from the masks set by SetHDMIIDs, SetUSBIDs and
                // SetDFPIDs, tested in that order with the last match winning. The position is
                // counted within the matching mask: with HDMI mask 0x0500, DFP3 is the second HDMI
                // device and gets 2.
                if ((_HDMIIDs & DeviceID) != 0)
                {
                    strDeviceName = LoadResource("DeviceNameDigitalTV");
                    nPosition = GetBitPosition(DeviceID, _HDMIIDs);
                }
                if ((_USBIDs & DeviceID) != 0)
                {
                    strDeviceName = LoadResource("DeviceNameUSBDisplay");
                    nPosition = GetBitPosition(DeviceID, _USBIDs);
                }
                if ((_DFPIDs & DeviceID) != 0)
                {
                    strDeviceName = LoadResource("DeviceNameDigitalDisplay");
                    nPosition = GetBitPosition(DeviceID, _DFPIDs);
                }
            }
            if (device.IsLFP())
            {
                strDeviceName = LoadResource("DeviceNameNotebook");
                nPosition = GetBitPosition(DeviceID);
            }

            // Position 1 is left off, so a first or only device shows just its type name; -1 (no
            // group bit found) is left off too. TV2 (0x20), for example, yields position 2 and the
            // suffix " 2".
            if (-1 != nPosition && 1 != nPosition)
            {
                strDeviceName = strDeviceName + " " + nPosition.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            // Every device gets a serial label except an LFP, which shows one only when
            // IsFeatureCustomized reports LFPPNPName as "Enable".
            if (device.IsLFP() && !IsFeatureCustomized("LFPPNPName"))
            {
                bShowSerial = false;
            }
            else
            {
                bShowSerial = true;
            }

            if (bShowSerial)
            {
                // FindIndex returns the first entry with an equal u32Value, or -1 when none
                // matches, in which case the name is returned without a serial.
                int nSerialIndex = DevSerialList.FindIndex(SerialData => SerialData.u32Value == DeviceID);
                if (nSerialIndex >= 0 && nSerialIndex < DevSerialList.Count)
                {
                    strDeviceName = strDeviceName + " " + DevSerialList[nSerialIndex].ToString();
                }
            }
            return strDeviceName;
        }

        /// <summary>
        /// True when Mask has two or more set bits: Mask &amp; (Mask - 1) clears the lowest bit,
        /// and anything left means another bit exists. 0x30 &amp; 0x2F = 0x20 gives true; 0x20
        /// &amp; 0x1F = 0 gives false; for 0, the wrap gives 0 &amp; 0xFFFFFFFF = 0, so false.
        /// </summary>
        public static bool IsMultiBitSet(uint Mask)
        {
            bool bMultiBit = false;
            if ((Mask & (Mask - 1u)) != 0)
            {
                bMultiBit = true;
            }
            return bMultiBit;
        }

        /// <summary>
        /// Returns a device's 1-based number within its group, whatever the group. The mask 0x1111
        /// holds the first device of all four groups, and each shift moves to the next number
        /// (0x2222, 0x4444, 0x8888). CRT3 = 0x4 misses 0x1111 and 0x2222 and hits 0x4444, giving 3;
        /// LFP1 = 0x1000 hits at once, giving 1. A value with no bit in 0xFFFF, such as
        /// CUIDEVICE_NULL, returns -1. With several bits set, the lowest device number wins.
        /// </summary>
        public static int GetBitPosition(uint dwDevice)
        {
            // One bit per device group: CRT, TV, DFP and LFP
            uint groupMask = 0x1111;
            for (int i = 0; i < 4; i++)
            {
                if ((dwDevice & groupMask) != 0)
                {
                    return i + 1;
                }
                groupMask <<= 1;
            }
            return -1;
        }

        /// <summary>
        /// Returns the 1-based rank of dwDevice among the set bits of dwDeviceList, counting from
        /// the lowest bit. Each pass clears the list's lowest set bit and stops as soon as dwDevice
        /// no longer overlaps what remains. For list 0x0700 and DFP2 = 0x0200, pass 1 leaves
        /// 0x0600, which still overlaps; pass 2 leaves 0x0400, which does not, so the result is 2.
        /// Only ranks up to 4 are reported; an empty list, or a device ranked fifth or later, gives
        /// -1.
        /// </summary>
        public static int GetBitPosition(uint dwDevice, uint dwDeviceList)
        {
            for (int i = 0; i < 4 && dwDeviceList != 0; i++)
            {
                dwDeviceList &= dwDeviceList - 1u;
                if ((dwDevice & dwDeviceList) == 0)
                {
                    return i + 1;
                }
            }
            return -1;
        }

        /// <summary>
        /// Builds a key from the decimal device ID followed by one suffix digit. The suffix is 2 if
        /// the device is in the HDMI mask; otherwise 1 if it is in the USB mask, is a DFP while the
        /// DFP mask is non-empty, or is CRT1; otherwise 0. The first matching test decides, so DFP1
        /// = 256 in the HDMI mask gives "2562" even if it is also in the USB mask, and CRT1 gives
        /// "11".
        /// </summary>
        public static string GetDeviceDisplayStrings(uint DeviceID, bool bIsEDID)
        {
            CDevice device = new CDevice(DeviceID);
            uint u32Suffix = 0;
            if ((_HDMIIDs & DeviceID) != 0)
            {
                u32Suffix = 2;
            }
            else if ((_USBIDs & DeviceID) != 0)
            {
                u32Suffix = 1;
            }
            else if (device.IsDFP() && _DFPIDs != 0)
            {
                u32Suffix = 1;
            }
            else if (DeviceID == CUIDEVICE_CRT1)
            {
                u32Suffix = 1;
            }
            return DeviceID.ToString(System.Globalization.CultureInfo.InvariantCulture) + u32Suffix.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Probes for DirectX by loading system DLLs, newest first. d3d9.dll means 9.0, otherwise
        /// dpnhpast.dll means 8.1, otherwise D3D8.DLL means 8.0, and the displayed text comes from
        /// resources. Each handle is freed right after a successful load, so no library stays
        /// loaded. Returns an empty string when none loads.
        /// </summary>
        public static string GetDirectXVersion()
        {
            string strVersion = string.Empty;
            IntPtr hModule = ServiceLibrary.HelperClasses.Win32API.LoadLibrary("d3d9.dll");
            if (hModule != IntPtr.Zero)
            {
                ServiceLibrary.HelperClasses.Win32API.FreeLibrary(hModule);
                return LoadResource("DirectXVersion9_0");
            }
            hModule = ServiceLibrary.HelperClasses.Win32API.LoadLibrary("dpnhpast.dll");
            if (hModule != IntPtr.Zero)
            {
                ServiceLibrary.HelperClasses.Win32API.FreeLibrary(hModule);
                return LoadResource("DirectXVersion8_1");
            }
            hModule = ServiceLibrary.HelperClasses.Win32API.LoadLibrary("D3D8.DLL");
            if (hModule != IntPtr.Zero)
            {
                ServiceLibrary.HelperClasses.Win32API.FreeLibrary(hModule);
                return LoadResource("DirectXVersion8_0");
            }
            return strVersion;
        }

        /// <summary>
        /// Buffer for the list of test configurations. Each of the 1056 ConfigList slots pairs an
        /// operating mode with up to four device IDs. It is a struct, so Init must run on the
        /// variable that gets marshalled (a local, field or array element), not on a copy.
        /// </summary>
        public struct CUI_TEST_CONFIG
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint u32Flags;           // Actually of type CUIFLAGS but because of the marshalling happening with the arrays
                                            // we cannot use it since the arrays use C# uints
            public uint u32AvailDev;        // "Global" u32AvailDev of all the display devices.

            // Total number of operating modes present in the return buffer.
            public uint u32Total;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)MAX_TEST_CONFIGURATION)]
            public DEVICE_CONFIG_DATA[] ConfigList;

            /// <summary>
            /// Allocates all 1056 entries and, inside each one, a four-element u32DispDev. Each
            /// DEVICE_CONFIG_DATA is 4 + 4 x 4 = 20 bytes, so the list alone marshals to 21,120
            /// bytes.
            /// </summary>
            public void Init()
            {
                uint Loop = 0;
                u32AvailDev = 0;
                u32Total = 0;
                ConfigList = new DEVICE_CONFIG_DATA[MAX_TEST_CONFIGURATION];
                for (Loop = 0; Loop < MAX_TEST_CONFIGURATION; Loop++)
                {
                    ConfigList[Loop].u32DispDev = new uint[MAX_ACTIVE_DEVICES];
                }
            }
        }

        /// <summary>
        /// vmlNumModes counts how many leading entries of the fixed 1000-slot vmlModes array are in
        /// use.
        /// </summary>
        public struct CUIVIDEO_MODE_LIST
        {
            public ushort vmlNumModes;      // Indicate the number of modes returned in "vmlModes[]".
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)MAX_CUI_VIDEO_MODES)]
            public CUIVIDEO_MODE[] vmlModes;

            /// <summary>
            /// Sizes vmlModes to exactly MAX_CUI_VIDEO_MODES to match SizeConst. A CUIVIDEO_MODE is
            /// 20 bytes (four ushorts, two uints and one ushort, padded to a 4-byte boundary), so
            /// the array marshals to 20,000 bytes.
            /// </summary>
            public void Init()
            {
                vmlNumModes = 0;
                vmlModes = new CUIVIDEO_MODE[MAX_CUI_VIDEO_MODES];
            }
        }
        
        public struct CUI_VALIDATE_SYSTEM_CONFIG
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint dwOpMode;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)MAX_ACTIVE_DEVICES)]
            public CUI_DISPLAY_CONFIG[] DispCfg;
            /// <summary>
            /// A C# bool or Boolean field in these structs marshals by default as a 4-byte Win32
            /// BOOL, not a single byte. That matters when counting offsets.
            /// </summary>
            public bool bStatus;

            public void Init()
            {
                bStatus = false;
                dwOpMode = 0;
                DispCfg = new CUI_DISPLAY_CONFIG[MAX_ACTIVE_DEVICES];
            }
        }
        /// <summary>
        /// Init prepares both embedded configurations and calls Init on each, so their per-device
        /// arrays exist before marshalling.
        /// </summary>
        public struct CUI_VALIDATE_ADVISE_CFG_MODE
        {
            public CUIDriver_ERROR ErrorInfo;
            public bool bIsCfgOnly;
            public uint dwFlags;
            public CUI_SYSTEM_CONFIG in_stSystemCfg;
            public CUI_SYSTEM_CONFIG  out_stSystemCfg;
            public void Init()
            {
                bIsCfgOnly = false;
                dwFlags = 0;
                in_stSystemCfg = new CUI_SYSTEM_CONFIG();
                in_stSystemCfg.Init();
                out_stSystemCfg = new CUI_SYSTEM_CONFIG();
                out_stSystemCfg.Init();
            }
        }
        /// <summary>
        /// Five per-device arrays of MAX_ACTIVE_DEVICES entries each follow dwOpMode. Because only
        /// Init allocates them, a config made with new alone has null arrays.
        /// </summary>
        public struct CUI_SYSTEM_CONFIG
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint dwOpMode;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)MAX_ACTIVE_DEVICES)]
            public CUI_DISPLAY_CONFIG[] DispCfg;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)MAX_ACTIVE_DEVICES)]
            public uint[] dwDevRot;
            //Aspect option for the all the active display devices. ASPECT RATIO should always be interpreted with
            //Operating mode also. For eg: in TM other two display devices may have other different aspect options. 
		    //This needs to be stored per device.
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)MAX_ACTIVE_DEVICES)]
		    public uint[] dwDevAspectOption;
            /* Stores the Current Resoultion for the all the active display devices.For eg: in TM
            //other two display devices may have resolutions different from the default. So we need to store the
            //device wise current Resolution  
            */
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)MAX_ACTIVE_DEVICES)]
            public uint[] dwDevCurrentXX; 
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)MAX_ACTIVE_DEVICES)]
            public uint[] dwDevCurrentYY;
            public bool bIsInvOptimizationReqd;
            public uint dwSDCFlagsForWin7;
            public bool bOnlyDispSettingsChanged;
            
            /// <summary>
            /// Sets dwOpMode, the flags and the Booleans to zero or false and allocates all five
            /// four-slot arrays; ErrorInfo keeps its default. CUI_NEXTCONFIG_INFO and
            /// CUI_VALIDATE_ADVISE_CFG_MODE call this on their embedded configs.
            /// </summary>
            public void Init()
            {
                dwOpMode = 0;
                DispCfg = new CUI_DISPLAY_CONFIG[MAX_ACTIVE_DEVICES];
                dwDevRot = new uint[MAX_ACTIVE_DEVICES];
                dwDevAspectOption = new uint[MAX_ACTIVE_DEVICES];
                dwDevCurrentXX = new uint[MAX_ACTIVE_DEVICES];
                dwDevCurrentYY = new uint[MAX_ACTIVE_DEVICES];
                bIsInvOptimizationReqd = false;
                bOnlyDispSettingsChanged = false; // false means optimization is Required
                dwSDCFlagsForWin7 = 0;
                
            }
        }
        public struct CUI_NEXTCONFIG_INFO
        {
            public CUIDriver_ERROR ErrorInfo;
            public bool bIsConfigRequiredFromCUI;
            public CUI_SYSTEM_CONFIG SystemConfig;
            public uint dwPrimaryOrientation;
            public uint dwSecondaryOrientation;
            public uint dwFlags;
            
            public void Init()
            {
                bIsConfigRequiredFromCUI = false;
                dwPrimaryOrientation = 0;
                dwSecondaryOrientation = 0;
                dwFlags = 0;
                // SystemConfig.Init() runs on the field itself, so the nested arrays are allocated
                // inside this struct. The same call made through a property or a List element
                // would act on a copy and the change would be lost.
                SystemConfig.Init();
            }
        }
        /// <summary>
        /// Four device slots share one mode list. VidModeList.Init() in Init allocates its
        /// 1000-entry array, so this struct marshals to more than 20,000 bytes.
        /// </summary>
        public struct CUI_QUADVIEW_MODE_LIST
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint dwOpMode;
            public uint dwPrimaryDevice;
            public uint dwSecondaryDevice;
            public uint dwThirdDevice;
            public uint dwFourthDevice;
            public uint dwDeviceModeInfo;  // Common to all devices
            public CUIVIDEO_MODE_LIST VidModeList;

            public void Init()
            {
                dwOpMode = 0;
                dwPrimaryDevice = 0;
                dwSecondaryDevice = 0;
                dwThirdDevice = 0;
                dwFourthDevice = 0;
                dwDeviceModeInfo = 0;
                VidModeList.Init();
            }
        }
        public struct CUI_CUSTOM_MODE_LIST
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint dwDeviceID;
            public uint dwFlag;
            public uint dwTotalModes;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)MAX_CUI_VIDEO_MODES)]
            public CUI_BASIC_MODE[] Modelist;

            /// <summary>
            /// Init only allocates Modelist: 1000 CUI_BASIC_MODE entries of 28 bytes, 28,000 bytes
            /// in all. dwDeviceID, dwFlag and dwTotalModes keep whatever the struct already held.
            /// </summary>
            public void Init()
            {
                Modelist = new CUI_BASIC_MODE[MAX_CUI_VIDEO_MODES];
            }
        }
        /// <summary>
        /// Init allocates u16Entry at its declared 260 elements. An array of any other length would
        /// not match the SizeConst the marshaller uses.
        /// </summary>
        internal struct CUI_DRIVER_REG_DWORD
        {
            internal CUIDriver_ERROR ErrorInfo;
            internal int u32DisplayNumber;	//not exposed in GUI
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 260)]
            internal ushort[] u16Entry;
            internal uint u32Value;

            internal void Init()
            {
                u16Entry = new ushort[260];
                u32Value = 0;
            }
        }
        /// <summary>
        /// The ushort Version is followed by the uint Size, so the default layout inserts 2 padding
        /// bytes between them. The struct marshals to 2 + 2 + 4 + 28 = 36 bytes.
        /// </summary>
        internal struct CUI_MEDIA_SOURCE_HDMI_GBD
        {
            internal ushort Version;
            internal uint Size;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 28)]
            internal byte[] GBDPayLoad;

            internal void Init()
            {
                this.GBDPayLoad = new byte[28];
            }
        }
        /// <summary>
        /// Init allocates u16AdapterType at its 260 declared elements and clears ulCPUID; ErrorInfo
        /// keeps its default.
        /// </summary>
        internal struct CPU_INFO
        {
            internal CUIDriver_ERROR ErrorInfo;
            internal uint ulCPUID;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 260)]
            internal ushort[] u16AdapterType; //Rev.B001e
            internal void Init()
            {
                u16AdapterType = new ushort[260];
                ulCPUID = 0;
            }
        }
        /// <summary>
        /// The first 128 bytes follow the EDID 1.x base block: header 8, product 10, version 2,
        /// basic parameters 5, color 10, established timings 3, standard timings 16, four 18-byte
        /// detailed descriptors, extension flag and checksum. Unused adds 128 more bytes, for 256
        /// in total. The detailed descriptors therefore start at byte 54.
        /// </summary>
        public struct EDIDDATA_V1
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] ucEDID_Header;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            public byte[] ucEDID_ProductInfo;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] ucEDID_EDIDVersion;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public byte[] ucEDID_BasicParams;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            public byte[] ucEDID_ColorChars;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] ucEDID_EstablishedRates;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] ucEDID_StandardRates;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4*18)]
            public byte[] ucEDID_DetailedRates;
            public byte ucEDID_ExtensionFlag;
            public byte ucEDID_Checksum;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
            public byte[] Unused;

            /// <summary>
            /// Allocates each array at its SizeConst (8, 10, 2, 5, 10, 3, 16, 72 and 128). Together
            /// with the two single bytes, this makes the 256-byte image.
            /// </summary>
            public void Init()
            {
                ucEDID_Header = new byte[8];
                ucEDID_ProductInfo = new byte[10];
                ucEDID_EDIDVersion = new byte[2];
                ucEDID_BasicParams = new byte[5];
                ucEDID_ColorChars = new byte[10];
                ucEDID_EstablishedRates = new byte[3];
                ucEDID_StandardRates = new byte[16];
                ucEDID_DetailedRates = new byte[72];
                Unused = new byte[128];
            }
        }
        /// <summary>
        /// Init only prepares the nested EDIDDATA_V1 arrays; the device and block fields keep their
        /// default of 0.
        /// </summary>
        public struct CUI_EDID_V1
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint dwDevice;
            public uint dwEDIDBlock;	//Basic EDID has 2 containts. Defaults to 1.Must be set to 2 to retrieve Detailed Timing.
            public ushort EDIDVersion;	//returns 0x0100 for 1.0 and 0x0103 for 1.3.
            public EDIDDATA_V1 Edid;
            public void Init()
            {
                this.Edid.Init();
            }
        }
        /// <summary>
        /// One 18-byte detailed timing descriptor: a ushort pixel clock followed by 16 bytes,
        /// matching the byDTDData overlay in DTDMODE_Union. Sizes are split into low bytes plus
        /// 4-bit high parts packed into shared bytes. The Get methods below reassemble them.
        /// </summary>
        public struct DTDMODE
        {
            public ushort wPixelClock;  //in 10kHz units
            public byte ucHA_low;  //Active monitor pixels per scanline. Lo byte of total
            public byte ucHBL_low;  //Total Blanking(not active)time in pixels per scanline. Lo byte of total.
            public byte ucHAHBL_high; //Hi & lo bytes. UC_HA 4 most sig bits: H act pxls lo & blanking pix.
            public byte ucVA_low;  //Monitor rows of active pixels/frame. Lo Byte of total.
            public byte ucVBL_low;  //Active Blanking Time = Rows. Lo Byte.
            public byte ucVAVBL_high; //Hi and Lo. Upper 4 bits of both Vert bytes  
            public byte ucHSO_low;  //Horiz offset from blanking. (More on front porch)
            public byte ucHSPW_low;  //Sync pulse width is Back porch)
            public byte ucVSOVSPW_low; //Vert Sync Offset and Width.
            public byte ucHSVS_high;  //HSO, HSPW, VSO & VSPW hi bytes
            public byte ucHIS_low;  //Hoiz image size lo bits in MM
            public byte ucVIS_low;  //Verticle image size lo bits in MM
            public byte ucHISVIS_high; //Hi & Lo bytes for Horiz & Vert Image size
            public byte ucHBorder;  //Number of horiz borders. Per scan line DTDMODE timing
            public byte ucVBorder;  //Number of vert borders- overall.DTDMODE timing.
            public byte ucFlags;  // Flags - see section 3.10.2.6 for flag info	
            /// <summary>
            /// The upper nibble of ucHAHBL_high supplies bits 8 to 11. For ucHAHBL_high = 0x71 and
            /// ucHA_low = 0x80, the result is 7 x 256 + 128 = 1920. GetActiveHeight does the same
            /// with ucVAVBL_high and ucVA_low; for example 0x40 and 0x38 give 1080.
            /// </summary>
            public ushort GetActiveWidth()
            {
                return (ushort)(((ucHAHBL_high >> 4) * 256) + ucHA_low);
            }
            public ushort GetActiveHeight()
            {
                return (ushort)(((ucVAVBL_high >> 4) * 256) + ucVA_low);
            }
            /// <summary>
            /// Total = blanking + active, with the blanking's high bits in the lower nibble of the
            /// same byte. For 0x71 and ucHBL_low = 0x18, blanking is 1 x 256 + 24 = 280, so the
            /// total is 2200. GetTotalHeight with 0x40 and ucVBL_low = 0x2D gives 45 + 1080 = 1125.
            /// Sums stay below 8191, so the ushort cast is safe.
            /// </summary>
            public ushort GetTotalWidth()
            {
                return (ushort)(((ucHAHBL_high & 0x0F) * 256 + ucHBL_low) + this.GetActiveWidth());
            }
            public ushort GetTotalHeight()
            {
                return (ushort)(((ucVAVBL_high & 0x0F) * 256 + ucVBL_low) + this.GetActiveHeight());
            }
            /// <summary>
            /// The pixel clock is stored in 10 kHz units, so it is scaled by 10,000 and divided by
            /// the pixels per frame. For example, 14,850 gives 148,500,000 / (2200 x 1125) = 60.0
            /// Hz. The arithmetic is in double, so an all-zero descriptor gives NaN (0/0) instead
            /// of throwing.
            /// </summary>
            public double GetRefreshRate()
            {
                return (((double)wPixelClock * 10000) /
                        ((double)this.GetTotalWidth() * (double)this.GetTotalHeight()));
            }
        }
        /// <summary>
        /// Explicit layout places DTDMode and the 18-byte fixed buffer at offset 0. Bytes written
        /// into byDTDData can then be read through DTDMode's named fields, with no copying or
        /// marshalling. The fixed buffer requires compiling with unsafe code enabled.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public unsafe struct DTDMODE_Union
        {
            // DTDMODE is defined as parts.
            [FieldOffset(0)]
            public DTDMODE DTDMode;

            // DTDMODE is defined as a list of bytes, easy for parsing. A fixed buffer, since an
            // array reference may not overlap DTDMode.
            [FieldOffset(0)]
            public fixed byte byDTDData[18];

            /// <summary>
            /// Assigning a default DTDMODE zeroes all 18 bytes, because the fixed buffer shares the
            /// same storage.
            /// </summary>
            public void Init()
            {
                DTDMode = new DTDMODE();
            }
            /// <summary>
            /// Copies 18 bytes starting at u16Offset into the overlay, after which DTDMode reads
            /// them as fields. In an EDID base block the descriptors start at 54 and repeat every
            /// 18 bytes (54, 72, 90, 108). byBuffer must hold at least u16Offset + 18 bytes, or the
            /// indexer throws. The index sum is computed as int, so it cannot wrap at 65535.
            /// </summary>
            public void Init(byte[] byBuffer, ushort u16Offset)
            {
                ushort i = 0;
                for (i = 0; i < 18; i++)
                {
                    byDTDData[i] = byBuffer[u16Offset + i];
                }
            }
            
        }
        /*******************************
       * Power Conservation Settings *
       *******************************/
        internal struct CUI_POWER_CONSERVATION_DATA
        {
            internal CUIDriver_ERROR ErrorInfo;
            internal uint u32PowerState; // Current feature state applied when the system is in battery/AC mode.
            internal uint u32Operation; // Value Set/Get
            internal CUI_POWER_PLAN PowerPlan; //Power Plan. Obsolete from windows 8. Only for earlier OS's
            internal uint u32DisplayDevice; /* Display Device corresponding to the current power plan. From service */
            internal uint u32Caps;// Power caps of itgfxcc
            internal uint u32EnabledFeatures; /* Current feature state applied when the system is in current power source */
            internal uint u32DPSTCurLevel; // Current level of DPST. 
            internal uint u32DPSTTotalLevel; // Total no. of levels placed by the driver.
            internal uint u32GSVCurLevel; // GSV current level.
            internal uint u32GSVTotalLevel; // Total no. of gsv levels.
            internal int bIsMFD;  //// Whether panel is a 3D Panel. Driver programs the panel timing as if it is 2D.
            internal int IsSupportForStaticDRRS; // The panel supports Static DRRS.
            /// <summary>
            /// u32RR is a fixed table of 20 uints, and Init allocates exactly that many.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
            internal uint[] u32RR; // RR supported by panel.
            internal uint u32LowRR; // Lowest RR. Applicable to VLV and BYT only.
            internal uint u32NumRR; //  No. of RR Supported by panel.
            internal int bIsTurboSupported; // Turbo Boost is supported on this platform or not.
            internal int bEnableTurbo; // Turbo Boost is to be enabled or not
            internal int bGfxInTurboBias; // GFX is in turbo bias or not.
            internal uint u32Bias; // Bias settings. See CUI_DPS_BIAS_TURBO_SETTING for more info.
            internal int bIsTurboOCSupported; // IS TURBO OC Supported?
            internal uint u32OCMaxFrequency;
            internal uint u32OCMaxVoltage;
            internal uint u32OCMinFrequency;
            internal uint u32OCFrequency; // Which frequency to be set QUERY OPERATION / SET OPERATIOn.
            internal uint u32OCVoltage;  // Which voltage to set. QUERY OPERATION /SET OPERATION
            internal int bEnableTurboOC; // turbo oc feature enable/disable

            /// <summary>
            /// Zeroes the state, level, refresh and turbo counters and allocates u32RR. PowerPlan
            /// and ErrorInfo keep their default values; PowerPlan's default, 0, is
            /// CUIPWR_PLAN_GET_CURRENT.
            /// </summary>
            internal void Init()
            {
                u32PowerState = 0;
                u32Operation = 0;
                u32DisplayDevice = 0;
                u32Caps = 0;
                u32EnabledFeatures = 0;
                u32DPSTCurLevel = 0;
                u32DPSTTotalLevel = 0;
                u32GSVCurLevel = 0;
                u32GSVTotalLevel = 0;
                bIsMFD = 0;
                IsSupportForStaticDRRS = 0;
                u32LowRR = 0;
                u32NumRR = 0;
                bIsTurboSupported = 0;
                bEnableTurbo = 0;
                u32RR = new uint[20];
                u32Bias = 0;
                bGfxInTurboBias = 0;
            }
        }
        internal struct CUI_COLOR_VALUES
        {
            internal CUIDriver_ERROR ErrorInfo;
            internal uint dwDeviceID;
            internal uint dwColorIndex;
            /// <summary>
            /// colorBuffer is the block that the REDGAMMA to GAMUTEXPANSION offsets near the top
            /// index into. Init allocates it at COLOR_BUFFER_SIZE (56) bytes so those offsets stay
            /// in range.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = COLOR_BUFFER_SIZE)]
            internal byte[] colorBuffer;

            internal void Init()
            {
                dwDeviceID = 0;
                dwColorIndex = 0;
                colorBuffer = new byte[COLOR_BUFFER_SIZE];
            }
        }

        /*******************
         * Gamma Functions *
         *******************/
        //There are 256 possible brightness color values:0(min)-255(max)
        internal struct GAMMA_BUFFER
        {
            /// <summary>
            /// Three tables of 256 ushorts each, 512 bytes per channel and 1536 bytes in all. Their
            /// declaration order, red, green and blue, is the marshalled order; the order of
            /// allocation in Init does not matter.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            internal ushort[] Red;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            internal ushort[] Green;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            internal ushort[] Blue;
            internal void Init()
            {
                Red = new ushort[256];
                Blue = new ushort[256];
                Green = new ushort[256];
            }
        }

        /// <summary>
        /// Two 4-byte fields are followed by four nine-float tables, 36 bytes each, for 152 bytes
        /// in total. Init allocates all four tables at CSC_MATRIX_COEFFICIENTS.
        /// </summary>
        internal struct CUI_CSC_CUSTOM_WG_PARAMS
        {
            internal int bEnable;
            internal uint dwFlag;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = CSC_MATRIX_COEFFICIENTS)]
            internal float[]  fLFPCSCMatrix_601;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = CSC_MATRIX_COEFFICIENTS)]
            internal float[]  fLFPCSCMatrix_709;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = CSC_MATRIX_COEFFICIENTS)]
            internal float[]  fLFPCSCMatrix_601_YUV;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = CSC_MATRIX_COEFFICIENTS)]
            internal float[] fLFPCSCMatrix_709_YUV;
            public void Init()
            {
                fLFPCSCMatrix_601 = new float[CSC_MATRIX_COEFFICIENTS];
                fLFPCSCMatrix_709 = new float[CSC_MATRIX_COEFFICIENTS];
                fLFPCSCMatrix_601_YUV = new float[CSC_MATRIX_COEFFICIENTS];
                fLFPCSCMatrix_709_YUV = new float[CSC_MATRIX_COEFFICIENTS];
            }
        }
        /// <summary>
        /// stCustomWGParams is embedded by value, so its four coefficient tables marshal inline
        /// after the int flags and dwOperationType.
        /// </summary>
        internal struct CUI_HLS_ARGS
        {
            internal CUIDriver_ERROR ErrorInfo;
            internal uint dwDisplayUID;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = CSC_MATRIX_COEFFICIENTS)]
            internal float[] CoEff;
            internal int bIsFeatureSupported;
            internal int bIsRGB;
            internal int bIsWGFeatureSuported;
            internal int dwOperationType;
            internal CUI_CSC_CUSTOM_WG_PARAMS stCustomWGParams;
            
            public void Init()
            {
                CoEff = new float[CSC_MATRIX_COEFFICIENTS];
            }
        }
        internal struct CUI_WIDE_GAMUT
        {
            internal CUIDriver_ERROR ErrorInfo;
            internal uint dwDeviceID;
            internal int bIsWGSupported;
            internal int bIsWGEnabled;
            internal uint gamutExpansionLevel;
            internal int bUseCustomCSC;
            internal CUI_CSC_CUSTOM_FLAG_EN eFlag;
            /// <summary>
            /// The array is private but is still marshalled, because layout covers every instance
            /// field regardless of access. Only Init can give it its nine entries.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = CSC_MATRIX_COEFFICIENTS)]
            private float[] flCSCMatrix;
            
            public void Init()
            {
                flCSCMatrix = new float[CSC_MATRIX_COEFFICIENTS];
            }
        }
		  /*************************
         * Video parameters        *
         *************************/

        public struct CUI_VIDEO_COPYPROTECT_DATA
        {
            public uint u32CPType;
            public uint u32CPCommand;
            public uint u32CPStandard;
            public uint u32CPKey;
            public uint u32bCP_APSTriggerBits;
            /// <summary>
            /// Five uints followed by a 256-byte block, 276 bytes in all.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            public byte[] bOEMCopyProtection;

            public void Init()
            {
                bOEMCopyProtection = new byte[256];
            }
        }
        
        public struct CUII2C
        {
            public CUII2CBUS bus;
            public uint u32Dev;
            public uint u32SubAddr;
            public uint u32Flags;        // Actually of type CUII2CFLAGS but because of the marshalling happening with the arrays
                                         // we cannot use it since the arrays use C# uints
            public uint u32WriteBytes;   // Number of Bytes to be written
            public uint u32ReadBytes;   // Number of bytes to be read
            /// <summary>
            /// The bus enum (4 bytes) and five uints take 24 bytes, then the 130 data bytes follow.
            /// The struct pads to 156 bytes to stay a multiple of 4.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 130)]
            public byte[] bData;
            
            public void Init()
            {
                bData = new byte[130];

            }
        }
        /// <summary>
        /// The two Boolean fields marshal as 4-byte BOOLs. barInfo is BAR_INFO_SIZE bytes inline,
        /// and Init allocates only that array.
        /// </summary>
        public struct CUI_AVI_INFOFRAME
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint uiTypeCode;
            public uint uiVersion;
            public uint uiLength;
            public bool bR3R0Valid;
            public bool bITContent;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = BAR_INFO_SIZE)]
            public byte[] barInfo;
            public uint dwDeviceID;
            public uint dwActiveFormatAspectRatio;
            public uint dwNonUniformScaling;
            public uint dwRGBYCCIndicator;
            public uint dwExtColorimetry;
            public uint dwPixelFactor;
            public uint bBarInfoValid;
            public uint dwColorimetry;
            public uint dwAspectRatio;
            public uint dwQuantRange;
            public uint dwVideoCode;
            public uint dwScanInfo;
            public uint dwFlags;
            public void Init()
            {
                barInfo = new byte[BAR_INFO_SIZE];
            }
        }

        /////////////
        // PROFILES
        ////////////
        public struct CUI_DISPLAY_PROFILE_DATA
        {
            public uint u32DisplayProfileVersion;
            public CUI_PROFILE_PREFERENCE ProfilePreference;
            public CUI_SYSTEM_CONFIG SystemConfig;

            /// <summary>
            /// Six CUI_COLOR_VALUES blocks inline, each with its own 56-byte buffer.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_COLOR_VALUE_ARRAYSIZE)]
            internal CUI_COLOR_VALUES[] ColorValues;
            /// <summary>
            /// ColorValues[i].Init() works in place because array elements are variables. The same
            /// call on a List&lt;T&gt; element would act on a copy.
            /// </summary>
            public void Init()
            {
                SystemConfig = new CUI_SYSTEM_CONFIG();
                ColorValues = new CUI_COLOR_VALUES[MAX_COLOR_VALUE_ARRAYSIZE];
                for (int i = 0; i < MAX_COLOR_VALUE_ARRAYSIZE; i++)
                {
                    ColorValues[i].Init();
                }
            }
        }
        /// <summary>
        /// Init replaces MediaInfo with a zeroed CUI_MEDIA_INFO. Its nested blocks contain no
        /// arrays, so nothing more is allocated.
        /// </summary>
        public struct CUI_MEDIA_PROFILE_DATA
        {
            public uint u32MediaProfileVersion;
            public CUI_PROFILE_PREFERENCE ProfilePreference;
            public Boolean IsPresetProfile;
            public CUI_MEDIA_INFO MediaInfo;

            public void Init()
            {
                MediaInfo = new CUI_MEDIA_INFO();
            }

        }
        /// <summary>
        /// uProfileName and uNewProfileName are fixed 255-element ushort buffers. The display and
        /// media profile blocks are embedded by value.
        /// </summary>
        public struct CUI_PROFILE_DATA
        {
            public CUIDriver_ERROR ErrorInfo;
            public CUI_PROFILE_CATEGORY ProfileCategory;
            public CUI_PROFILE_OPS ProfileOps;
            public Boolean bValidProfileOnly;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 255)]
            internal ushort[] uProfileName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 255)]
            internal ushort[] uNewProfileName;	// Used in rename profile and delete profile operations
            public CUI_DISPLAY_PROFILE_DATA DisplayProfile;
            public CUI_MEDIA_PROFILE_DATA  MediaProfile;

            /// <summary>
            /// Allocates both name buffers, then runs DisplayProfile.Init and MediaProfile.Init on
            /// the embedded fields in place.
            /// </summary>
            public void Init()
            {
                ErrorInfo = new CUIDriver_ERROR();
                uProfileName = new ushort[255];
                uNewProfileName = new ushort[255];
                DisplayProfile = new CUI_DISPLAY_PROFILE_DATA();
                DisplayProfile.Init();
                MediaProfile = new CUI_MEDIA_PROFILE_DATA();
                MediaProfile.Init();
            }
        }
        /// <summary>
        /// bValidProfileOnly is declared int, so it takes TRUE or FALSE from the top of the class
        /// rather than a bool.
        /// </summary>
        internal struct CUI_QUERY_PROFILE_INFO
        {
            internal CUIDriver_ERROR ErrorInfo;
            internal CUI_PROFILE_CATEGORY ProfileCategory;	//Default = DISPLAY_PROFILE
            internal int bValidProfileOnly;	//Show only Valid profiles=User defined + System profiles. Default=invalid
            public void Init()
            {
                ErrorInfo = new CUIDriver_ERROR();
            }
        }
        /// <summary>
        /// Lazily created singleton that resolves localized strings. The constructor picks a
        /// culture, points a file-based ResourceManager at the matching resource file in the system
        /// directory, and opens a per-language registry key. GetString then prefers that key's
        /// values over the resource file, while GetCustomizationStatus reads only the key. The
        /// culture is fixed at construction, so later changes to the thread's UI culture are not
        /// picked up.
        /// </summary>
        internal class ResourceManagerClass
        {
            /// <summary>
            /// Holds the single instance that GetResourceManagerInstance hands out; it is created
            /// on first access and kept for the life of the process.
            /// </summary>
            private static ResourceManagerClass ResourceManagerInstance;
            private System.Resources.ResourceManager rm;
            //Added for Regsistry Redirection
            private Microsoft.Win32.RegistryKey resourceskey;


            /// <summary>
            /// Maps the parent of the current UI culture to a supported culture name. First it
            /// takes the first twoCharLangArray entry that contains the parent name as a substring:
            /// "fr" from fr-CA gives "fr-FR", and "pt" gives "pt-BR", which comes before "pt-PT".
            /// Failing that, it looks the name up among the language-pack entries and uses the
            /// first culture in the entry's list: "nn" gives "nb-NO" and "eu" gives "es-ES". If
            /// neither matches, it returns false and leaves strCurrentCulture unchanged.
            /// </summary>
            public bool GetParentCulture(ref string strCurrentCulture)
            {
                string strParentCulture = System.Threading.Thread.CurrentThread.CurrentUICulture.Parent.Name;
                bool bFoundMatch = false;
                //mapping current culture with list of 2 char culture names
                int i = 0;
                for (i = 0; i < twoCharLangArray.Length; i++)
                {
                    if (twoCharLangArray[i].Contains(strParentCulture))
                    {
                        strCurrentCulture = twoCharLangArray[i];
                        bFoundMatch = true;
                        break;
                    }
                }

                if (!bFoundMatch)
                {
                    // This loop has no break, but the pack names are distinct, so at most one
                    // entry matches.
                    for (int j = 0; j < parentCultures.Length; j++)
                    {
                        if (strParentCulture.Equals(parentCultures[j].LIPCultureName))
                        {
                            strCurrentCulture = parentCultures[j].parentCulturesList[0];
                            bFoundMatch = true;
                        }
                    }
                }

                return bFoundMatch;
            }

            //Creating default language  culture string.
            string strCurrentCulture = "en-US";
            //Creating relative path for registry look up
            string resourcePath = "Software\\Intel\\Display\\igfxcui\\igfxcfg\\resources\\";
            /// <summary>
            /// Registry value name read under resourcePath when no resource file matches the UI
            /// culture or the system language. Its value is compared against the three-letter codes
            /// in threeCharLangArray.
            /// </summary>
            string strFallBackLanguage = "FallBackLangID";

            //2 char language culture string.
            private string[] twoCharLangArray = new string[] { "ar-SA", "zh-CN", "sk-SK", "sl-SI", "zh-TW", "cs-CZ", "da-DK", "nl-NL", "fi-FI", "fr-FR", 
                                                                "de-DE", "el-GR", "he-IL", "hu-HU", "it-IT", "ja-JP", "ko-KR", "nb-NO", "pl-PL", "ru-RU", 
                                                                    "es-ES","sv-SE", "th-TH", "en-US", "pt-BR", "pt-PT", "tr-TR", "hr-HR", "ro-RO" };
            //3 char language culture string.
            private string[] threeCharLangArray = new string[] { "ARA", "CHS", "SKY", "SLV", "CHT", "CSY", "DAN", "NLD", "FIN", "FRA",
                                                                    "DEU", "ELL", "HEB", "HUN", "ITA", "JPN", "KOR", "NOR", "PLK",  "RUS", "ESN",
                                                                    "SVE", "THA", "ENU", "PTB", "PTG", "TRK", "HRV", "ROM" };

            /// <summary>
            /// Pairs a language-pack culture name with supported cultures to fall back to.
            /// GetParentCulture uses only the first entry of parentCulturesList.
            /// </summary>
            private struct ParentCultures
            {
                public string LIPCultureName;
                public string[] parentCulturesList;

                public ParentCultures(string _LIPCultureName, string[] _parentCulturesList)
                {
                    LIPCultureName = _LIPCultureName;
                    parentCulturesList = _parentCulturesList;
                }
            }

            //LIP cultures
            private ParentCultures[] parentCultures = new ParentCultures[]{ 
                          new ParentCultures("az", new string[]{"ru-RU"}),

                          new ParentCultures("eu", new string[]{"es-ES","fr-FR"}),

                          new ParentCultures("bs", new string[]{"hr-HR"}),

                          new ParentCultures("ca", new string[]{"es-ES","fr-FR"}),

                          new ParentCultures("gl", new string[]{"es-ES"}),

                          new ParentCultures("kk", new string[]{"ru-RU"}),

                          new ParentCultures("ky", new string[]{"ru-RU"}),

                          new ParentCultures("lb", new string[]{"fr-FR"}),

                          new ParentCultures("nn", new string[]{"nb-NO"}),

                          new ParentCultures("quz", new string[]{"es-ES"}),

                          new ParentCultures("tt", new string[]{"ru-RU"}),
                          
                          new ParentCultures("uz",new string[]{"ru-RU"})};
            //Resource dll name will have full path to the recource dll. 
            //This will avoid dependentcy on the Image location from where 
            //cfgui will be launched physically. 
            //As of 06/15/2010 this will work from any physcial location in the system.
            //Eg: if the client launches igfxcfg from c:/program files/intel/../..igfxcfg.exe 
            //or igfxcfg.exe from other locations other than directory where cfgssui resource dlls are currently present.
            private ResourceManagerClass()
            {
                //Creating resource dll name
                string resourceDLLName = "Gfxres";

                // Starts from the thread's UI culture name, such as "de-DE". zh-HK is redirected
                // to zh-TW before the file lookup.
                strCurrentCulture = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
                if ("zh-HK" == strCurrentCulture)
                {
                    strCurrentCulture = "zh-TW";
                }
                // Directory for resource dll will be System32 folder.
                StringBuilder systemdir = new StringBuilder(260);
                // GetSystemDirectory fills a 260-character buffer. The resource base name becomes
                // "<system dir>/Gfxres.<culture>", and the file checked is that name plus
                // ".resources".
                ServiceLibrary.HelperClasses.Win32API.GetSystemDirectory(systemdir, 260);
                string resKeyMachine = systemdir + "/" + resourceDLLName + "." + strCurrentCulture;
                
                try
                {
                    // First choice is a resource file for the UI culture. If it is absent, the
                    // system default language ID is turned into a CultureInfo and that culture's
                    // file is tried next. An ID the CultureInfo constructor rejects throws into
                    // the outer catch, which falls back to English.
                    bool bFileExist = System.IO.File.Exists(resKeyMachine + ".resources");

                    //i.e if .resourece dll is not found
                    if (!(bFileExist)) 
                    {   
                        //comparing the acpitable returned strinng against general 
                        //table provided by MicroSoft
                        int id = ServiceLibrary.HelperClasses.Win32API.GetSystemDefaultLangID();
                        System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo(id);
                        strCurrentCulture = culture.Name;
                        resKeyMachine = systemdir + "/" + resourceDLLName + "." + strCurrentCulture;
                    }
                    // Checks again after the possible switch to the system language. If that file
                    // is also absent, the registry fallback below decides the culture; the file it
                    // picks is not checked again.
                    bFileExist = System.IO.File.Exists(resKeyMachine + ".resources");

                    // .resourece dll is still not found i.e acpi json block has made an entry which doesn't exisit 
                    if (!(bFileExist)) 
                    {
                        Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine;
                        //GET the sub key for ThemeKey
                        rKey = rKey.OpenSubKey(resourcePath);
                        // When the resources key exists and FallBackLangID has a value, that value
                        // decides. If the code is not in threeCharLangArray, the culture stays as
                        // the system default chosen above. Only a missing value falls through to
                        // GetParentCulture and then to en-US, and a missing key takes the same
                        // path.
                        if (rKey != null)
                        {
                            //get the value for the label
                            Object oValue = rKey.GetValue(strFallBackLanguage);
                            if (oValue != null)
                            {
                                // The value is cast straight to string. A non-string registry
                                // value throws here, and the outer catch then switches to the
                                // English file.
                                string strLanguageCode = (string)oValue;
                                // threeCharLangArray and twoCharLangArray are parallel arrays of
                                // 29 entries, so a match at index i maps to twoCharLangArray[i].
                                // "DEU" at index 10 gives "de-DE", and "ESN" at 20 gives "es-ES".
                                // A new language must be added to both arrays at the same
                                // position.
                                for (int nIndex = 0; nIndex < threeCharLangArray.Length; nIndex++)
                                {
                                    if (strLanguageCode == threeCharLangArray[nIndex])
                                    {
                                        strCurrentCulture = twoCharLangArray[nIndex];
                                        break;
                                    }
                                }
                            }
                            // FallBackLangID is not found check the parent culture.
                            else if(!(GetParentCulture(ref strCurrentCulture)))
                            {
                                strCurrentCulture = "en-US";
                            }
                            //close
                            rKey.Close();
                        }
                        else if(!(GetParentCulture(ref strCurrentCulture)))
                        {
                            strCurrentCulture = "en-US";
                            //unable to read registry
                        }
                        
                        //Getting resource file path from culture name
                        resKeyMachine = systemdir + "/" + resourceDLLName + "." + strCurrentCulture;
                    }
                                              
                    rm = System.Resources.ResourceManager.CreateFileBasedResourceManager(resKeyMachine, ".", null);
                    //Added for Registry Redirector
                    // Added this since CreateFileBasedResourceManager was not Catching the exception.  
                    // Catch the exception and point to English DLL
                    // when the current language dll is named properly and contains invalid resource entries.
                    try
                    {
                        // "OK" is only a probe, and its value is discarded. Any exception during
                        // this lookup switches to the English file in the working directory (".")
                        // and resets the culture to en-US, so the registry key opened below
                        // matches the file actually used.
                        rm.GetString("OK");
                    }
                    catch (Exception)
                    {
                        rm = System.Resources.ResourceManager.CreateFileBasedResourceManager("Gfxres.en-US", ".", null);
                        strCurrentCulture = "en-US";
                    }

                }
                catch (Exception)
                {
                    // Named Incorrectly. Point to English dll
                    rm = System.Resources.ResourceManager.CreateFileBasedResourceManager("Gfxres.en-US", ".", null);
                    // Any failure above, such as an unknown system language ID or a non-string
                    // FallBackLangID, ends here with the English resource file from the working
                    // directory.
                    strCurrentCulture = "en-US";
                    
                }

                try
                {
                    //Combining strings to get a key for checking language pack customization.
                    string languageKey = resourcePath + strCurrentCulture;
                    // Opens the per-language subkey "<resourcePath><culture>" read-only. If it is
                    // absent, the parent resources key itself is used. If both fail, resourceskey
                    // stays null and GetString relies on the resource file alone.
                    resourceskey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(languageKey);
                    //CurrentUsser Key doesn't contain the User specific Language String
                    //Hence open subkey should fail. Abondongin the try and creating 
                    //RegistryKey Object with Local Machine Key (Which is our last fall back point)
                    if (resourceskey == null)
                    {
                        languageKey = resourcePath;
                        resourceskey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(languageKey);
                    }
                }
                catch (Exception)
                {
                    //no action
                }
            }

            /// <summary>
            /// Closes the registry key when the instance is collected. The single instance stays
            /// referenced from the static field, so this cannot happen before process shutdown.
            /// </summary>
            ~ResourceManagerClass()
            {
                if (resourceskey != null)
                {
                    resourceskey.Close();
                }
            }

            /// <summary>
            /// Creates the instance on first access and returns the same object on every later
            /// access.
            /// </summary>
            public static ResourceManagerClass GetResourceManagerInstance
            {
                get
                {
                    // Getting an instance for the class.
                    if (ResourceManagerInstance == null)
                    {
                        ResourceManagerInstance = new ResourceManagerClass();
                    }
                    return ResourceManagerInstance;
                }
            }

            /* Added for Registry Redirector
             * If the tabel doens't get selected correctly
             * we will not have anything in resource list
             * and all our property and lable setting will fail. 
             * Hence using this method as default language table 
             * selector.
             */

            public string GetString(string strKey)
            {
                bool bSubKeyReturn = false;
                // The caller gets "Not Available" when no registry key exists and rm is null, or
                // when the registry cast throws and the resource lookup then throws as well.
                string strValue = "Not Available";
                try
                {
                    // Tyring the Registry key we retrieved in the constructor
                    try
                    {
                        if (resourceskey != null)  // If it was null, no point in checking it
                        {
                            // A missing value makes GetValue return null, and strValue becomes
                            // null. A non-string value throws InvalidCastException before the
                            // assignment, leaving "Not Available". In both cases the resource file
                            // is tried next.
                            strValue = (string)resourceskey.GetValue(strKey);
                            if (strValue != null)
                            {
                                bSubKeyReturn = true;
                            }
                        }
                    }
                    catch (Exception)
                    {
                        //Do Nothing strValue will return null
                    }

                    // Registry text takes priority; the resource file is read only when the
                    // registry produced no string.
                    if (!bSubKeyReturn)
                    {
                        //Trying Resource DLL Reference if registry key is not available
                        try
                        {
                            if (rm != null)  // If it was null, no point in checking it
                            {
                                // A key missing from a readable resource file returns null, which
                                // is turned into strNoResourceFound. An exception, such as one for
                                // a missing file, leaves strValue as it was: null from the
                                // registry step, or "Not Available".
                                strValue = rm.GetString(strKey);
                                if (strValue == null)
                                {
                                    strValue = strNoResourceFound;
                                }
                            }
                        }
                        catch (Exception)
                        {
                            // Do Nothing, strValue should return null;
                        }
                    }
                }
                catch (Exception)
                {
                    // Do nothing, Return the value in its current state.
                }
                return strValue;
            }

            /// <summary>
            /// Function to get the customization status of control for a particular feature.
            /// The LIP json can enable / Disable Customization for a particular feature.
            /// The value for a feature can be Enable/Disable
            /// </summary>
            /// <param name="strKey">The string must be a feature name which is in LIP Json</param>
            /// <returns> Returns true if the customizationstatus of a control for a particular feature is enabled or disabled returns false</returns>
            public bool GetCustomizationStatus(string strKey)
            {
                bool bSubKeyReturn = false;
                string strValue = "Not Available";
                try
                {
                    // Tyring the Registry key we retrieved in the constructor
                    try
                    {
                        if (resourceskey != null)  // If it was null, no point in checking it
                        {
                            strValue = (string)resourceskey.GetValue(strKey);
                            // == on strings is an ordinal, case-sensitive comparison, so only the
                            // exact text "Enable" counts. A null from a missing value simply
                            // compares unequal.
                            if (strValue == "Enable")
                            {
                                bSubKeyReturn = true;
                            }
                        }
                    }
                    catch (Exception)
                    {
                        //Do Nothing strValue will return null
                    }
                }
                catch (Exception)
                {
                    // Do nothing, Return the value in its current state.
                }
                return bSubKeyReturn;

            }
        }
        /*****************************
        * Base definitions of above functions
        ******************************/

        public class CIntStringPair
        {
            /// <summary>
            /// u32Value is the numeric key; in DevSerialList it holds a device ID. StdString is the
            /// text that ToString returns, and GetDeviceDisplayStrings appends it to a device name.
            /// </summary>
            public uint u32Value;
            private string StdString;
            public CIntStringPair(uint u32Std, string StdString)
            {
                this.u32Value = u32Std;
                this.StdString = StdString;
            }
            public override string ToString()
            {
                return StdString;
            }
            /// <summary>
            /// A u32Value of 0 counts as supported by any mask, including 0. Otherwise the pair is
            /// supported when it shares at least one bit with u32SupportedStd: value 0x04 is
            /// supported by mask 0x06 but not by mask 0x03.
            /// </summary>
            public bool IsSupported(uint u32SupportedStd)
            {
                if (this.u32Value == 0)
                {
                    return true;
                }
                return ((u32SupportedStd & this.u32Value) != 0x00);
            }
        }
        /// <summary>
        /// Value is one byte, so a result arrives as a single byte rather than as a 4-byte BOOL
        /// like the Boolean fields elsewhere. GammaSupport's trailing comment pairs it with this
        /// struct.
        /// </summary>
        public struct CUIBOOLEAN
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint dwDevice;
            public byte Value;
        }
        /// <summary>
        /// Carries a fixed mode plus a full CUIVIDEO_MODE_LIST inline, so one instance marshals to
        /// more than 20,000 bytes. VidModeList.Init() must run on the embedded field before
        /// marshalling.
        /// </summary>
        public struct CUIDEVICEMODE_WERROR
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint dwFlags;
            public uint dwOperatingMode;
            public uint dwPrimaryDevice;
            public uint dwSecondaryDevice;
            public uint dwThirDevice;
            public uint dwFourthDevice;
            public CUIVIDEO_MODE FixedMode;
            public CUIVIDEO_MODE_LIST VidModeList;
        }
        /// <summary>
        /// Item carries a value together with its Min, Max and Default as four uints.
        /// </summary>
        public struct CUIDWORD
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint dwDevice;
            public DWORDVALUE Item;
        }
        /// <summary>
        /// Embedded as the first field of many request structs here. ErrorOccured is a single byte
        /// followed by a uint, so three padding bytes sit between them in the marshalled image.
        /// </summary>
        public struct CUIDriver_ERROR
        {
            public byte ErrorOccured;
            public uint LastSystemErrorVal;
            public CUIErrorCode ExtendedError;            
            public BStrWrapper ExtendedErrorBstr;
        }

        /// <summary>
        /// Sixteen uints, 64 bytes. Horizontal and vertical timings each use the same seven fields
        /// (total, active, blank start and end, sync start and end, refresh), framed by the dot
        /// clock and the interlace flag.
        /// </summary>
        public struct CUIEDID_MODE_INFO // stEdidModeInfo error with CUI_MODE_INFO 2 nested types issue & no need for ulNumOfModes
        {
            public uint dwDotClock;
            public uint dwHTotal;
            public uint dwHActive;
            public uint dwHBlankStart;
            public uint dwHBlankEnd;
            public uint dwHSyncStart;
            public uint dwHSyncEnd;
            public uint dwHRefresh;
            public uint dwVTotal;
            public uint dwVActive;
            public uint dwVBlankStart;
            public uint dwVBlankEnd;
            public uint dwVSyncStart;
            public uint dwVSyncEnd;
            public uint dwVRefresh;
            public uint bInterlaced;
        }

        /// <summary>
        /// Members are numbered implicitly from 0 in declaration order, so the hex notes on the
        /// entries (0x0C to 0x1B) hold only as long as nothing is inserted or reordered above them.
        /// CUIERROR_MAX_ERROR ends up as 0x1C, one past the last real code.
        /// </summary>
        public enum CUIErrorCode
        {
            CUIERROR_NO_ERROR = 0,
            CUIERROR_INVALID_DRIVERNAME,
            CUIERROR_INVALID_EDID,
            CUIERROR_UNKNOWN_OPERATING_SYSTEM,
            CUIERROR_INVALID_DDC,
            CUIERROR_DRIVER_FAIL,
            CUIERROR_INCORRECT_DEVICE,
            CUIERROR_DRIVER_NOTSUPPORTED,
            CUIERROR_INVALID_STATE,
            CUIERROR_REGISTRY,
            CUIERROR_UNKNOWN_GENERIC,
            CUIERROR_INVALID_PARAMETER,
            CUIERROR_CFG_DRV_NOT_SUPPORT,			//0x0C CUI_MODE_CFG_Driver_Not_Support
            CUIERROR_CFG_DRV_NOT_SUPPORT_PRIMARY,	//0x0D CUI_MODE_CFG_Driver_Not_Support_Primary
            CUIERROR_CFG_DRV_NOT_SUPPORT_SECONDARY,	//0x0E CUI_MODE_CFG_Driver_Not_Support_Secondary
            CUIERROR_CFG_DEV_NOT_SUPPORT,	//0x0F CUI_MODE_CFG_Device_Not_Support
            CUIERROR_CFG_DEV_NOT_SUPPORT_PRIMARY,	//0x10 CUI_MODE_CFG_Device_Not_Support_Primary
            CUIERROR_CFG_DEV_NOT_SUPPORT_SECONDARY,	//0x11 CUI_MODE_CFG_Device_Not_Support_Secondary
            CUIERROR_CFG_DEV_NOT_SUPPORT_THIRD,		//0x12 CUI_MODE_CFG_Device_Not_Support_Third
            CUIERROR_CFG_DEV_NOT_SUPPORT_FOURTH,	//0x13 CUI_MODE_CFG_Device_Not_Support_Fourth
            CUIERROR_OUT_OF_MEMORY,
            CUIERROR_CUSTOMMODE_INVALID_PARAMETER,
            CUIERROR_EXISTING_MODE,
            CUIERROR_CUSTOMMODE_EXISTING_BASIC_MODE,
            CUIERROR_CUSTOMMODE_EXISTING_DETAIL_MODE,
            CUIERROR_CUSTOMMODE_OUT_OF_BW_LIMIT,
            CUIERROR_CUSTOMMODE_INSUFFICIENT_MEMORY,
            CUIERROR_CUSTOMMODE_INVALID_LFP_RR,		//0x1b CUI_CUSTOMMODE_INVALID_LFP_RR
            CUIERROR_MAX_ERROR
        }
        /// <summary>
        /// DDCBUS is 0 and I2CBUS is 1; CUII2C.bus selects between them.
        /// </summary>
        public enum CUII2CBUS
        {
            DDCBUS,
            I2CBUS
        }
        /// <summary>
        /// Single-bit flags for CUII2C.u32Flags, which is declared uint and so needs an explicit
        /// cast: (uint)(CUII2CFLAGS.i2cf_DevValid | CUII2CFLAGS.i2cf_SubAddrValid) is 6.
        /// </summary>
        public enum CUII2CFLAGS
        {
            i2cf_Init = 0x00000001,
            i2cf_DevValid = 0x00000002,
            i2cf_SubAddrValid = 0x00000004,
            i2cf_ResultsExpected = 0x00000008,
            i2cf_NoIndexing = 0x00000010 // Sending length of 0 causes MS to switch to random read/write.
        }
        /// <summary>
        /// Wraps one CUII2C transfer. Value.Init() must run on the embedded field so bData has its
        /// 130 bytes before marshalling.
        /// </summary>
        public struct CUII2C_WERROR
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint u32Device;
            public CUII2C Value;
        }
        internal struct CUIMEMINFO
        {
            internal CUIDriver_ERROR ErrorInfo;
            internal uint u32PreAllocatedSize;
            internal uint u32MaxMemorySize;
            internal uint u32UsedMemorySize;
        }
        public struct CUIROTATION
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint dwDevice;
            public uint dwSupportedRotations;
            public uint dwCurrentRotation;
        }
        internal struct CUIVBIOS
        {
            internal CUIDriver_ERROR ErrorInfo;
            internal uint u32MajorVersion;
            internal uint u32MinorVersion;
        }
        /// <summary>
        /// Marshals to 20 bytes: four ushorts at 0 to 6, two uints at 8 and 12, a ushort at 16, and
        /// two padding bytes.
        /// </summary>
        public struct CUIVIDEO_MODE
        {
            public ushort vmHzRes;
            public ushort vmVtRes;
            public ushort vmRefreshRate;
            public ushort vmPixelDepth;
            public uint dwSupportedStandard;
            public uint dwPreferredStandard;
            public ushort InterlaceFlag; //Interlace/noninterlace flag.
        }
        /// <summary>
        /// BasicMode and AdvMode are both embedded by value, and their Boolean fields marshal as
        /// 4-byte BOOLs.
        /// </summary>
        public struct CUI_ADD_CUSTOM_MODE
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint dwDeviceID;
            public uint dwFlag;
            public Boolean bForceModeAddition;
            public CUI_BASIC_MODE BasicMode;
            public CUI_ADV_MODE AdvMode;
        }
        /// <summary>
        /// The horizontal and vertical halves mirror each other: active, front porch, back porch,
        /// sync width, sync polarity and scan rate.
        /// </summary>
        public struct CUI_ADV_MODE
        {
            public uint dwColor;
            public Boolean bScanType;
            public uint dwHActive;
            public uint dwHFrontPorch;
            public uint dwHBackPorch;
            public uint dwHSyncWidth;
            public Boolean bHSyncPolarity;
            public uint dwHScanRate;
            public uint dwVActive;
            public uint dwVFrontPorch;
            public uint dwVBackPorch;
            public uint dwVSyncWidth;
            public Boolean bVSyncPolarity;
            public uint dwVScanRate;
        }
        public struct CUI_ASPECT_OPTIONS
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint dwPrimaryDevice;
            public uint dwSecondaryDevice;
            public uint dwThirdDevice;
            public uint dwFourthDevice;
            public uint dwOperatingMode;
            public Boolean bIsSecondaryDevice;      // In, TRUE for Secondary device   false -> primary device
            public Boolean bIsThirdDevice;          // In, TRUE for Third device, FALSE otherwise
            public Boolean bIsFourthDevice;         // In, TRUE for Fourth device, FALSE otherwise
            public Boolean bIsPrimary;              // Used for QuadView
            public uint u32DeviceID;
            public CUIVIDEO_MODE mode;
            public uint dwCurrentAspectOption;
            public uint dwSupportedAspectOption;
            public uint dwPreferredAspectOption;
            public uint dwCurrentMediaCompensation;
            public uint dwMediaCompensationCaps;
            public CUI_CUSTOM_SCALING customScalingX;
            public CUI_CUSTOM_SCALING customScalingY;
        }
        /// <summary>
        /// 28 bytes: dwColor, bScanType as a 4-byte BOOL, then five uints.
        /// CUI_CUSTOM_MODE_LIST.Modelist holds 1000 of these.
        /// </summary>
        public struct CUI_BASIC_MODE
        {
            public uint dwColor;
            public Boolean bScanType;
            public uint dwRR;
            public uint dwHActive;
            public uint dwVActive;
            public uint dwTimingAlgo; // CVT or GTF?
            public uint dwUnderscan;
        }
        internal struct CUI_COLORIMETRY_INFO
        {
            internal CUIDriver_ERROR ErrorInfo;
            internal uint u32DisplayUID;
            internal int bEnablePreference;
            internal CUI_COLORIMETRY_SUPPORTED eColorimetry;
            internal CUI_MEDIA_SOURCE_HDMI_GBD MediaSourceHDMIGBD;
        }
        /// <summary>
        /// SUPPORTS_TOTAL_VALUE (3) equals the number of real members declared before it.
        /// </summary>
        internal enum CUI_COLORIMETRY_SUPPORTED
        {
            SUPPORTS_NONE = 0x00,                    // Neither xvYCC nor Y Cb Cr
            SUPPORTS_YCbCr,                          // YCbCr only 
            SUPPORTS_xvYCC,                          // xvYCC only to support DP and internal eDP
            SUPPORTS_TOTAL_VALUE                     // To support Total values
        }
        internal struct CUI_COLOR_DEFAULT
        {
            internal CUIDriver_ERROR ErrorInfo;
            internal int iBrightnessDefault;
            internal int iContrastDefault;
            internal int iGammaDefault;
        }
        public struct CUI_CONNECTOR_INFO
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint dwDeviceID;
            public uint dwSupportedConnector;
            public uint dwAttachedConnector;
            public uint dwActiveConnector;
            public uint dwDeviceInfo;
        }
        /// <summary>
        /// TOTAL_CSC_FLAGS (4) counts the members before it, starting from UNKNOWN at 0.
        /// </summary>
        public enum CUI_CSC_CUSTOM_FLAG_EN
        {
            UNKNOWN = 0,
            DESKTOP,
            VIDEO,
            /**< Applicable only for desktop. */
            DESKTOP_AND_VIDEO,
            /**< Applicable for both desktop and video.*/
            TOTAL_CSC_FLAGS
        } ;
        public struct CUI_CUSTOM_MODE_TIMING
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint dwDeviceID;
            public uint dwFlag;
            public CUI_BASIC_MODE BasicMode;
            public CUI_ADV_MODE AdvMode;
        }
        /// <summary>
        /// Private, so only code inside Utils can name these timing standards; they are numbered 0
        /// to 4.
        /// </summary>
        private enum CUI_CUSTOM_MODE_TIMING_STD
        {
            CUI_GTF_STD = 0,             /**< VESA GTF Standard Algorithm */
            CUI_CVT_STD,                 /**< VESA Standard CVT Algorithm */
            CUI_CVT_RB_STD,              /**< VESA CVT Algorithm Reduced Blanking */
            CUI_CE_861_B,                /**< CE EIA 861-B refers to 720x576p Algorithm */
            CUI_CE_861_D                 /**< CE EIA 861-D refers to 720x576p Algorithm */
        };
        /// <summary>
        /// Five uints give one scaling axis's maximum, minimum, current value, step and default.
        /// </summary>
        public struct CUI_CUSTOM_SCALING
        {///< customScalingX,customScalingY
            public uint dwCustomActionMax;
            public uint dwCustomActionMin;
            public uint dwCustomActionCurrent;
            public uint dwCustomStep;
            public uint dwCustomDefault;
        }
        /// <summary>
        /// Val/Def pairs for the six 3D options, in the same order as the option names under
        /// sz3dKey: Basic, VertexProcessing, TextureQuality, Anisotropic, VSync, AIL.
        /// </summary>
        public struct CUI_D3D_Info
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint lBasicVal;
            public uint lBasicDef;
            public uint lVertexProcessingVal;
            public uint lVertexProcessingDef;           
            public uint lTextureQualityVal;
            public uint lTextureQualityDef;           
            public uint lAnisotropicVal;
            public uint lAnisotropicDef;           
            public uint lVSyncVal;
            public uint lVSyncDef;            
            public uint lAILVal;
            public uint lAILDef;
        }
        public struct CUI_DDCROTATION_OPTIONS
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint dwIsDDCRotationSupported;
            public uint dwIs90270RotationSupported;
            public uint dwIsFeatureEnable;
            public uint dwPrimaryDevice;
            public uint dwSecondaryDevice;
            public uint dwThirdDevice;
            public uint dwFourthDevice;
            public uint dwPrimaryRotationAngle;
            public uint dwSecondaryRotationAngle;
            public uint dwThirdRotationAngle;
            public uint dwFourthRotationAngle;
            public uint dwPrimaryRotationCaps;
            public uint dwSecondaryRotationCaps;
            public uint dwThirdRotationCaps;
            public uint dwFourthRotationCaps;
        }
        public struct CUI_DETECT_DEVICE
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint dwFlags;
            public uint dwAttachedDevices;
            public uint dwPriDev;
            public uint dwSecDev;
        }
        /// <summary>
        /// The six Boolean fields marshal as 4-byte BOOLs, and NativeMode embeds a 20-byte
        /// CUIVIDEO_MODE.
        /// </summary>
        public struct CUI_DEVICE_INFO
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint dwDeviceID;
            public Boolean bIsHDMIDevice;
            public Boolean bIsCEDevice;
            public Boolean bIsDisplayLinkDevice;
            public Boolean bIsDPDevice;
            public Boolean bIsAudioSupportedDevice;
            public Boolean bIsXVYCCSupportedDevice;
            public CUIVIDEO_MODE NativeMode;
        }
        public struct CUI_DEVICE_PARAMETERS
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint u32Device;
            public uint u32Flags;
            public uint u32nPhysicalWidth;
            public uint u32nPhysicalHeight;
            public uint u32nDisplayWidth;
            public uint u32nDisplayHeight;
            public int bScalingEnabled;

            /// <summary>
            /// Private, yet still marshalled, because layout covers every instance field regardless
            /// of access. POINT adds two uints, 8 bytes.
            /// </summary>
            private POINT ptViewPort;
        }
        /// <summary>
        /// One element of the four-slot DispCfg arrays. It embeds a CUIVIDEO_MODE, and its four
        /// edges are signed Int32 values, so they can be negative.
        /// </summary>
        public struct CUI_DISPLAY_CONFIG
        {
            public Boolean bIsHDTV;
            public uint dwDisplayDev;    // Actually of type CUIDEVICEID but because of the marshalling happening with the arrays
                                         // we cannot use it since the arrays use C# uints
            public uint dwTvStandard;    // Actually of type CUITVSTANDARD but because of the marshalling happening with the arrays
                                         // we cannot use it since the arrays use C# uints
            public uint dwFlags;         // Actually of type CUIFLAGS but because of the marshalling happening with the arrays
                                         // we cannot use it since the arrays use C# uints
            public uint dwTvFormat;
            public uint dwAvbStandard;   // Actually of type CUITVSTANDARD but because of the marshalling happening with the arrays
                                         // we cannot use it since the arrays use C# uints
            public uint dwOverScanX;
            public uint dwOverScanY;
            public CUIVIDEO_MODE Resolution;
            public Int32 iLeft;
            public Int32 iRight;
            public Int32 iTop;
            public Int32 iBottom;
        }
        public struct CUI_EDID_MODE
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint dwDevice;    // Actually of type CUIDEVICEID but because of the marshalling happening with the arrays
                                     // we cannot use it since the arrays use C# uints
            public IGFXDEVLib.CUI_MODE_INFO_TYPE eModeInfoType;
            public int ulNumOfModes;
            public CUIEDID_MODE_INFO[] stEdidModeInfo;
        }
        /// <summary>
        /// A value with its default, range and step, 20 bytes. Both TV control structs embed one of
        /// these per control.
        /// </summary>
        public struct CUI_EXTV_DATA
        {
            public uint u32Value;
            public uint u32Default;
            public uint u32Min;
            public uint u32Max;
            public uint u32Step;
        }
        public struct CUI_EXT_TV_CONTROL_DATA
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint u32Device;
            public uint u32Flags;        
            public CUI_EXTV_DATA Sharpness;
            public CUI_EXTV_DATA AdaptiveFlicker;
            public CUI_EXTV_DATA TwoDFlicker;
            public CUI_EXTV_DATA Saturation;
            public CUI_EXTV_DATA Hue;
            public CUI_EXTV_DATA DotCrawl;
            public CUI_EXTV_DATA LumaFilter;
            public CUI_EXTV_DATA ChromaFilter;
            public CUI_EXTV_DATA DACModeRGB;
            public CUI_EXTV_DATA DACModeYC;
            public CUI_EXTV_DATA DACModeComposite;
            public CUI_EXTV_DATA DACModeHDTV;
            public CUI_EXTV_DATA DACModeHDRGB;
            public CUI_EXTV_DATA DACModeComponent;
        }
        internal struct CUI_FEATURE_SUPPORT_ARGS
        {
            internal CUIDriver_ERROR ErrorInfo;
            internal uint u32FeatureSupport;
            internal uint u32Reserved1;
        }
        /// <summary>
        /// Members are numbered implicitly from 0 in declaration order. A value received in
        /// CUI_GRAPHICS_FAMILY_NAME.eFamilyName maps to the right member only as long as no entry
        /// is inserted or reordered.
        /// </summary>
        internal enum CUI_GRAPHICS_FAMILY
        {
            CHIPSET_FAMILY_UNKNOWN = 0,
            CHIPSET_FAMILY_ALMADOR_M,
            CHIPSET_FAMILY_BROOKDALE_G,
            CHIPSET_FAMILY_MONTARAG_M,
            CHIPSET_FAMILY_SPRINGDALE_G,
            CHIPSET_FAMILY_GRANTSDALE_G,
            CHIPSET_FAMILY_ALVISO_G,
            CHIPSET_FAMILY_LAKEPORT_G,
            CHIPSET_FAMILY_CALISTOGA_G,
            CHIPSET_FAMILY_BROADWATER_G,
            CHIPSET_FAMILY_CRESTLINE_G,
            CHIPSET_FAMILY_BEARLAKE_B,
            CHIPSET_FAMILY_CANTIGA,
            CHIPSET_FAMILY_EAGLELAKE,
            CHIPSET_FAMILY_IRONLAKE_DESKTOP,
            CHIPSET_FAMILY_IRONLAKE_MOBILE,
            CHIPSET_FAMILY_GT_DESKTOP,  // Sandy Bridge - Your Dream Diva
            CHIPSET_FAMILY_GT_MOBILE,   // Young & Beautiful Mobile
            CHIPSET_FAMILY_IVYB_DESKTOP,
            CHIPSET_FAMILY_IVYB_MOBILE
        }
        internal struct CUI_GRAPHICS_FAMILY_NAME
        {
            internal CUIDriver_ERROR ErrorInfo;
            internal CUI_GRAPHICS_FAMILY eFamilyName;
            internal ushort wRevision;
            internal ushort wReserved;
        }
        internal struct CUI_MBM_INFO
        {
            internal CUIDriver_ERROR ErrorInfo;
            internal uint u32DisplayUID;
            internal int bIsFeatureSupported;
            internal int bEnableMBM;
        }
        /// <summary>
        /// Five floats, 20 bytes. The video structs below embed one per adjustable setting.
        /// </summary>
        public struct CUI_MEDIA_DATA
        {
            public float fValue;
            public float fDefault;
            public float fMin;
            public float fMax;
            public float fStep;
        }
        /// <summary>
        /// After ErrorInfo come Quality (160 bytes), Color (224), Scaling (76) and Gamut (40), in
        /// that marshalled order.
        /// </summary>
        public struct CUI_MEDIA_INFO
        {
            public CUIDriver_ERROR ErrorInfo;
            public videoQuality Quality;
            public videoColor Color;
            public videoScaling Scaling;
            public videoGamut Gamut;
        }
        internal struct CUI_POWER_CABC_DATA
        {
            internal CUIDriver_ERROR ErrorInfo;
            internal Boolean bCABCEnabled;
        }
        /// <summary>
        /// GET_CURRENT is 0 and the plans run from 1 to 4. CUI_NUM_OF_PWR_USER_PLANS (5) counts all
        /// the members before it.
        /// </summary>
        internal enum CUI_POWER_PLAN
        {
            CUIPWR_PLAN_GET_CURRENT = 0,
            CUIPWR_PLAN_BEST_POWER_SAVINGS,
            CUIPWR_PLAN_BETTER_POWER_SAVINGS,
            CUIPWR_PLAN_GOOD_POWER_SAVINGS,
            CUIPWR_PLAN_CUSTOM,
            CUI_NUM_OF_PWR_USER_PLANS
        }
        /// <summary>
        /// The values match the uint constants CUI_DISPLAY_PROFILE (0) and CUI_MEDIA_PROFILE (1),
        /// so either form can be cast to the other.
        /// </summary>
        public enum CUI_PROFILE_CATEGORY
        {
            CUI_DISPLAY_PROFILE = 0x00000000,
            CUI_MEDIA_PROFILE
        }
        /// <summary>
        /// Both string arrays marshal as COM SAFEARRAYs of BSTRs rather than as inline buffers, so
        /// their lengths are not fixed by the layout.
        /// </summary>
        internal struct CUI_PROFILE_NAMES
        {
            [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_ARRAY | VarEnum.VT_BSTR)]
            internal string[] UserProfiles;
            [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_ARRAY | VarEnum.VT_BSTR)]
            internal string[] SystemProfiles;
        }
        /// <summary>
        /// Values 0 to 4 match the uint constants CUI_SET_PROFILE to CUI_EDIT_PROFILE near the top.
        /// </summary>
        public enum CUI_PROFILE_OPS
        {
            CUI_SET_PROFILE = 0x00000000,
            CUI_GET_PROFILE,
            CUI_RENAME_PROFILE,
            CUI_DELETE_PROFILE,
            CUI_EDIT_PROFILE
        }
        /// <summary>
        /// Values 0 and 1 match the uint constants CUI_SYSTEM_PROFILE and CUI_USER_PROFILE.
        /// </summary>
        public enum CUI_PROFILE_PREFERENCE
        {
            CUI_SYSTEM_PROFILE = 0x00000000,
            CUI_USER_PROFILE
        }
        /// <summary>
        /// S3DCapsPerMode marshals inline as CUI_MAX_S3D_MODES (20) CUI_S3D_MODE_CAPS entries,
        /// after ulNumEntries.
        /// </summary>
        public struct CUI_S3D_CAPS
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint dwDeviceUID;
            public Boolean bSupportsS3DLRFrames;
            public uint ulNumEntries;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)CUI_MAX_S3D_MODES)]
            public CUI_S3D_MODE_CAPS[] S3DCapsPerMode;
            public CUI_S3D_FORMAT eCurrentS3DFormat;
        }
        /// <summary>
        /// The formats count from 0 to 8 by declaration order; CUI_eNonS3D is fixed at 0x3F, away
        /// from that run.
        /// </summary>
        public enum CUI_S3D_FORMAT
        {
            CUI_eS3DFramePacking,
            CUI_eS3DFieldAlternative,
            CUI_eS3DLineAlternative,
            CUI_eS3DSideBySideFull,
            CUI_eS3DLDepth,
            CUI_eS3DLDepthGraphicsGraphicsDeptch,
            CUI_eS3DTopBottom,
            CUI_eS3DSideBySideHalfHorizSubSampling,
            CUI_eS3DSideBySideHalfQuincunxSubSampling,
            CUI_eNonS3D = 0x3F
        }
        /// <summary>
        /// ucBPP is one byte and bInterlaced is a 4-byte BOOL, so the default layout pads three
        /// bytes after ucBPP.
        /// </summary>
        public struct CUI_S3D_MODE_CAPS
        {
            public uint ulResWidth;
            public uint ulResHeight;
            public uint ulRefreshRate;
            public byte ucBPP;
            public Boolean bInterlaced;
            public uint dwMonitorS3DFormats;
            public uint dwGFXS3DFormats;
        }
        /// <summary>
        /// Two identical encoder blocks with suffixes 1 and 2. The ENCODER_FLAG_* bits near the
        /// top, 0x01 to 0x40, name the same seven fields in the same order, from vendor ID to
        /// firmware signature.
        /// </summary>
        internal struct CUI_SDVO_ENCODER_DATA
        {
            internal CUIDriver_ERROR ErrorInfo;
            internal uint u32Flags1;
            internal uint u32VendorID1;
            internal uint u32DeviceID1;
            internal uint u32DeviceRevID1;
            internal uint u32DeviceSDVOVersionMinor1;
            internal uint u32DeviceSDVOVersionMajor1;
            internal uint u32SDVOFirmwareRev1;
            /// <summary>
            /// The ulong fields are 8-byte aligned, so padding may be inserted before each
            /// signature, depending on the offset of the field before it.
            /// </summary>
            internal ulong u64SDVOFirmwareSignature1;
            internal uint u32Flags2;
            internal uint u32VendorID2;
            internal uint u32DeviceID2;
            internal uint u32DeviceRevID2;
            internal uint u32DeviceSDVOVersionMinor2;
            internal uint u32DeviceSDVOVersionMajor2;
            internal uint u32SDVOFirmwareRev2;
            internal ulong u64SDVOFirmwareSignature2;
        }
        internal struct CUI_STATIC_INFO
        {
            internal CUIDriver_ERROR ErrorInfo;
            internal int bIsStaticDetectionSupported;
        }
        /// <summary>
        /// Seven CUI_EXTV_DATA blocks of 20 bytes each follow the device and flag fields.
        /// </summary>
        public struct CUI_STD_TV_CONTROL_DATA
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint u32Device;
            public uint u32Flags;
            public CUI_EXTV_DATA PositionX;
            public CUI_EXTV_DATA PositionY;
            public CUI_EXTV_DATA SizeX;
            public CUI_EXTV_DATA SizeY;
            public CUI_EXTV_DATA Brightness;
            public CUI_EXTV_DATA Contrast;
            public CUI_EXTV_DATA Flicker;
        }
        /// <summary>
        /// The copy-protect block is embedded last. structCopyProtect.Init() must run on the field
        /// so its 256-byte bOEMCopyProtection exists before marshalling.
        /// </summary>
        public struct CUI_VIDEO_PARAMETER_DATA
        {
            public CUIDriver_ERROR ErrorInfo;
            public uint u32Device;
            public uint u32Flags;
            public uint u32Mode;
            public uint u32TVStandard;
            public uint u32AvailableModes;
            public uint u32AvailableTVStandard;
            public uint u32FlickerFilter;
            public uint u32OverScanX;
            public uint u32OverScanY;
            public uint u32MaxUnscaledX;
            public uint u32MaxUnscaledY;
            public uint u32PositionX;
            public uint u32PositionY;
            public uint u32Brightness;
            public uint u32Contrast;
            public CUI_VIDEO_COPYPROTECT_DATA structCopyProtect;
        }
        /// <summary>
        /// 20 bytes per entry: the mode and four device IDs. Callers must allocate u32DispDev at
        /// MAX_ACTIVE_DEVICES entries, as CUI_TEST_CONFIG.Init does for every entry.
        /// </summary>
        public struct DEVICE_CONFIG_DATA
        {
            public uint u32OperatingMode;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)MAX_ACTIVE_DEVICES)]
            public uint[] u32DispDev;    // Actually of type CUIDEVICEID but because of the marshalling happening with the arrays
                                         // we cannot use it since the arrays use C# uints
        }
        /// <summary>
        /// NON_DFP is 0, followed by DVI 1, HDMI 2 and USB 3.
        /// </summary>
        public enum DFP_TYPES
        {
            NON_DFP = 0x00,
            DFP_TYPE_DVI,
            DFP_TYPE_HDMI,
            DFP_TYPE_USB
        }
        internal struct DRIVER_VERSIONINFO_DATA
        {
            internal CUIDriver_ERROR ErrorInfo;
            internal uint u32Major;
            internal uint u32Minor;
        }
        /// <summary>
        /// Four uints holding a value with its range and default.
        /// </summary>
        public struct DWORDVALUE
        {
            public uint Value;
            public uint Min;
            public uint Max;
            public uint Default;
        }
        /// <summary>
        /// Pairs a device with a full 1536-byte GAMMA_BUFFER; Gamma.Init() must run on the field
        /// before marshalling.
        /// </summary>
        internal struct GAMMA_BUFFER_WERRROR
        {
            internal CUIDriver_ERROR ErrorInfo;
            internal uint dwDevice;
            internal GAMMA_BUFFER Gamma;
        }
        public enum GAMUT_COMPRESSION
        {
            Relative = 0,
            Perceptual
        }
        /// <summary>
        /// ColorometricAccurate is 0, GlobalBending 1 and ContentAdaptive 2, numbered by
        /// declaration order.
        /// </summary>
        public enum GAMUT_EXPANSION
        {
            ColorometricAccurate = 0,   // Default setting CEA861-D Standard.
            GlobalBending,               // Least visual artifacts, some works needed.
            ContentAdaptive               // Best colorimetry limited by content.
        }
        /// <summary>
        /// Luma is 0 and LumaAndChroma is 1.
        /// </summary>
        public enum MEDIA_NOISE_REDUCTION
        {
            Luma = 0,           // High, Medium, Low, Off - 4
            LumaAndChroma       // High, Medium, Low, Off - 4. 
        }
        /// <summary>
        /// Vista 0, Win7 1 and Win8 2 match the minor version numbers those releases report under
        /// major version 6 (6.0, 6.1, 6.2), the value held in OS_LH_MAJOR_VERSION.
        /// </summary>
        public enum OS_MINOR_VERSIONS
        {
            Vista = 0,
            Win7,
            Win8
        }
        /// <summary>
        /// Both coordinates are private, so POINT carries data only through marshalling; it is 8
        /// bytes.
        /// </summary>
        public struct POINT
        {
            //uint is needed here　since we use now marshalling with arrays and the arrays contain C# uint
            private uint x;
            private uint y;
        }
        /// <summary>
        /// These private enums repeat the rotation bit values 1, 2 and 4 used by the integer
        /// rotation constants; ROTATION_VALUE also has ROTATION_0 = 0.
        /// </summary>
        private enum ROTATION_MASK
        {
            ROTATION_MASK_90  = 0x0001,
            ROTATION_MASK_180 = 0x0002,
            ROTATION_MASK_270 = 0x0004
        }
        private enum ROTATION_VALUE
        {
            ROTATION_0 = 0x0000,
            ROTATION_90 = 0x0001,
            ROTATION_180 = 0x0002,
            ROTATION_270 = 0x0004
        }
        /// <summary>
        /// Consecutive values 1 to 4, not bits: ADVISE_CFG (3) equals VALIDATE_CFG | VALIDATE_MODE.
        /// </summary>
        public enum VAL_ADV_CFG_MODE_OPERATION
        {
            VALIDATE_CFG = 0x01,
            VALIDATE_MODE = 0x02,
            ADVISE_CFG = 0x03,
            ADVISE_MODE = 0x04
        }
       	/// <summary>
       	/// SINGLE_DISPLAY to EXTENDED_DESKTOP are 1 to 4, the numbers GetOpModeDisplayString turns
       	/// into names. MAX_OPMODE (5) is one past them.
       	/// </summary>
       	public enum eViewTypeUI
        {
            UNKNOWN = 0,
            SINGLE_DISPLAY,          // Alone in our lives
            TWIN_MODE,
            CLONE_MODE,
            EXTENDED_DESKTOP,
            MAX_OPMODE
        }
        /// <summary>
        /// 224 bytes: six 4-byte flags and masks, then ten 20-byte CUI_MEDIA_DATA blocks. Each flag
        /// is followed by its Def counterpart.
        /// </summary>
        public struct videoColor
        {
            public Int32 bProcess;
            public uint u32Supported;
            public Int32 bEnableAlways;
            public Int32 bEnableAlwaysDef;
            public Int32 bTotalColorCorrection;
            public Int32 bTotalColorCorrectionDef;
            public CUI_MEDIA_DATA Hue;
            public CUI_MEDIA_DATA Saturation;
            public CUI_MEDIA_DATA Contrast;
            public CUI_MEDIA_DATA Brightness;
            public CUI_MEDIA_DATA Red;
            public CUI_MEDIA_DATA Green;
            public CUI_MEDIA_DATA Blue;
            public CUI_MEDIA_DATA Yellow;
            public CUI_MEDIA_DATA Cyan;
            public CUI_MEDIA_DATA Magenta;
        }
        /// <summary>
        /// Ten 4-byte fields, 40 bytes. Each setting is followed by its Def counterpart.
        /// </summary>
        public struct videoGamut
        {
            public Int32 bProcess;
            public uint u32Supported;
            public Int32 bGamutCompression;
            public Int32 bGamutCompressionDef;
            public Int32 bGamutExpansion;
            public Int32 bGamutExpansionDef;
            public uint uiGamutCompression;
            public uint uiGamutCompressionDef;
            public uint uiGamutExpansion;
            public uint uiGamutExpansionDef;
        }
        /// <summary>
        /// 160 bytes: twenty 4-byte flags and types, each paired with its Def counterpart, then
        /// four 20-byte CUI_MEDIA_DATA blocks.
        /// </summary>
        public struct videoQuality
        {
            public Int32 bProcess;
            public uint u32Supported;
            public Int32 bFilmModeDetection;
            public Int32 bEnableFMDDef;
            public Int32 bEnableNoiseReduction;
            public Int32 bEnableNoiseReductionDef;
            public Int32 bEnableDenoiseAutoDetect;
            public Int32 bEnableDenoiseAutoDetectDef;
            public Int32 bEnableSharpness;
            public Int32 bEnableSharpnessDef;
            public Int32 bOptimalSharpness;
            public Int32 bOptimalSharpnessDef;
            public Int32 bSkinToneEnhancement;
            public Int32 bSkinToneEnhancementDef;
            public Int32 bAutoContrastEnhancement;
            public Int32 bAutoContrastEnhancementDef;
            public Int32 bImageStabilization;
            public Int32 bImageStabilizationDef;
            public uint uiNoiseReductionType;
            public uint uiNoiseReductionTypeDef;
            public CUI_MEDIA_DATA Sharpness;
            public CUI_MEDIA_DATA DenoiseLuma;
            public CUI_MEDIA_DATA DenoiseLumaAndChroma;
            public CUI_MEDIA_DATA SkinTone;
        }
        /// <summary>
        /// 76 bytes: four 4-byte fields, then three 20-byte CUI_MEDIA_DATA blocks.
        /// </summary>
        public struct videoScaling
        {
            public Int32 bProcess;
            public uint u32Supported;
            public Int32 bEnableNLAS;
            public Int32 bEnableNLASDef;
            public CUI_MEDIA_DATA VerticalCrop;
            public CUI_MEDIA_DATA HLinearRegion;
            public CUI_MEDIA_DATA NonLinearCrop;
        }
    }
}
