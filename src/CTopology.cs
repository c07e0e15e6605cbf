using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;

namespace ServiceLibrary
{
    [Serializable]
    public class CTopology
    {
        uint u32NumOfPaths;
        bool bisIDDCRotSupported;
        public COperatingMode OpMode;

        //Collection of all Display Configuration Paths
        public List<CPathInfo> PathInfo;

        public uint U32NumOfPaths
        {
            get { return u32NumOfPaths; }
            set { u32NumOfPaths = value; }
        }

        public bool bIsIDDCRotSupported
        {
            get { return bisIDDCRotSupported; }
            set { bisIDDCRotSupported = value; }
        }

        public CTopology()
        {
            OpMode = new COperatingMode();
            PathInfo = new List<CPathInfo>();
        }

        public bool swapPaths(Int32 sourcePath, Int32 destPath)
        {
            // Do deep copy of the source
            CPathInfo tempPathInfo = CPathInfo.DeepCopy<CPathInfo>(PathInfo[sourcePath]);

            //Swap path
            PathInfo[sourcePath] = CPathInfo.DeepCopy<CPathInfo>(PathInfo[destPath]);
            // After this the whole paths are exchanged; the lines below undo the exchange for
            // ordinal and position so those stay with their slot.
            PathInfo[destPath] = CPathInfo.DeepCopy<CPathInfo>(tempPathInfo);

            //Set Mode_Not_Pinned for all paths
            for (Int32 index = 0; index < U32NumOfPaths; index++)
                PathInfo[index].EModeInfoType = ModeInfoType.Mode_Not_Pinned;

            //Swap Implementation Ordinal
            PathInfo[destPath].EImpOrdinal = PathInfo[sourcePath].EImpOrdinal;
            // tempPathInfo holds the original source, so this hands back the source slot's
            // ordinal; net effect is that ordinals stay with slot indices.
            PathInfo[sourcePath].EImpOrdinal = tempPathInfo.EImpOrdinal;

            //Swap position
            PathInfo[destPath].Position.IBottom = PathInfo[sourcePath].Position.IBottom;
            // Reading from sourcePath here gives the original destination's rectangle, since
            // sourcePath now holds the destination copy; positions therefore stay with their slot.
            PathInfo[destPath].Position.ILeft = PathInfo[sourcePath].Position.ILeft;
            PathInfo[destPath].Position.IRight = PathInfo[sourcePath].Position.IRight;
            PathInfo[destPath].Position.ITop = PathInfo[sourcePath].Position.ITop;

            PathInfo[sourcePath].Position.IBottom = tempPathInfo.Position.IBottom;
            PathInfo[sourcePath].Position.ITop = tempPathInfo.Position.ITop;
            PathInfo[sourcePath].Position.ILeft = tempPathInfo.Position.ILeft;
            PathInfo[sourcePath].Position.IRight = tempPathInfo.Position.IRight;
            return true;
        }

        public void SwapImpOrdinals(CPathInfo path1, CPathInfo path2)
        {
            Imp_Ordinal ordinalNo = path1.EImpOrdinal;

            path1.EImpOrdinal = path2.EImpOrdinal;
            path2.EImpOrdinal = ordinalNo;
        }

        public bool assignZero(Int32 sourcePath)
        {
            //ASSIGN MODE PARAMETERS FROM CONSOLIDATED RECORD FOR THE SOURCE
            PathInfo[sourcePath].currentMode.U16HzRes = 0;
            PathInfo[sourcePath].currentMode.U16VtRes = 0;
            PathInfo[sourcePath].currentMode.U16RefreshRate = 0;
            PathInfo[sourcePath].currentMode.U16Rotation = 0;
            PathInfo[sourcePath].currentMode.U16PixelDepth = 0;
            PathInfo[sourcePath].currentMode.compensationArgs.U16Compensation = 0;
            PathInfo[sourcePath].EModeInfoType = ModeInfoType.Mode_Not_Pinned;
            
            // A TV keeps a nonzero refresh rate of 60 after the reset, while every other device is
            // left at 0.
            if(PathInfo[sourcePath].TargetDevice.IsTV())
            {
                PathInfo[sourcePath].currentMode.TVParam.u32SupportedTVFormats = 0;
                PathInfo[sourcePath].currentMode.U16RefreshRate = 60;
            }

            return true;
        }

        // Add paths info
        public bool addPaths(uint numofPaths)
        {
            // Each new path is a fresh CPathInfo with its own mode, position and device objects;
            // U32NumOfPaths is not updated here.
            for (Int32 jindex = 0; jindex < numofPaths; jindex++)
            {
                this.PathInfo.Add(new CPathInfo());
            }
            return true;
        }

        // To find whether the requested confiuration is supported on the system
        public bool CompareTopology(ref CTopology CompareTopology)
        {
            if (CompareTopology == null)
            {
                return false;
            }
            else
            {
                bool bTopologyResult = true;
                Int32 i = 0;
                try
                {
                    // Checks run in order: operating mode, then device IDs per path, then modes,
                    // then positions only for extended desktop; the first mismatch stops the rest.
                    bTopologyResult = this.OpMode.Compare(CompareTopology.OpMode);
                    if (bTopologyResult)
                    {
                        // Iterates over the other topology's path count; if this topology has
                        // fewer paths the index throws and the catch reports no match.
                        for (i = 0; i < CompareTopology.U32NumOfPaths; i++)
                        {
                            if (CompareTopology.PathInfo[i].TargetDevice.U32DeviceID != this.PathInfo[i].TargetDevice.U32DeviceID)
                            {
                                bTopologyResult = false;
                                break;
                            }
                        }
                        if (bTopologyResult)
                        {
                            for (i = 0; i < CompareTopology.U32NumOfPaths; i++)
                            {
                                if (!this.PathInfo[i].currentMode.compareMode(CompareTopology.PathInfo[i].currentMode))
                                {
                                    bTopologyResult = false;
                                    break;
                                }
                            }
                        }
                        // Positions matter only for extended desktop, because other view types do
                        // not place displays side by side.
                        if (bTopologyResult && eViewType.EXTENDED_DESKTOP == OpMode.ViewType)
                        {
                            for (i = 0; i < CompareTopology.U32NumOfPaths; i++)
                            {
                                if (!this.PathInfo[i].Position.Compare(CompareTopology.PathInfo[i].Position))
                                {
                                    bTopologyResult = false;
                                    break;
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {                    
                    bTopologyResult = false;
                }
                return bTopologyResult;
            }
        }
        ///<summary>Creates a deep copy of a passed object</summary>
        ///<param name="obj">Object to be deep copied</param>
        ///<returns>Returns a deep copy of the passed object</returns>
        public static T DeepCopy<T>(T obj)
        {
            //Save the object being passed by reference
            object objReturnObject = null;

            //The memory stream aids in the copying exercise
            using (MemoryStream objMemoryStream = new MemoryStream())
            {
                //Create a binary formatter to do the required serialization
                BinaryFormatter objSerializer =
                    new BinaryFormatter();

                //Let us serialize the object being passed by reference into a serialized stream identified by
                //the memory stream.
                objSerializer.Serialize(objMemoryStream, obj);

                //The current position should be the beginning of the memory stream - since, de-serialization is 
                //a sequential operation
                objMemoryStream.Position = 0;

                //Extract back the object from the serialized object
                objReturnObject = objSerializer.Deserialize(objMemoryStream);

                //Book end opening of the stream with a bookend closure at the end of the using block
                objMemoryStream.Close();
            }

            //Return the necessary result
            return (T) objReturnObject;
        }

        public uint ConvertTopology(ref CSystemConfig OutConfiguration)
        {
            //Convert from CTopology to CSystemConfig
            try
            {
                OutConfiguration.OpMode.ViewType = OpMode.ViewType;
                // Convert.ToUInt16 throws OverflowException above 65535, which the catch turns
                // into a return of 0.
                OutConfiguration.OpMode.U16NActiveDevices = Convert.ToUInt16(U32NumOfPaths);

                for (int iLoopIndex = 0; iLoopIndex < OutConfiguration.OpMode.U16NActiveDevices; iLoopIndex++)
                {
                    OutConfiguration.DispCfg[iLoopIndex].DisplayDev.U32DeviceID = PathInfo[iLoopIndex].TargetDevice.U32DeviceID;
                    // In clone mode every display takes resolution, depth and rotation from path
                    // 0, while refresh rate may differ per path.
                    if(OutConfiguration.OpMode.IsClone)
                    {
                        OutConfiguration.DispCfg[iLoopIndex].Resolution.U16HzRes = 
                            PathInfo[0].currentMode.U16HzRes;
                        OutConfiguration.DispCfg[iLoopIndex].Resolution.U16VtRes =
                            PathInfo[0].currentMode.U16VtRes;
                        OutConfiguration.DispCfg[iLoopIndex].Resolution.U16PixelDepth =
                            PathInfo[0].currentMode.U16PixelDepth;
                        OutConfiguration.DispCfg[iLoopIndex].DisplayOrientation.Orientation =
                                PathInfo[0].currentMode.U16Rotation;
                        // Take refresh rate from corresponding individual path config params, 
                        // if it is set, else take it from the master config.
                        if (PathInfo.Count >= iLoopIndex)
                        {
                            // A refresh rate of 0 means unset for this path, so path 0's rate and
                            // interlace flag are used instead.
                            if (PathInfo[iLoopIndex].currentMode.U16RefreshRate != 0)
                            {
                                OutConfiguration.DispCfg[iLoopIndex].Resolution.U16RefreshRate =
                                    PathInfo[iLoopIndex].currentMode.U16RefreshRate;
                                OutConfiguration.DispCfg[iLoopIndex].Resolution.BInterlaceFlag =
                                    PathInfo[iLoopIndex].currentMode.BInterlaceFlag;
                            }
                            else
                            {
                                OutConfiguration.DispCfg[iLoopIndex].Resolution.U16RefreshRate =
                                    PathInfo[0].currentMode.U16RefreshRate;
                                OutConfiguration.DispCfg[iLoopIndex].Resolution.BInterlaceFlag =
                                    PathInfo[0].currentMode.BInterlaceFlag;
                            }
                        }
                        else
                        {
                            OutConfiguration.DispCfg[iLoopIndex].Resolution.U16RefreshRate =
                                PathInfo[0].currentMode.U16RefreshRate;
                            OutConfiguration.DispCfg[iLoopIndex].Resolution.BInterlaceFlag =
                                PathInfo[0].currentMode.BInterlaceFlag;
                        }
                        
                    } 
                    else
                    {
                        OutConfiguration.DispCfg[iLoopIndex].Resolution.U16HzRes =
                            PathInfo[iLoopIndex].currentMode.U16HzRes;
                        OutConfiguration.DispCfg[iLoopIndex].Resolution.U16VtRes =
                            PathInfo[iLoopIndex].currentMode.U16VtRes;
                        OutConfiguration.DispCfg[iLoopIndex].Resolution.U16RefreshRate =
                            PathInfo[iLoopIndex].currentMode.U16RefreshRate;
                        OutConfiguration.DispCfg[iLoopIndex].Resolution.BInterlaceFlag =
                            PathInfo[iLoopIndex].currentMode.BInterlaceFlag;
                        OutConfiguration.DispCfg[iLoopIndex].Resolution.U16PixelDepth =
                            PathInfo[iLoopIndex].currentMode.U16PixelDepth;

                        OutConfiguration.DispCfg[iLoopIndex].DisplayOrientation.Orientation =
                                PathInfo[iLoopIndex].currentMode.U16Rotation;
                    }
                    
                    // Positions are passed only for extended desktop; other modes leave DispCfg
                    // positions as they were.
                    if (OutConfiguration.OpMode.IsExtended)
                    {
                        OutConfiguration.DispCfg[iLoopIndex].Position.IRight = PathInfo[iLoopIndex].Position.IRight;
                        OutConfiguration.DispCfg[iLoopIndex].Position.ILeft = PathInfo[iLoopIndex].Position.ILeft;
                        OutConfiguration.DispCfg[iLoopIndex].Position.ITop = PathInfo[iLoopIndex].Position.ITop;
                        OutConfiguration.DispCfg[iLoopIndex].Position.IBottom = PathInfo[iLoopIndex].Position.IBottom;
                    }

                    //Fill scaling data if the display device is not a TV
                    if (!OutConfiguration.DispCfg[iLoopIndex].DisplayDev.IsTV())
                    {
                        OutConfiguration.DispCfg[iLoopIndex].Scaling.u32AspectOption =
                            PathInfo[iLoopIndex].currentMode.compensationArgs.U16Compensation;

                        OutConfiguration.DispCfg[iLoopIndex].Scaling.u32DevCurrentXX =
                            PathInfo[iLoopIndex].currentMode.compensationArgs.U16CustomX;

                        OutConfiguration.DispCfg[iLoopIndex].Scaling.u32DevCurrentYY =
                            PathInfo[iLoopIndex].currentMode.compensationArgs.U16CustomY;
                    }
                }
            }
            catch(Exception)
            {
                // Returns 0 on any exception and 1 on success, and OutConfiguration may be partly
                // filled when 0 is returned.
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// This method assigns the default position of displays on an extended desktop, placing them
        /// side by side in path order.
        /// </summary>
        public void AssignDefaultPosition()
        {
            if (eViewType.EXTENDED_DESKTOP == OpMode.ViewType)
            {
                for (int intLoopIndex = 0; intLoopIndex < this.U32NumOfPaths; intLoopIndex++)
                {
                    if (0 == intLoopIndex)
                    {
                        PathInfo[intLoopIndex].Position.ILeft = 0;
                    }
                    else
                    {
                        // Each display starts where the previous one ends; for widths 1920 and
                        // 1280 the lefts are 0 and 1920 and the second right edge is 3200.
                        PathInfo[intLoopIndex].Position.ILeft = PathInfo[intLoopIndex - 1].Position.IRight;
                    }

                    this.PathInfo[intLoopIndex].Position.ITop = 0;
                    this.PathInfo[intLoopIndex].Position.IRight = PathInfo[intLoopIndex].Position.ILeft +
                        PathInfo[intLoopIndex].currentMode.U16HzRes;

                    this.PathInfo[intLoopIndex].Position.IBottom = PathInfo[intLoopIndex].Position.ITop +
                        this.PathInfo[intLoopIndex].currentMode.U16VtRes;
                }
            }
        }

        /// <summary>
        /// This method assigns the default position of displays on a desktop based on the implementation ordinal of
        /// the path.
        /// </summary>
        public void AssignDefaultPositionBasedOnImpOrdinal()
        {
            // Placement follows ordinal order, not list order: Primary at the origin, then
            // Secondary and Third to the right.
            Int32 i32PrimaryPathIndex = GetIndexForImpOrdinal(Imp_Ordinal.Primary);

            //Assign (0,0) left-top coordinate to Primary Path
            if (-1 != i32PrimaryPathIndex)
            {
                this.PathInfo[i32PrimaryPathIndex].Position.ILeft = 0;
                this.PathInfo[i32PrimaryPathIndex].Position.ITop = 0;
                this.PathInfo[i32PrimaryPathIndex].Position.IRight = PathInfo[i32PrimaryPathIndex].Position.ILeft +
                                                                                PathInfo[i32PrimaryPathIndex].currentMode.
                                                                                    U16HzRes;
                this.PathInfo[i32PrimaryPathIndex].Position.IBottom = PathInfo[i32PrimaryPathIndex].Position.ITop +
                                                                                   this.PathInfo[i32PrimaryPathIndex].
                                                                                       currentMode.U16VtRes;
            }

            Int32 i32SecondaryPathIndex = GetIndexForImpOrdinal(Imp_Ordinal.Secondary);

            //Place Secondary Path to the right of the Primary Path
            if (-1 != i32SecondaryPathIndex)
            {
                // If no Primary path exists, i32PrimaryPathIndex is -1 and the Secondary starts at 0.
                this.PathInfo[i32SecondaryPathIndex].Position.ILeft = (-1 != i32PrimaryPathIndex) ? PathInfo[i32PrimaryPathIndex].Position.IRight : 0;
                this.PathInfo[i32SecondaryPathIndex].Position.ITop = 0;
                this.PathInfo[i32SecondaryPathIndex].Position.IRight = PathInfo[i32SecondaryPathIndex].Position.ILeft +
                                                                                  PathInfo[i32SecondaryPathIndex].
                                                                                      currentMode.U16HzRes;
                this.PathInfo[i32SecondaryPathIndex].Position.IBottom = PathInfo[i32SecondaryPathIndex].Position.ITop +
                                                                                     this.PathInfo[i32SecondaryPathIndex].
                                                                                         currentMode.U16VtRes;
                // The secondary becomes the anchor so the third path is placed to its right;
                // without a secondary the third sits right of the primary.
                i32PrimaryPathIndex = i32SecondaryPathIndex;
            }

            Int32 i32ThirdPathIndex = GetIndexForImpOrdinal(Imp_Ordinal.Third);

            //Place Third Path to the right of the previously placed Path
            if (-1 != i32ThirdPathIndex)
            {
                this.PathInfo[i32ThirdPathIndex].Position.ILeft = (-1 != i32PrimaryPathIndex) ? PathInfo[i32PrimaryPathIndex].Position.IRight : 0;
                this.PathInfo[i32ThirdPathIndex].Position.ITop = 0;
                this.PathInfo[i32ThirdPathIndex].Position.IRight = PathInfo[i32ThirdPathIndex].Position.ILeft +
                                                                              PathInfo[i32ThirdPathIndex].currentMode.
                                                                                  U16HzRes;
                this.PathInfo[i32ThirdPathIndex].Position.IBottom = PathInfo[i32ThirdPathIndex].Position.ITop +
                                                                                 this.PathInfo[i32ThirdPathIndex].
                                                                                     currentMode.U16VtRes;
            }
        }

        /// <summary>
        /// This method finds the index of path info for a given Implementation ordinal
        /// </summary>
        /// <param name="impOrdinal">Implementation ordinal for which Path Info index is required</param>
        /// <returns>Index of the implementation ordinal</returns>
        public Int32 GetIndexForImpOrdinal(Imp_Ordinal impOrdinal)
        {
            Int32 i32Index = -1;
            for (Int32 i32LoopIndex = 0; i32LoopIndex < this.PathInfo.Count; i32LoopIndex++)
            {
                //Find path info for matching Imp ordinal
                if (impOrdinal == this.PathInfo[i32LoopIndex].EImpOrdinal)
                {
                    i32Index = i32LoopIndex;
                    break;
                }
            }
            return i32Index;
        }

        /// <summary>
        /// This method assigns Implementation Ordinal based on the number of paths.
        /// </summary>
        public void AssigImpOrdinal()
        {
            for (int i32LoopIndex = 0; i32LoopIndex < this.U32NumOfPaths; i32LoopIndex++)
            {
                // Only the first three paths get an ordinal; any further path keeps its existing
                // value.
                switch (i32LoopIndex)
                {
                    case 0:
                        PathInfo[i32LoopIndex].EImpOrdinal = Imp_Ordinal.Primary;
                        break;
                    case 1:
                        PathInfo[i32LoopIndex].EImpOrdinal = Imp_Ordinal.Secondary;
                        break;
                    case 2:
                        PathInfo[i32LoopIndex].EImpOrdinal = Imp_Ordinal.Third;
                        break;
                         
                }
            }
        }

        /// <summary>
        /// Find the index of the first path in the list that has the specified device id
        /// </summary>
        /// <param name="adapDeviceID">Device ID to look for</param>
        /// <returns>Returns the index of the first path with the matching device id, -1 if not found</returns>
        public int FindPathIndex(uint adapDeviceID)
        {
            return PathInfo.FindIndex(pathInfo => pathInfo.TargetDevice.U32DeviceID== adapDeviceID);
        }

        /// <summary>
        /// Find the primary device's ID
        /// </summary>
        /// <returns>Primary device ID</returns>
        public uint GetPrimaryDeviceID()
        {
            // Find returns null when no path is Primary, which makes the member access throw.
            return PathInfo.Find(pathInfo => pathInfo.EImpOrdinal == Imp_Ordinal.Primary).TargetDevice.U32DeviceID;
        }

        public void AddPath(uint u32DeviceID, CThreePipe_CMode modeDetails)
        {
            // Active devices, path list and path count are all raised by one so they stay equal.
            this.OpMode.U16NActiveDevices += 1;            
            this.addPaths(1);
            this.U32NumOfPaths += 1;
            int i32NoOfPath = System.Convert.ToInt32(this.U32NumOfPaths);
            PathInfo[i32NoOfPath - 1].TargetDevice.U32DeviceID = u32DeviceID;
            // The new path is last in the list, at index count minus one.
            PathInfo[(i32NoOfPath - 1)].currentMode.copyMode(ref modeDetails, ref PathInfo[(i32NoOfPath - 1)].currentMode);
        }

        public void RemovePath(uint deviceID)
        {
            int i32PathIndex = this.FindPathIndex(deviceID);

            // FindPathIndex returns -1 for an unknown device, and RemoveAt then throws before the
            // counts change.
            PathInfo.RemoveAt(i32PathIndex);
            this.U32NumOfPaths -= 1;
            this.OpMode.U16NActiveDevices -= 1;

            //If all devices have been removed except the primary, then switch to single display
            if (this.OpMode.U16NActiveDevices == 1)
            {
                this.OpMode.ViewType = eViewType.SINGLE_DISPLAY;
            }
        }

        public CPathInfo GetPathBasedOnOrdinal(Imp_Ordinal impOrdinal)
        {
            Int32 i32Index = -1;
            for (Int32 i32LoopIndex = 0; i32LoopIndex < this.PathInfo.Count; i32LoopIndex++)
            {
                //Find path info for matching Imp ordinal
                if (impOrdinal == this.PathInfo[i32LoopIndex].EImpOrdinal)
                {
                    i32Index = i32LoopIndex;
                    break;
                }
            }
            // Throws when no path has the ordinal, since i32Index stays -1;
            // GetPathIndexBasedOnOrdinal returns -1 instead.
            return this.PathInfo[i32Index];
        }

        public int GetPathIndexBasedOnOrdinal(Imp_Ordinal impOrdinal)
        {
            Int32 i32Index = -1;
            for (Int32 i32LoopIndex = 0; i32LoopIndex < this.PathInfo.Count; i32LoopIndex++)
            {
                //Find path info for matching Imp ordinal
                if (impOrdinal == this.PathInfo[i32LoopIndex].EImpOrdinal)
                {
                    i32Index = i32LoopIndex;
                    break;
                }
            }
            return i32Index;
        }
    }
}
