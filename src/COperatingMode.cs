/*
 * Pairs a view type with a count of active devices. IsClone and IsExtended look only at the view
 * type. Compare treats two modes as equal only when both fields match, and it throws
 * NullReferenceException when given null.
 */
using System;

namespace ServiceLibrary
{
    /// <summary>
    /// A view type together with the number of active devices it drives.
    /// </summary>
    [Serializable]
    public class COperatingMode
    {
        private eViewType viewType;
        private ushort u16NActiveDevices;

        public eViewType ViewType
        {
            get { return viewType; }
            set { viewType = value; }
        }

        public ushort U16NActiveDevices
        {
            get { return u16NActiveDevices; }
            set { u16NActiveDevices = value; }
        }

        public bool IsClone
        {
            get { return eViewType.CLONE_MODE == viewType; }
        }

        public bool IsExtended
        {
            get { return eViewType.EXTENDED_DESKTOP == viewType; }
        }

        public bool Compare(COperatingMode CompareMode)
        {
            return (viewType == CompareMode.viewType) &&
                   (u16NActiveDevices == CompareMode.u16NActiveDevices);
        }
    }
}
