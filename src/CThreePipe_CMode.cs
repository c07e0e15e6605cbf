/*
 * Describes one display mode in serializable form, including rotation, the interlace flag, current
 * and preferred compensation settings, and TV parameters. It can also write the mode into the COM
 * mode structure. DeepCopy clones any object by writing it through a DataContractSerializer into a
 * memory stream and reading it back. copyMode uses DeepCopy to replace the destination with an
 * independent copy of the source. compareMode decides whether two modes are the same.
 */
using ServiceLibrary.HelperClasses;
using System;
using System.IO;
using System.Runtime.Serialization;
using IGFXDEVLib;

namespace ServiceLibrary
{
    [Serializable()]
    public class CThreePipe_CMode
    {
        ushort u16HzRes;
        ushort u16VtRes;
        ushort u16PixelDepth;
        ushort u16RefreshRate;
        ushort u16Rotation;
        bool bInterlaceFlag;
        public CThreePipe_CAspectOptions compensationArgs = new CThreePipe_CAspectOptions();
        public CThreePipe_CAspectOptions preferredCompensationArgs = new CThreePipe_CAspectOptions();
        public CThreePipe_CTVModeParams TVParam = new CThreePipe_CTVModeParams();

        public ushort U16HzRes
        {
            get { return u16HzRes; }
            set { u16HzRes = value; }
        }
        
        public ushort U16VtRes
        {
            get { return u16VtRes; }
            set { u16VtRes = value; }
        }

        public ushort U16PixelDepth
        {
            get { return u16PixelDepth; }
            set { u16PixelDepth = value; }
        }

        public ushort U16RefreshRate
        {
            get { return u16RefreshRate; }
            set { u16RefreshRate = value; }
        }

        public ushort U16Rotation
        {
            get { return u16Rotation; }
            set { u16Rotation = value; }
        }

        public bool BInterlaceFlag
        {
            get { return bInterlaceFlag; }
            set { bInterlaceFlag = value; }
        }

        public bool copyMode(
            ref CThreePipe_CMode sourcemode,
            ref CThreePipe_CMode destinationMode)
        {
            try
            {
                // The destination reference is replaced by a new object rather than filled in, so
                // other references to the old destination object keep their old values.
                destinationMode = DeepCopy(sourcemode);
                return true;
            }
            catch (Exception e)
            {
                // On failure the error is shown through Errors.ShowExceptionDialog and false is
                // returned. The destination is left untouched, because the assignment never
                // happens.
                Errors.ShowExceptionDialog(e);
                return false;
            }
        }

        public static T DeepCopy<T>(T obj)
        {
            Object retval;
            using (MemoryStream ms = new MemoryStream())
            {
                // Writing the object out and reading it back builds a new object graph, so nested
                // objects such as the compensation settings are copied rather than shared.
                DataContractSerializer serializer = new DataContractSerializer(typeof(T));
                serializer.WriteObject(ms, obj);
                // The stream must be rewound before ReadObject; otherwise reading would start at
                // the end of the data just written.
                ms.Position = 0;
                retval = serializer.ReadObject(ms);
                ms.Close();
            }
            return (T)retval;
        }

        public bool compareMode(CThreePipe_CMode compareMode)
        {
            bool isModeMatched = true;
            if (isModeMatched)
            {
                if (compareMode.U16HzRes != this.U16HzRes)
                    isModeMatched = false;
                if (compareMode.u16VtRes != this.U16VtRes)
                    isModeMatched = false;
            }
            
            // The interlace check runs every time, while the later checks stop once a mismatch is
            // found. The result is the same either way.
            if (compareMode.BInterlaceFlag!=this.BInterlaceFlag)
                isModeMatched = false;
            
            if (isModeMatched && compareMode.u16RefreshRate != this.u16RefreshRate)
                isModeMatched = false;
            
            if (isModeMatched && compareMode.U16Rotation!= this.U16Rotation)
                isModeMatched = false;
            
            if (isModeMatched && compareMode.U16PixelDepth!=this.U16PixelDepth)
                isModeMatched = false;

            // Only the current compensation settings are compared. preferredCompensationArgs and
            // TVParam do not affect the result.
            if (isModeMatched && !compensationArgs.compareCompensationArgs(ref compareMode.compensationArgs))
                isModeMatched = false;

            return isModeMatched;
        }

        /// <summary>
        /// Writes only size, refresh rate, color depth, scan order and rotation. The compensation
        /// and TV settings are not written.
        /// </summary>
        public void AssignToCOMMode(ref CUI_MODE_INFO COMMode)
        {
            COMMode.wSourceX = U16HzRes;
            COMMode.wSourceY = U16VtRes;
            COMMode.wRefreshRate = u16RefreshRate;
            COMMode.wColorBPP = U16PixelDepth;
            // Interlaced is written as INTERLACED to bIsProgressive, as CMode reads it back.
            COMMode.bIsProgressive = BInterlaceFlag ? _CUI_SCAN_LINE_ORDER.CUI_SCAN_LINE_ORDER_INTERLACED : _CUI_SCAN_LINE_ORDER.CUI_SCAN_LINE_ORDER_PROGRESSIVE;
            COMMode.wRotation = U16Rotation;
        }
    }
}
