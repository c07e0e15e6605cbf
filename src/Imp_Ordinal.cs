/*
 * Serializable ordinals numbered 0 to 4; MaxOrdinal marks the end.
 */
using System;

namespace ServiceLibrary
{
    [Serializable]
    public enum Imp_Ordinal
    {
        Invalid,
        Primary,
        Secondary,
        Third,
        MaxOrdinal
    }
}
