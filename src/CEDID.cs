/*
 * Reads a display's 128-byte EDID base block from the graphics driver and decodes it into monitor
 * properties and display modes. GetEDIDBlock asks IgfxDev for the block matching a
 * CEDID_V1_Block's device ID and block number. It copies the bytes section by section into that
 * block's CEDID_V1_Mapping and records the driver-reported version. The CEDID_V1_Block methods
 * then read those stored bytes to produce an ID string, a descriptor name, a registry name, gamma,
 * size in inches, power-saving flags and mode lists. Almost every decoder returns an empty or zero
 * result unless the high byte of u16EDIDVersion is nonzero, or exactly 1, so GetEDIDBlock has to
 * succeed before them.
 */
using System;
using System.Runtime.InteropServices;

namespace ServiceLibrary
{
    /// <summary>
    /// CEDID has no instance fields, only constants, nested types and GetEDIDBlock, so a single
    /// instance can fill any number of CEDID_V1_Block objects.
    /// </summary>
    public class CEDID
    {
        private const byte DDC2 = 0x2;

        #region "Constant variable definition"
        /// <summary>
        /// Compared with EDIDVersion(), which is the high byte of u16EDIDVersion. A stored 0x0103
        /// therefore matches VERSION_1. The nested CEDID_V1_Block can read these private constants
        /// because it is declared inside CEDID.
        /// </summary>
        private const ushort VERSION_1 = 0x1;
        private const ushort VERSION_2 = 0x2;
        private const byte SERIALNUMOFFSET = 0x4;
        private const byte V2MONITORTYPEOFFSET = 0x1;
        private const byte V1MONITORTYPEOFFSET = 0x0;
        private const byte V1SERIALNUMBERLENGTH = 0x4;
        private const byte V2SERIALNUMBERLENGTH = 0x10;
        private const byte V2GAMMAOFFSET = 0x1;
        /// <summary>
        /// The V1 gamma, V1 horizontal, vertical and V1 DPMS offsets index byEDID_BasicParams at 3,
        /// 1, 2 and 4 respectively.
        /// </summary>
        private const byte V1GAMMAOFFSET = 0x3;
        private const byte V2HORIZDIMOFFSET = 0x0;
        private const byte V1HORIZDIMOFFSET = 0x1;
        private const byte VERTDIMOFFSET = 0x2;
        private const byte V1_DPMSOFFSET = 0x4;
        private const byte V2_DPMSOFFSET = 0x2;
        /// <summary>
        /// Centimetres per inch; GetDisplaySize divides the stored centimetre sizes by it.
        /// </summary>
        private const double CMTOINCHESCONVERSIONFACTOR = 2.54;
        private const byte NUMBITSINBYTE = 0x8;
        /// <summary>
        /// Three established-timing bytes and eight two-byte standard-timing slots; these bound the
        /// first two loops in GetEDIDModes.
        /// </summary>
        private const byte NUMESTABLISHEDRATES = 0x3;
        private const byte NUMSTDRATES = 0x8;
        /// <summary>
        /// Multipliers from horizontal to vertical resolution, e.g. 1280 * 0.75 = 960 for aspect
        /// code 1.
        /// </summary>
        private const double ASPECT_RATIO3_4 = 0.75;
        private const double ASPECT_RATIO4_5 = 0.8;
        private const double ASPECT_RATIO9_16 = 0.5625;
        private const double ASPECT_RATIO10_16 = 0.625;
        /// <summary>
        /// A standard-timing slot whose first byte is 0 or 1 is skipped as empty. The value 0 also
        /// serves as aspect-ratio code 0 in the switch.
        /// </summary>
        private const byte UNUSED_CODE_CLV = 0;
        private const byte UNUSED_CODE = 0x1;
        private const byte ASPECTRATIOOFFSET = 0x6;
        /// <summary>
        /// Standard timings decode as width = (first byte + 31) * 8 and refresh = (second byte
        /// &amp; 0x3F) + 60. For bytes 0xD1 0xC0 that gives (209 + 31) * 8 = 1920 wide at 60 Hz,
        /// and aspect code 3 makes it 1080 high.
        /// </summary>
        private const byte REFRESHRATEOFFSET = 0x3C;
        private const byte PIXELINCREMENTS = 0x8;
        private const byte PIXELOFFSET = 0x1F;
        /// <summary>
        /// Bit 7 of byEDID_BasicParams[0]; IsDigitalDisplayType reports true when it is set.
        /// </summary>
        private const byte DIGITAL_INPUT = 0x80;
        private const byte DIGITAL_TYPE = 0x1;
        private const byte ANALOG_TYPE = 0x0;
        /// <summary>
        /// Each standard-timing slot spans two bytes, so the slot index advances by two.
        /// </summary>
        private const byte NEXTRATEOFFSET = 0x2;
        /// <summary>
        /// Bits 7, 6 and 5 of byEDID_BasicParams[4]; each one maps to one DisplayCapabilityFlagBit
        /// value.
        /// </summary>
        private const byte DPMS_STANDBY = 0x80;
        private const byte DPMS_SUSPEND = 0x40;
        private const byte DPMS_ACTIVEMODE = 0x20;
        private const byte MODEMASK = 0x80;
        private const byte TOTALBYTESWITHMODESINFO = 0xB;
        /// <summary>
        /// Keeps the low six bits of a standard timing's second byte, i.e. refresh minus 60.
        /// </summary>
        private const byte MASKTODECODESREFRESHRATE = 0x3F;
        private const uint INVALIDSERIALNUMBERMASK = 0x01010101;
        /// <summary>
        /// Four 18-byte descriptors fill the 72-byte detailed-rates array.
        /// </summary>
        private const byte NUMDETAILEDRATES = 0x04;
        #endregion


        /// <summary>
        /// Returns false and leaves EDIDData untouched when no IgfxDev instance exists or the
        /// driver call fails. Otherwise it overwrites EdidBlock in place and marks the block
        /// initialized. The device comes from EDIDData.DsiplayDev and the block number from
        /// U32EDIDBlock, so both must be set first.
        /// </summary>
        public bool GetEDIDBlock(ref CEDID_V1_Block EDIDData)
        {
            bool br = false;

            Utils.CUI_EDID_V1 eEDID = new Utils.CUI_EDID_V1();
            eEDID.Init();
            ServiceLibrary.IgfxDev igfx = ServiceLibrary.IgfxDev.GetDevInstance();
            if (igfx != null)
            {
                eEDID.dwDevice = EDIDData.DsiplayDev.U32DeviceID;
                eEDID.dwEDIDBlock = EDIDData.U32EDIDBlock;
               
                // The request passes through an object reference by ref. The result is read back
                // from that reference, because GetDeviceData may put a different object into it.
                object buffer = eEDID;

                if (igfx.GetDeviceData(Utils.gEDID, ref buffer))
               {
                    uint i;
                    eEDID = (Utils.CUI_EDID_V1)buffer;
                    // The section sizes 8, 10, 2, 5, 10, 3, 16 and 72, plus the two single bytes,
                    // add up to 128. They match the mapping's array sizes. Copying element by
                    // element keeps the mapping's own arrays, whose lengths marshaling depends on.
                    for (i = 0; i < 8; i++)
                    {
                       EDIDData.EdidBlock.byEDID_Header[i] =  eEDID.Edid.ucEDID_Header[i];
                    }
                    for (i = 0; i < 10; i++)
                    {
                        EDIDData.EdidBlock.byEDID_ProductInfo[i] = eEDID.Edid.ucEDID_ProductInfo[i];
                    }
                    for (i = 0; i < 2; i++)
                    {
                        EDIDData.EdidBlock.byEDID_EDIDVersion[i] = eEDID.Edid.ucEDID_EDIDVersion[i];
                    }
                    for (i = 0; i < 5; i++)
                    {
                        EDIDData.EdidBlock.byEDID_BasicParams[i] = eEDID.Edid.ucEDID_BasicParams[i];
                    }
                    for (i = 0; i < 10; i++)
                    {
                        EDIDData.EdidBlock.byEDID_ColorChars[i] = eEDID.Edid.ucEDID_ColorChars[i];
                    }
                    for (i = 0; i < 3; i++)
                    {
                         EDIDData.EdidBlock.byEDID_EstablishedRates[i] = eEDID.Edid.ucEDID_EstablishedRates[i];
                    }
                    for (i = 0; i < 16; i++)
                    {
                        EDIDData.EdidBlock.byEDID_StandardRates[i] = eEDID.Edid.ucEDID_StandardRates[i];
                    }
                    for (i = 0; i < 72; i++)
                    {
                        EDIDData.EdidBlock.byEDID_DetailedRates[i] = eEDID.Edid.ucEDID_DetailedRates[i];
                    }
                    EDIDData.EdidBlock.byEDID_ExtensionFlag = eEDID.Edid.ucEDID_ExtensionFlag;
                    EDIDData.EdidBlock.byEDID_Checksum = eEDID.Edid.ucEDID_Checksum;

                    // The version comes from the driver's reply, not from the copied version
                    // bytes. Only its high byte is read later, by EDIDVersion.
                    EDIDData.u16EDIDVersion = eEDID.EDIDVersion;
                    // Only IsDigitalDisplayType checks this flag; the other decoders gate on
                    // EDIDVersion instead.
                    EDIDData.bInitialized = true;
                    br = true;
                }
            }
            return br;
        }

        /// <summary>
        /// The sequential layout plus the ByValArray sizes flatten the fields in declaration order.
        /// That order is header, product info, version, basic parameters, colour, established,
        /// standard, detailed, extension flag and checksum, for 128 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class CEDID_V1_Mapping
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] byEDID_Header = new byte[8];
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            public byte[] byEDID_ProductInfo = new byte[10];
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] byEDID_EDIDVersion = new byte[2];
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
            public byte[] byEDID_BasicParams = new byte[5];
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            public byte[] byEDID_ColorChars = new byte[10];
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] byEDID_EstablishedRates = new byte[3];
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] byEDID_StandardRates = new byte[16];
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 72)]
            public byte[] byEDID_DetailedRates = new byte[72];
            public byte byEDID_ExtensionFlag = 0;
            public byte byEDID_Checksum = 0;

           

            /// <summary>
            /// Zeroes each array in place rather than replacing it, so the lengths the marshaling
            /// sizes rely on stay intact.
            /// </summary>
            public void Clear()
            {
                Array.Clear(byEDID_Header, 0, byEDID_Header.Length);
                Array.Clear(byEDID_ProductInfo, 0, byEDID_ProductInfo.Length);
                Array.Clear(byEDID_EDIDVersion, 0, byEDID_EDIDVersion.Length);
                Array.Clear(byEDID_BasicParams, 0, byEDID_BasicParams.Length);
                Array.Clear(byEDID_ColorChars, 0, byEDID_ColorChars.Length);
                Array.Clear(byEDID_EstablishedRates, 0, byEDID_EstablishedRates.Length);
                Array.Clear(byEDID_StandardRates, 0, byEDID_StandardRates.Length);
                Array.Clear(byEDID_DetailedRates, 0, byEDID_DetailedRates.Length);
                byEDID_ExtensionFlag = 0;
                byEDID_Checksum = 0;
            }
        }

        /// <summary>
        /// Holds one fetched EDID block and decodes it. Its methods read only EdidBlock and
        /// u16EDIDVersion, and they give empty, zero or false results until GetEDIDBlock has filled
        /// them. One exception is the second GetEDIDModes overload, which queries the driver
        /// directly.
        /// </summary>
        public class CEDID_V1_Block
        {
            // About this class - It provides access to information stored in EDID version 1.
            private uint
                u32EDIDBlock; // Some displays support EDID Blocks that allow upto 256 EDID blocks to be supported

            /// <summary>
            /// Filled from the driver by GetEDIDBlock; the high byte is the EDID version that the
            /// decoders test.
            /// </summary>
            public ushort u16EDIDVersion;
            /// <summary>
            /// Set only by GetEDIDBlock; Clear does not reset it.
            /// </summary>
            internal bool bInitialized;

            public uint U32EDIDBlock
            {
                get { return u32EDIDBlock; }
                set { u32EDIDBlock = value; }
            }

            /// <summary>
            /// After Clear, EDIDVersion() is 0, so the version-gated decoders return empty results.
            /// IsDigitalDisplayType, which still sees bInitialized, reads the zeroed byte and
            /// returns false.
            /// </summary>
            public void Clear()
            {
                EdidBlock.Clear();
                u16EDIDVersion = 0;
            }

            /// <summary>
            /// Takes the high byte of u16EDIDVersion, e.g. 0x0103 gives 1.
            /// </summary>
            private ushort EDIDVersion()
            {
                return ((ushort) ((u16EDIDVersion & 0xFF00) >> 8));
            }

            /// <summary>
            /// Unlike EDIDVersion, this reads the second version byte from the copied block itself.
            /// The standard-timing decode uses it to choose the meaning of aspect code 0.
            /// </summary>
            private ushort EDIDRevision()
            {
                return EdidBlock.byEDID_EDIDVersion[1];
            }

            /// <summary>
            /// False until GetEDIDBlock has succeeded, then true when bit 7 of the first
            /// basic-parameter byte is set.
            /// </summary>
            public Boolean IsDigitalDisplayType()
            {
                Boolean isEdidDigital = false;
                if (bInitialized)
                {
                    byte byteData = EdidBlock.byEDID_BasicParams[0];
                    if ((byteData & DIGITAL_INPUT) != 0)
                    {
                        // Display is Digital
                        isEdidDigital = true;
                    }
                }
                return isEdidDigital;
            }

            /// <summary>
            /// Builds a three-letter, four-hex-digit string from the first four product-info bytes.
            /// It returns an empty string while the version is 0. GetName uses the result as a key
            /// name, and MonitorName falls back to it.
            /// </summary>
            public String MonitorSerial()
            {
                String Serial = "";
                if (0 != EDIDVersion())
                {
                    ushort word = 0;
                    ushort temWord = 0;
                    byte bbyte = 0;
                    word = Utils.MakeWord(EdidBlock.byEDID_ProductInfo[1], EdidBlock.byEDID_ProductInfo[0]);
                    // The word is shifted left once before the loop and by five after each letter.
                    // Each pass therefore reads the next five-bit field through GetBits.
                    word = (ushort) (word << 1);
                    for (int i = 0; i < 3; i++)
                    {
                        bbyte = (byte) (Utils.GetBits(word, 15, 5));
                        // A field value of 1 gives 'A', 2 gives 'B', and so on. A value of 0
                        // yields the character just before 'A'.
                        String bString = new string((char) ('A' + (bbyte - 1)), 1);
                        Serial = Serial + bString;
                        word = (ushort) (word << 5);
                    }
                    temWord = Utils.MakeWord(EdidBlock.byEDID_ProductInfo[2], EdidBlock.byEDID_ProductInfo[3]);
                    // The second pair of bytes is appended as four uppercase hex digits, so 0x1A2
                    // becomes "01A2".
                    Serial = Serial + temWord.ToString("X4");
                }
                return Serial;
            }

            /// <summary>
            /// Looks for the first of the four 18-byte descriptors that starts with two zero bytes
            /// and has tag 0xFC. It reads the text from that descriptor, or falls back to
            /// MonitorSerial when none matches. It returns an empty string while the version is 0.
            /// </summary>
            public String MonitorName()
            {
                String Name = "";
                if (0 != EDIDVersion())
                {
                    int Index2 = 0;
                    int Index1 = 0;
                    bool FirstSerialDescriptorFound = false;
                    for (Index1 = 0; Index1 < 72; Index1 += 18)
                    {
                        // After a break, Index1 holds the matching descriptor's offset (0, 18, 36
                        // or 54), which the text loop below builds on.
                        if ((0 == EdidBlock.byEDID_DetailedRates[Index1 + 0]) &&
                            (0 == EdidBlock.byEDID_DetailedRates[Index1 + 1]) &&
                            (0xfC == EdidBlock.byEDID_DetailedRates[Index1 + 3]))
                        {
                            FirstSerialDescriptorFound = true;
                            break;
                        }
                    }
                    if (FirstSerialDescriptorFound)
                    {
                        // Up to 13 characters are read starting at byte 5 of the descriptor. The
                        // loop stops at the first control character, so text padded with 0x0A ends
                        // there.
                        for (Index2 = 0; Index2 < 13; Index2++)
                        {
                            char Temp = (char) EdidBlock.byEDID_DetailedRates[Index1 + 5 + Index2];
                            if (Temp < ' ')
                            {
                                break;
                            }

                            String bString = new string(Temp, 1);
                            Name = Name + bString;
                        }
                    }
                    else
                    {
                        // No name descriptor was found, so the ID string from MonitorSerial stands
                        // in as the name.
                        Name += MonitorSerial();
                    }
                }
                return Name;
            }

            /// <summary>
            /// Looks up the monitor's DeviceDesc under HKLM
            /// System\CurrentControlSet\Enum\Display\&lt;MonitorSerial()&gt;, in the first subkey.
            /// Parentheses in it become spaces. It returns an empty string for versions other than
            /// 1 or when a key is missing. A missing DeviceDesc value makes the result null. Any
            /// exception, including an empty subkey list, ends the lookup and returns whatever name
            /// held at that moment.
            /// </summary>
            public String GetName()
            {
                String name = "";
                if (VERSION_1 == EDIDVersion())
                {
                    try
                    {
                        string path = @"System\CurrentControlSet\Enum\Display\";
                        path += MonitorSerial();

                        Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(path);
                        if (null != regKey)
                        {
                            String[] subKeys = regKey.GetSubKeyNames();
                            // The parent key is closed before the child is opened. If the parent
                            // has no subkeys, subKeys[0] throws, and the catch below absorbs it.
                            regKey.Close();

                            path += @"\";
                            regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(path + subKeys[0]);
                            if (null != regKey)
                            {
                                name = (string) regKey.GetValue("DeviceDesc");
                                regKey.Close();
                                // On Vista the stored value goes through ExtractNameFromRegKey,
                                // which keeps only the text after the ';'. A null name makes that
                                // call throw, and the catch absorbs it, so null is returned.
                                if (Utils.IsRunningOnVista())
                                {
                                    name = ExtractNameFromRegKey(name);
                                }

                                // Each parenthesis is replaced by a space, so "Panel (A)" becomes
                                // "Panel  A ".
                                if (null != name)
                                {
                                    if (name.Contains("("))
                                    {
                                        name = name.Replace("(", " ");
                                    }
                                    if (name.Contains(")"))
                                    {
                                        name = name.Replace(")", " ");
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                return name;
            }

            private string ExtractNameFromRegKey(String Name)
            {
                string FriendlyName = "";

                int LenString = Name.Length;
                // Locate the ';' following the second occurence of '%%' in the Name
                int Index = 0;
                while (Index < LenString)
                {
                    if ('@' == Name[Index])
                    {
                        break;
                    }
                    Index++;
                }
                Index++; // @
                while (Index < LenString)
                {
                    if ('%' == Name[Index])
                    {
                        break;
                    }
                    Index++;
                }
                Index++; // % 1st
                while (Index < LenString)
                {
                    if ('%' == Name[Index])
                    {
                        break;
                    }
                    Index++;
                }

                Index++; // % 2nd
                while (Index < LenString)
                {
                    if (';' == Name[Index])
                    {
                        break;
                    }
                    Index++;
                }
                Index++; // ; @
                FriendlyName = Name.Substring(Index);
                return FriendlyName;
            }

            /// <summary>
            /// Reads byEDID_BasicParams[3] as (value + 100) / 100, so 120 gives 2.2. It returns 0.0
            /// unless the version is 1.
            /// </summary>
            public double GetGamma()
            {
                double Gamma = 0.0;
                if (VERSION_1 == EDIDVersion())
                {
                    byte byteData = EdidBlock.byEDID_BasicParams[(V1GAMMAOFFSET)];
                    Gamma = (byteData + 100.0)/100.0;
                }
                return Gamma;
            }

            /// <summary>
            /// Converts the centimetre sizes in byEDID_BasicParams[1] and [2] to inches, e.g. 52 cm
            /// gives about 20.47 in. Note that the vertical value comes first in the parameter
            /// list. It returns false, leaving both outputs unchanged, unless the version is 1. A
            /// zero byte yields 0.0.
            /// </summary>
            public Boolean GetDisplaySize(ref double dVertical, ref double dHorizontal)
            {
                Boolean Retval = false;
                if (VERSION_1 == EDIDVersion())
                {
                    ushort maxsize = 0;
                    maxsize = EdidBlock.byEDID_BasicParams[(V1HORIZDIMOFFSET)];
                    dHorizontal = maxsize/CMTOINCHESCONVERSIONFACTOR;

                    maxsize = EdidBlock.byEDID_BasicParams[(VERTDIMOFFSET)];
                    dVertical = maxsize/CMTOINCHESCONVERSIONFACTOR;
                    Retval = true;
                }
                return Retval;
            }

            /// <summary>
            /// ORs one flag into the result for each DPMS bit set in byEDID_BasicParams[4]; 0xE0
            /// sets all three. It returns 0 unless the version is 1.
            /// </summary>
            public uint GetDisplayCapabilities()
            {
                uint DisplayCapabilities = 0;
                byte byteData = 0;
                if (VERSION_1 == EDIDVersion())
                {
                    byteData = EdidBlock.byEDID_BasicParams[(V1_DPMSOFFSET)];
                    if ((byteData & DPMS_STANDBY) != 0)
                    {
                        // Display is DPMS Standby
                        DisplayCapabilities |= (uint) DisplayCapabilityFlagBit.DisplayTypeDpmsStandby;
                    }
                    if ((byteData & DPMS_SUSPEND) != 0)
                    {
                        // Display is DPMS Suspend
                        DisplayCapabilities |= (uint) DisplayCapabilityFlagBit.DisplayTypeDpmsSuspend;
                    }
                    if ((byteData & DPMS_ACTIVEMODE) != 0)
                    {
                        // Display is DPMS Active OFF
                        DisplayCapabilities |= (uint) DisplayCapabilityFlagBit.DisplayTypeDpmsActiveOff;
                    }
                }
                return DisplayCapabilities;
            }

            /// <summary>
            /// Width and height are always written from the descriptor. The refresh rate is set,
            /// and true returned, only when both totals and the pixel clock are nonzero; otherwise
            /// the refresh stays 0.
            /// </summary>
            private Boolean GetModeFromDTDMode(Utils.DTDMODE DTDMode, ref ushort u16Height, ref ushort u16Width,
                                               ref ushort u16RRate)
            {
                Boolean bSuccess = false;
                u16Width = DTDMode.GetActiveWidth();
                u16Height = DTDMode.GetActiveHeight();
                ushort u16TotalW = DTDMode.GetTotalWidth();
                ushort u16TotalH = DTDMode.GetTotalHeight();
                u16RRate = 0;
                double dRRate = 0.0;
                if (0 != DTDMode.GetTotalWidth() && 0 != DTDMode.GetTotalHeight() && 0 != DTDMode.wPixelClock)
                {
                    dRRate = DTDMode.GetRefreshRate();
                    // Convert.ToUInt16 rounds to the nearest integer, so 59.94 becomes 60. A value
                    // beyond the ushort range throws OverflowException.
                    u16RRate = Convert.ToUInt16(dRRate);
                    bSuccess = true;
                }
                return bSuccess;
            }

            /// <summary>
            /// Appends the block's established, standard and detailed modes to VidModeList, then
            /// sorts the whole list by horizontal resolution. The returned total includes any
            /// entries the list held before the call. Only detailed modes are checked for
            /// duplicates before they are added.
            /// </summary>
            public uint GetEDIDModes(CDisplayConfig.CModeList VidModeList)
            {
                // This is the preferred implementation of GetEDIDModes returning CModeList as opposed to CEdidModeList

                const byte XResMask = 0x80;
                // Read Established timings
                uint NumModes = 0;
                byte readByteData;
                int Cnt = 0;

                switch (EDIDVersion())
                {
                    case VERSION_1:
                        ushort indx = 0;
                        ushort uIndx1;
                        ushort uIndx2;
                        CMode tmpMode;
                        // There are 3 bytes of established timing data
                        for (indx = 0; indx < NUMESTABLISHEDRATES; indx++)
                        {
                            // The mask starts at bit 7 and shifts right, so bit 7 of established
                            // byte n maps to table entry n*8. Byte 0 value 0x21 therefore adds
                            // entries 2 and 7: 640x480 at 60 and 800x600 at 60.
                            readByteData = XResMask;
                            uIndx1 = (ushort) (indx*NUMBITSINBYTE);
                            for (uIndx2 = 0; uIndx2 < NUMBITSINBYTE; uIndx2++)
                            {
                                if (0 != (EdidBlock.byEDID_EstablishedRates[indx] & readByteData))
                                {
                                    // Set modes corresponding to bit set to non-zero
                                    tmpMode = new CMode(CEDID.CEstablishedRates.EdidV1Modes[uIndx2 + uIndx1].u16HorzResolution,
                                        CEDID.CEstablishedRates.EdidV1Modes[uIndx2 + uIndx1].u16VertResolution,
                                        CEDID.CEstablishedRates.EdidV1Modes[uIndx2 + uIndx1].u16RefreshRate);
                                    // Add Mode to the list
                                    VidModeList.Modes.Add(tmpMode);
                                    Cnt++;
                                }
                                readByteData >>= 1;
                                // Setting uIndx2 to 8 ends the loop after the first bit of the
                                // third byte, since the increment pushes it to 9. Only entry 16 is
                                // reached, which keeps the index inside the 17-entry table.
                                if (indx == 2)
                                {
                                    // The 24th bit is not used
                                    uIndx2 = 8;
                                }
                            }
                        }// End read EdidBlock.byEDID_EstablishedRates[] for loop

                        //Standard rates
                        uIndx2 = 0;
                        indx = 0;
                        ushort u16StdRate;
                        byte u8AR;
                        CMode tMode;
                        for (indx = 0; indx < NUMSTDRATES; indx++)
                        {
                            // Only the first byte of each pair is tested for the empty codes 0 and
                            // 1; the second byte supplies refresh and aspect.
                            u16StdRate = EdidBlock.byEDID_StandardRates[(uIndx2)];
                            if (u16StdRate != UNUSED_CODE && u16StdRate != UNUSED_CODE_CLV)
                            {
                                // this is a used timing 
                                tMode = new CMode();

                                // refresh rate : 6 LSbits
                                tMode.U16RefreshRate = (ushort) (EdidBlock.byEDID_StandardRates[(uIndx2 + 1)] & MASKTODECODESREFRESHRATE);
                                tMode.U16RefreshRate += REFRESHRATEOFFSET;
                                //aspect ratio : 2 MSbits
                                u8AR = (byte) (EdidBlock.byEDID_StandardRates[(uIndx2 + 1)] >> 6);
                                // horizontal pixels
                                tMode.U16HzRes = (ushort) ((EdidBlock.byEDID_StandardRates[uIndx2] + PIXELOFFSET)*PIXELINCREMENTS);
                                // The two top bits select the aspect ratio. For 1280 wide, codes
                                // 1, 2 and 3 give 960, 1024 and 720 rows.
                                switch (u8AR)
                                {
                                    case UNUSED_CODE_CLV:
                                        // Code 0 means 1:1 before revision 3 and 16:10 from
                                        // revision 3 on. So 1280 wide gives 1280 or 800 rows.
                                        if ((EDIDRevision()) < 3)
                                        {
                                            tMode.U16VtRes = tMode.U16HzRes;
                                        }
                                        else
                                        {
                                            tMode.U16VtRes = Convert.ToUInt16(tMode.U16HzRes*ASPECT_RATIO10_16);
                                        }
                                        break;
                                    case 1:
                                        tMode.U16VtRes = Convert.ToUInt16(tMode.U16HzRes*ASPECT_RATIO3_4);
                                        break;
                                    case 2:
                                        tMode.U16VtRes = Convert.ToUInt16(tMode.U16HzRes*ASPECT_RATIO4_5);
                                        break;
                                    case 3:
                                        tMode.U16VtRes = Convert.ToUInt16(tMode.U16HzRes*ASPECT_RATIO9_16);
                                        break;
                                }
                                // A mode is added only when all three values are nonzero.
                                if (0 != tMode.U16VtRes && 0 != tMode.U16HzRes && 0 != tMode.U16RefreshRate)
                                {
                                    VidModeList.Modes.Add(tMode);
                                    Cnt++;
                                }
                            }
                            uIndx2 += NEXTRATEOFFSET; // next rate
                        } // end for loop for standard rates

                        //Extended EdidBlock.byEDID_DetailedRates
                        Utils.DTDMODE DTDMode = new Utils.DTDMODE();
                        // One boxed DTDMODE is reused for every descriptor; each pass overwrites
                        // it from the next 18 bytes.
                        object buffer = DTDMode;
                        // Descriptors whose first two bytes are both zero are skipped; those are
                        // the text descriptors MonitorName reads.
                        for (indx = 0; indx < NUMDETAILEDRATES; indx++)
                        {
                            // Check for Null detailed timings
                            if ((0 != EdidBlock.byEDID_DetailedRates[indx*18]) ||
                                (0 != EdidBlock.byEDID_DetailedRates[indx*18 + 1]))
                            {
                                Utils.OffsetByteArrayToStruct(EdidBlock.byEDID_DetailedRates, (ushort) (indx*18), 18,
                                                              ref buffer);
                                DTDMode = (Utils.DTDMODE) buffer;
                                {
                                    // detailed timings
                                    ushort u16Width = 0;
                                    ushort u16Height = 0;
                                    ushort u16RRate = 0;
                                    if (GetModeFromDTDMode(DTDMode, ref u16Height, ref u16Width, ref u16RRate))
                                    {
                                        // A descriptor whose computed refresh rounds to 0 is given
                                        // 60 Hz.
                                        if (u16Height != 0 && u16Width != 0 && u16RRate == 0)
                                            u16RRate = 60;

                                        bool ModeFound = false;
                                        // The match must equal width, height and refresh against
                                        // everything already in the list, including modes from the
                                        // established and standard timings.
                                        ModeFound = VidModeList.Modes.Exists(delegate(CMode mode)
                                                                                 {
                                                                                     return mode.U16RefreshRate ==
                                                                                            u16RRate &&
                                                                                            mode.U16HzRes == u16Width &&
                                                                                            mode.U16VtRes == u16Height;
                                                                                 });

                                        if (!ModeFound)
                                        {
                                            tmpMode = new CMode(u16Width, u16Height, u16RRate);
                                            VidModeList.Modes.Add(tmpMode);
                                            Cnt++;
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    // For version 2 or anything other than 1, the list is left unchanged but is
                    // still sorted and counted below.
                    case VERSION_2:
                        NumModes = 0;
                        break;
                    default:
                        NumModes = 0;
                        break;
                };
                // The comparison uses width only, so entries of equal width have no defined order
                // after the sort.
                VidModeList.Modes.Sort(delegate(CMode Mode1, CMode Mode2)
                                           {
                                               return Mode1.U16HzRes.CompareTo(Mode2.U16HzRes);
                                           });
                // Returns the list's total count, not only the modes added by this call.
                NumModes = (uint) VidModeList.Modes.Count;
                return (NumModes);
            }

            /// <summary>
            /// Ignores the block's timing bytes apart from the version check. It asks the driver
            /// for its parsed mode list for DeviceID and merges each mode into VidModeList, keyed
            /// by resolution, refresh and interlace. The list is left unchanged when no IgfxDev
            /// instance exists or the request fails. The list is sorted by width either way, and
            /// its total count is returned.
            /// </summary>
            public uint GetEDIDModes(ref CDisplayConfig.CEdidModeList VidModeList, uint DeviceID)
            {
                uint NumModes = 0;

                switch (EDIDVersion())
                {
                    case VERSION_1:
                        int Cnt;

                        Utils.CUI_EDID_MODE eEDIDModes = new Utils.CUI_EDID_MODE();

                        ServiceLibrary.IgfxDev igfx = ServiceLibrary.IgfxDev.GetDevInstance();
                        if (igfx != null)
                        {
                            eEDIDModes.dwDevice = DeviceID;
                            object modebuffer = eEDIDModes;
                            if (igfx.GetDeviceData(Utils.gEDIDmodes, ref modebuffer))
                            {
                                eEDIDModes = (Utils.CUI_EDID_MODE) modebuffer;
                                // Read Detailed Block timing modes

                                for (Cnt = 0; Cnt < eEDIDModes.ulNumOfModes; Cnt++)
                                {
                                    {
                                        double DotClkHval;
                                        // Half of HTotal * VTotal is added before dividing so the
                                        // result rounds to the nearest value. The driver's dot clock
                                        // is presumably in hertz, so the quotient comes out near the
                                        // refresh rate in hertz.
                                        double DotClkNumer = eEDIDModes.stEdidModeInfo[Cnt].dwDotClock +
                                                             ((double) eEDIDModes.stEdidModeInfo[Cnt].dwHTotal*eEDIDModes.stEdidModeInfo[Cnt].dwVTotal/2.0);
                                        double DotClkDenom = (double) eEDIDModes.stEdidModeInfo[Cnt].dwHTotal*
                                                             (double) eEDIDModes.stEdidModeInfo[Cnt].dwVTotal;
                                        // When HTotal * VTotal is 0, no division is done, and the
                                        // dot clock plus zero is cast straight to ushort.
                                        // Otherwise, for example, 148,500,000 over 2200 * 1125
                                        // plus the half gives 60.5, which becomes 60 below.
                                        if (DotClkDenom != 0)
                                            DotClkHval = DotClkNumer/DotClkDenom;
                                        else
                                            DotClkHval = (ushort) DotClkNumer;

                                        // The cast drops the fraction left after rounding to two
                                        // places. With the half added above, 59.94 Hz gives 60.
                                        ushort uRefR = (ushort) Math.Round(DotClkHval, 2);
                                        ushort XRes = (ushort) eEDIDModes.stEdidModeInfo[Cnt].dwHActive;
                                        ushort YRes = (ushort) eEDIDModes.stEdidModeInfo[Cnt].dwVActive;
                                        ushort Interlaced = (ushort) eEDIDModes.stEdidModeInfo[Cnt].bInterlaced;


                                        bool ModeFound = false;

                                        // Interlace is part of the key, so the same resolution and
                                        // rate appear twice if the driver reports both scan types.
                                        ModeFound = VidModeList.Modes.Exists(delegate(CEdidMode mode)
                                                                                 {
                                                                                     return
                                                                                         mode.fRefreshRate == uRefR &&
                                                                                         mode.U16HzRes == XRes &&
                                                                                         mode.U16VtRes == YRes &&
                                                                                         mode.BScanrate == Interlaced;
                                                                                 });
                                        if (!ModeFound)
                                        {
                                            var tmpMode = new CEdidMode(XRes, YRes, uRefR, Interlaced);
                                            VidModeList.Modes.Add(tmpMode);
                                        }
                                    }
                                } //for ()
                            }
                        }
                        break;
                    case VERSION_2:
                        NumModes = 0;
                        break;
                    default:
                        NumModes = 0;
                        break;
                };
                // The sort is by width only, so entries of equal width have no defined order after
                // it.
                VidModeList.Modes.Sort(delegate(CEdidMode Mode1, CEdidMode Mode2)
                                           {
                                               return Mode1.U16HzRes.CompareTo(Mode2.U16HzRes);
                                           });
                NumModes = (uint) VidModeList.Modes.Count;
                return (NumModes);
            }


            /// <summary>
            /// This serializes the mapping object. Its sequential layout flattens the arrays in
            /// field order, giving the raw 128-byte block.
            /// </summary>
            public byte[] GetRawEDID()
            {
                // EdidBlock's arrays start zero-filled and Clear zeroes them again, so before
                // GetEDIDBlock succeeds the serialized block holds zeros.
                return Utils.StructToByteArray(EdidBlock);
            }

            /// <summary>
            /// DsiplayDev supplies the device ID that GetEDIDBlock sends to the driver. EdidBlock
            /// is filled in place and is never replaced by the shown code.
            /// </summary>
            public CDevice DsiplayDev = new CDevice();
            public CEDID_V1_Mapping EdidBlock = new CEDID_V1_Mapping();
        }

        /// <summary>
        /// Plain holder for a width, height and refresh triple, used only by the established-timing
        /// table.
        /// </summary>
        internal class CMonitorMode
        {
            public ushort u16HorzResolution;
            public ushort u16VertResolution;
            public ushort u16RefreshRate;

            public CMonitorMode(ushort u16HzRes, ushort u16VtRes, ushort u16RR)
            {
                u16HorzResolution = u16HzRes;
                u16VertResolution = u16VtRes;
                u16RefreshRate = u16RR;
            }
        }

        /// <summary>
        /// Maps established-timing bits to modes for the first GetEDIDModes overload.
        /// </summary>
        internal class CEstablishedRates
        {
            /// <summary>
            /// Index n*8 + k is bit (7 - k) of established byte n. That gives 17 entries: all eight
            /// bits of the first two bytes and only bit 7 of the third.
            /// </summary>
            public static CMonitorMode[] EdidV1Modes = new CMonitorMode[]
                {
                    new CMonitorMode(720, 400, 70), new CMonitorMode(720, 400, 88), new CMonitorMode(640, 480, 60),
                    new CMonitorMode(640, 480, 67), new CMonitorMode(640, 480, 72), new CMonitorMode(640, 480, 75),
                    new CMonitorMode(800, 600, 56), new CMonitorMode(800, 600, 60), new CMonitorMode(800, 600, 72),
                    new CMonitorMode(800, 600, 75), new CMonitorMode(832, 624, 75), new CMonitorMode(1024, 768, 87),
                    new CMonitorMode(1024, 768, 60), new CMonitorMode(1024, 768, 70), new CMonitorMode(1024, 768, 75),
                    new CMonitorMode(1280, 1024, 75), new CMonitorMode(1152, 870, 75)
                };
        }
    }
}
