/*
 * Stores a rectangle as four integer edges, resets all of them to zero, and compares two
 * rectangles edge by edge. It is marked serializable for serializers that honor that attribute.
 */
using System;

namespace ServiceLibrary
{
    [Serializable()]
    public class CRectangle
    {
        private int iLeft;
        private int iRight;
        private int iTop;
        private int iBottom;

        public int ILeft
        {
            get { return iLeft; }
            set { iLeft = value; }
        }

        public int IRight
        {
            get { return iRight; }
            set { iRight = value; }
        }

        public int ITop
        {
            get { return iTop; }
            set { iTop = value; }
        }

        public int IBottom
        {
            get { return iBottom; }
            set { iBottom = value; }
        }

        public void Clear()
        {
            iLeft = 0;
            iRight = 0;
            iTop = 0;
            iBottom = 0;
        }

        public Boolean Compare(CRectangle CompareData)
        {
            Boolean isMatched = false;

            // Requires exact equality on all four edges. The edges are not reordered, so left 10
            // with right 0 differs from left 0 with right 10.
            if ((CompareData.iLeft == this.iLeft) &&
                (CompareData.iRight == this.iRight) &&
                (CompareData.iTop == this.iTop) &&
                (CompareData.iBottom == this.iBottom))
            {
                isMatched = true;
            }

            return isMatched;
        }
    }
}
