/*
 * Holds the views available for a given number of active devices. Clear empties the list but keeps
 * the count.
 */
using System.Collections.Generic;

namespace ServiceLibrary
{
    public class CAvailableViews
    {
        public ushort u16NActiveDevices;
        public List<CView> ViewList = new List<CView>();

        public void Clear()
        {
            ViewList.Clear();
        }
    }
}
