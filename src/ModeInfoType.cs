/*
 * Serializable mode information states numbered 0 to 4; Max_Mode_Info_Type marks the end.
 */
using System;

namespace ServiceLibrary
{
    [Serializable]
    public enum ModeInfoType
    {
        Mode_Not_Pinned,
        Mode_Pinned,
        Mode_List_Num_Queried,
        Mode_List_Details_Queried,
        Max_Mode_Info_Type
    }
}
