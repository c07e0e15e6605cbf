/*
 * Holds one display path, meaning a target device, source id, ordinal, mode info type, current and
 * optimal modes and an on-screen rectangle, and copies it into a COM path structure. The Current*
 * properties are pass-throughs to fields of currentMode, so reads and writes through them change
 * the mode object itself. DeepCopy gives an independent object graph; the topology's swapPaths
 * relies on it so that swapped paths share no mode or position objects.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace ServiceLibrary
{
    /// <summary>
    /// DeepCopy uses BinaryFormatter, which needs this attribute, and every type reachable from the
    /// fields must also be serializable or Serialize throws.
    /// </summary>
    [Serializable]
    public class CPathInfo
    {
        public CDevice TargetDevice;
        uint u32SourceID;
        Imp_Ordinal eImpOrdinal;
        ModeInfoType eModeInfoType;
        public CThreePipe_CMode currentMode;
        public CThreePipe_COptimalMode optimalMode;
        public CRectangle Position;

        public uint U32SourceID
        {
            get { return u32SourceID; }
            set { u32SourceID = value; }
        }

        public Imp_Ordinal EImpOrdinal
        {
            get 
            {
                return eImpOrdinal;
            }
            set
            {
                eImpOrdinal = value;
            }
        }
        public ModeInfoType EModeInfoType
        {
            get
            {
                return eModeInfoType;
            }
            set
            {
                eModeInfoType = value;
            }
        }

        /// <summary>
        /// Like the other Current* wrappers, this dereferences currentMode directly, so it throws
        /// if currentMode has been set to null.
        /// </summary>
        public ushort CurrentRotation
        {
            get { return this.currentMode.U16Rotation; }
            set { this.currentMode.U16Rotation = value; }
        }

        public ushort CurrentHzRes
        {
            get { return this.currentMode.U16HzRes; }
            set { this.currentMode.U16HzRes = value; }
        }

        public ushort CurrentVtRes
        {
            get { return this.currentMode.U16VtRes; }
            set { this.currentMode.U16VtRes = value; }
        }

        public ushort CurrentRefreshRate
        {
            get { return this.currentMode.U16RefreshRate; }
            set { this.currentMode.U16RefreshRate = value; }
        }

        public Boolean CurrentInterlacedFlag
        {
            get { return this.currentMode.BInterlaceFlag; }
            set { this.currentMode.BInterlaceFlag = value; }
        }

        public ushort CurrentCompensation
        {
            get { return this.currentMode.compensationArgs.U16Compensation; }
            set { this.currentMode.compensationArgs.U16Compensation = value; }
        }

        /// <summary>
        /// All four reference members are created here so that the wrappers and AssignToCOMPathInfo
        /// can use them without null checks on a new instance.
        /// </summary>
        public CPathInfo()
        {
            currentMode = new CThreePipe_CMode();
            Position = new CRectangle();
            TargetDevice = new CDevice();
            optimalMode = new CThreePipe_COptimalMode();
        }

        public static T DeepCopy<T>(T obj)
        {
            object retval = null;
            using (MemoryStream ms = new MemoryStream())
            {
                BinaryFormatter bf = new BinaryFormatter();
                // The stream is rewound to position 0 after writing because Deserialize reads from
                // the current position, which would otherwise be the end of the data.
                bf.Serialize(ms, obj);
                ms.Position = 0;
                retval = bf.Deserialize(ms);
                ms.Close();
            }
            return (T)retval;
        }

        /// <summary>
        /// The enum casts keep the numeric value, so each local ordinal and mode-info value must
        /// equal its COM counterpart. Position and TargetDevice are used without null checks; only
        /// currentMode is checked.
        /// </summary>
        public void AssignToCOMPathInfo(ref IGFXDEVLib.CUI_PATH_INFO COMPath)
        {
            COMPath.dwTargetId = TargetDevice.U32DeviceID;
            COMPath.dwSourceId = u32SourceID;
            COMPath.eImpOrdinal = (IGFXDEVLib.CUI_IMP_ORDINAL)EImpOrdinal;
            COMPath.eModeInfoType = (IGFXDEVLib.CUI_MODE_INFO_TYPE)EModeInfoType;
            COMPath.iBottom = Position.IBottom;
            COMPath.iLeft = Position.ILeft;
            COMPath.iRight = Position.IRight;
            COMPath.iTop = Position.ITop;

            if(null != currentMode)
            {
                currentMode.AssignToCOMMode(ref COMPath.modeInfo);
            }

            // This runs after AssignToCOMMode, so for TV targets these five fields overwrite
            // whatever the mode copy wrote there; the HDTV flag becomes 1 or 0.
            if (TargetDevice.IsTV() && null != currentMode)
            {
                COMPath.modeInfo.bIsHDTVFormat = Convert.ToInt32(currentMode.TVParam.bIsHDTV);
                COMPath.modeInfo.dwOverScanX = currentMode.TVParam.u32OverScanX;
                COMPath.modeInfo.dwOverScanY = currentMode.TVParam.u32OverScanY;
                COMPath.modeInfo.dwSupportedTVFormats = currentMode.TVParam.u32SupportedTVFormats;
                COMPath.modeInfo.tvFormats.dwCurrentTVFormat = currentMode.TVParam.u32TVFormat;
            }
        }
    }
}
