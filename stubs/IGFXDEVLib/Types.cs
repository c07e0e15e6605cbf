// Stand-in for the graphics driver's COM type library (IGFXDEVLib): the enums and structs that
// ServiceLibrary names, with the fields it uses. Not the driver's own definitions.
namespace IGFXDEVLib
{
    /// <summary>
    /// Keeps the numbers of ServiceLibrary.Imp_Ordinal.
    /// </summary>
    public enum CUI_IMP_ORDINAL
    {
        CUI_IMP_ORDINAL_INVALID,
        CUI_IMP_ORDINAL_PRIMARY,
        CUI_IMP_ORDINAL_SECONDARY,
        CUI_IMP_ORDINAL_THIRD,
        CUI_IMP_ORDINAL_MAX
    }

    /// <summary>
    /// Keeps the numbers of ServiceLibrary.ModeInfoType.
    /// </summary>
    public enum CUI_MODE_INFO_TYPE
    {
        CUI_MODE_NOT_PINNED,
        CUI_MODE_PINNED,
        CUI_MODE_LIST_NUM_QUERIED,
        CUI_MODE_LIST_DETAILS_QUERIED,
        CUI_MAX_MODE_INFO_TYPE
    }

    public enum _CUI_SCAN_LINE_ORDER
    {
        CUI_SCAN_LINE_ORDER_UNINITIALIZED,
        CUI_SCAN_LINE_ORDER_PROGRESSIVE,
        CUI_SCAN_LINE_ORDER_INTERLACED
    }

    public enum CUI_VAL_ADV_CFG_MODE_OPERATION
    {
        CUI_VAL_ADV_VALIDATE = 1,
        CUI_VAL_ADV_ADVICE_MODE = 2
    }

    public struct CUI_COMPENSATION
    {
        public ushort wCompensation;
        public ushort wCustomX;
        public ushort wCustomY;
    }

    public struct CUI_SYSTEM_COMPENSATION
    {
        public CUI_COMPENSATION stCurrentCompensation;
        public CUI_COMPENSATION stCompensationCaps;
    }

    public struct CUI_TV_FORMATS
    {
        public uint dwCurrentTVFormat;
    }

    public struct CUI_MODE_INFO
    {
        public ushort wSourceX;
        public ushort wSourceY;
        public ushort wRefreshRate;
        public ushort wColorBPP;
        public ushort wRotation;
        public _CUI_SCAN_LINE_ORDER bIsProgressive;
        public CUI_SYSTEM_COMPENSATION systemCompensation;
        public CUI_COMPENSATION stPreferredCompensation;
        public int bIsHDTVFormat;
        public uint dwOverScanX;
        public uint dwOverScanY;
        public uint dwSupportedTVFormats;
        public CUI_TV_FORMATS tvFormats;
    }

    public struct CUI_PATH_INFO
    {
        public uint dwSourceId;
        public uint dwTargetId;
        public CUI_IMP_ORDINAL eImpOrdinal;
        public CUI_MODE_INFO_TYPE eModeInfoType;
        public int iLeft;
        public int iRight;
        public int iTop;
        public int iBottom;
        public CUI_MODE_INFO modeInfo;
    }

    public struct CUI_SYSTEM_TOPOLOGY
    {
        public uint dwOpMode;
        public uint dwNumOfPaths;
        public int bIsIDDCRotSupported;
        public CUI_PATH_INFO[] pSafePathInfo;
    }

    public struct CUI_GET_CURRCONFIG_ARGS
    {
        public CUI_SYSTEM_TOPOLOGY systemTopology;
    }

    public struct CUI_MODE_ENUM_ARGS
    {
        public CUI_SYSTEM_TOPOLOGY systemTopology;
        public uint dwFlags;
        public uint dwNumOfModes;
        public CUI_MODE_INFO[] pSafeModeInfo;
        public CUI_MODE_INFO optimalMode;
    }

    public struct CUI_VAL_ADV_CFG_MODE_ARGS
    {
        public CUI_VAL_ADV_CFG_MODE_OPERATION operation;
        public CUI_SYSTEM_TOPOLOGY systemTopology;
        public uint dwError;
        public uint[] dwValidateError;
    }
}
