/*
 * Lists the view groups for one view type, keyed by how many devices are active. GetIndexOf scans
 * in order and returns the first group whose device count matches.
 */
using System;
using System.Collections.Generic;

namespace ServiceLibrary
{
    public class CAvailableViewTypes
    {
        public eViewType ViewType;
        public List<CAvailableViews> AvailableViewsList = new List<CAvailableViews>();

        public void Clear()
        {
            AvailableViewsList.Clear();
        }

        public Int32 GetIndexOf(ushort NActiveDevices)
        {
            Int32 i, index = -1;
            try
            {
                for (i = 0; i < AvailableViewsList.Count; i++)
                {
                    if (NActiveDevices == AvailableViewsList[i].u16NActiveDevices)
                    {
                        index = i;
                        break;
                    }
                }
            }
            catch (Exception)
            {
            }

            // Stays -1 when the list is empty, when nothing matches, or when an entry throws
            // before a match, because the catch swallows the exception.
            return index;
        }
    }
}
