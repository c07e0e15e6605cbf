using System;
using System.Collections.Generic;

namespace ServiceLibrary
{
    ///<summary>
    ///This class holds all possible device configurations. This helps with the ability to query any
    ///specific, valid configuration. This also provides the ability to query all possible configurations of a given
    ///view type.
    ///</summary>
    public class CAvailableConfigs
    {
        //Represents the number of available devices
        public uint u32AvailableDevs;
        /// <summary>
        /// Clears the list.
        /// </summary>
        public void Clear()
        {
            // Both the count and the list are reset together so the count never describes stale
            // entries.
            u32AvailableDevs = 0;
            this.AvailableViewTypesList.Clear();
        }
        /// <summary>
        /// This method provides the ability to obtain the index of a specific view type within this object
        /// </summary>
        /// <param name="ViewType">The required view type</param>
        /// <returns>Index of the required view in the AvailableViewTypesList collection</returns>
        public int GetIndexOf(eViewType ViewType)
        {
            int intIndex = -1;

            // Returns -1 when no view type matches, so callers must test before indexing
            // AvailableViewTypesList.
            try
            {
                //Loop initializer
                for (int intLoopIndex1 = 0; intLoopIndex1 < this.AvailableViewTypesList.Count; intLoopIndex1++)
                {
                    //Let us proceed, if the view type indeed matches our requirement
                    if (ViewType == this.AvailableViewTypesList[intLoopIndex1].ViewType)
                    {
                        //A match has been found. Save it and break out of routine
                        intIndex = intLoopIndex1;
                        break;
                    }
                }

                //End of loop to identify the specific view type.
            }
            catch (Exception)
            {                
                ;                
            }

            //Return the index value
            return intIndex;
        }

        /// <summary>
        /// This method provides the ability to check if the provided configuration is valid
        /// </summary>
        /// <param name="Config">The config to be checked for validity</param>
        /// <returns>Returns true if the configuration is valid, else false</returns>
        public bool IsValidConfig(CDisplayConfig.CConfig Config)
        {
            //Return value
            bool bValid = false;

            try
            {
                //Loop intializer
                foreach (CAvailableViewTypes CurrentViewTypeCollection in this.AvailableViewTypesList)
                {
                    //Check if we are performing operations on the required view type
                    if (Config.OpMode.ViewType == CurrentViewTypeCollection.ViewType)
                    {
                        //Loop initializer
                        foreach (CAvailableViews CurrentViewCollection in CurrentViewTypeCollection.AvailableViewsList)
                        {
                            //Check for the validity of active devices
                            if (Config.OpMode.U16NActiveDevices == CurrentViewCollection.u16NActiveDevices)
                            {
                                //Loop through all identified view configs to check if any one of them is a match
                                foreach (CView CurrentView in CurrentViewCollection.ViewList)
                                {
                                    //A match has beef found. Save and break out of the loop
                                    if (Config.ConfigElements.Compare(CurrentView))
                                    {
                                        // The match stops only the inner view loop; later view
                                        // types and groups are still scanned but cannot reset
                                        // bValid to false.
                                        bValid = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            { 
                ;
            }

            //Return result
            return bValid;
        }

        /// <summary>
        /// This method works out the possibility of using alternative displays to validate the configuration
        /// maintaining the original view type ,at the same time.
        /// </summary>
        /// <param name="ViewCollection">Available views. This holds a list of all possible views.</param>
        /// <param name="View">Contains the block of display attributes that should together make up a valid and available view</param>
        /// <param name="u16CorruptDeviceIndex">This indicates the index of the device that has to be corrected</param>
        /// <returns>Returns true if the view is capable of this correction and is successfully corrected, false otherwise</returns>
        private bool MakeCorruptConfigValid(CAvailableViews ViewCollection, ref CView View, ushort u16CorruptDeviceIndex)
        {
            //return value
            bool bValid = false;
            
            // Returns false for an empty ViewList, leaving View unchanged.
            try
            {
                //Loop through all identified view configs to check
                //if any one of them can be used to output a valid config while
                //at the same time maintaining the same view type
                foreach (CView CurrentView in ViewCollection.ViewList)
                {
                    //A match has been found
                    if (View.CompareExcluded(CurrentView, u16CorruptDeviceIndex))
                    {
                        //Save and break out of the routine
                        bValid = true;

                        // Only the device ID at the corrupt index is replaced; every other
                        // attribute of View already matched CurrentView via CompareExcluded.
                        View.Devices[u16CorruptDeviceIndex].U32DeviceID =
                            CurrentView.Devices[u16CorruptDeviceIndex].U32DeviceID;

                        //If a valid match has been found, let us break out of
                        //the loop
                        break;
                    }
                }

                //End of loop to check validity using alternative displays
            }
            catch (Exception)
            { 
                ;
            }

            //Return result
            return bValid;
        }

        /// <summary>
        /// This method works on the given configuration to swap any of the corrupt device used in the configuration
        /// with an alternative device, such that the alternative view exists in the list of all possible valid views
        /// It maintains the same view type
        /// </summary>
        /// <param name="Config">Contains the block of display attributes that should together make up a valid and available view</param>
        /// <param name="u16FixedDevice">This indicates the index of a device which has to be retained</param>
        /// <returns>Returns true if the configuration is valid or has been made valid, false otherwsie.</returns>
        public bool MakeConfigValid(ref CDisplayConfig.CConfig Config, ushort u16FixedDevice)
        {
            //return value
            bool bValid = IsValidConfig(Config);

            try
            {
                // Repair is tried in order: repeated device, then any single non-fixed device,
                // then a view keeping the fixed device, then the first view; each step runs only
                // when the previous failed.
                ushort u16DeviceIndex;
                //Loop intializer
                foreach (CAvailableViewTypes CurrentViewTypeCollection in this.AvailableViewTypesList)
                {
                    //Check if we are performing operations on the required view type
                    if (Config.OpMode.ViewType == CurrentViewTypeCollection.ViewType)
                    {
                        //Loop initializer
                        foreach (CAvailableViews CurrentViewCollection in CurrentViewTypeCollection.AvailableViewsList)
                        {
                            //Check for the validity of active devices
                            if (Config.OpMode.U16NActiveDevices == CurrentViewCollection.u16NActiveDevices)
                            {
                                //Loop through all identified view configs to check if any one of them is a match
                                foreach (CView CurrentView in CurrentViewCollection.ViewList)
                                {
                                    //A match has been found
                                    if (Config.ConfigElements.Compare(CurrentView))
                                    {
                                        //Save and break out of the loop
                                        bValid = true;
                                        // This break only leaves the innermost view loop; the
                                        // outer loops keep running and the bValid check below ends
                                        // them.
                                        break;
                                    }
                                }

                                //Check if the view is still not valid
                                if (false == bValid)
                                {
                                    //Check if there is a repeating device which could be changed to 
                                    //yield a valid config
                                    u16DeviceIndex = 0;
                                    // IsDeviceRepeating reports through u16DeviceIndex which
                                    // device repeats; it starts at 0 and only the reported index,
                                    // never u16FixedDevice, is handed on for replacement.
                                    if (Config.ConfigElements.IsDeviceRepeating(ref u16DeviceIndex, u16FixedDevice))
                                    {
                                        bValid = this.MakeCorruptConfigValid(CurrentViewCollection,
                                            ref Config.ConfigElements, u16DeviceIndex);

                                        if (true == bValid)
                                        {
                                            break;
                                        }
                                    }
                                }

                                //Check if the view still cannot be validated
                                //Check if there is an alternative device which could be potentially
                                //used to validate the configuration maintaining the same view type
                                if (false == bValid)
                                {
                                    //Go through all devices and identify if there is an alternate device
                                    //which could be potentially used for validation purposes
                                    for (u16DeviceIndex = 0;
                                        u16DeviceIndex < CDisplayConfig.MAX_ACTIVE_DISPLAYS; u16DeviceIndex++)
                                    {
                                        //Make sure the device being corrected is not the managed device
                                        if (u16DeviceIndex == u16FixedDevice)
                                        {
                                            continue;
                                        }

                                        // Each call may overwrite the device ID at u16DeviceIndex
                                        // with one from a matching view, so the first index in
                                        // 0..3 that succeeds is the only device swapped.
                                        bValid = this.MakeCorruptConfigValid(CurrentViewCollection,
                                            ref Config.ConfigElements, u16DeviceIndex);

                                        if (true == bValid)
                                        {
                                            break;
                                        }
                                    }
                                }

                                //One further permutation possibility still exists to fix the given config.
                                //This would work in scenarios where the Managed device and the device being corrected
                                //are the same across all configs of a devices. Furthermore, all devices on a given view
                                //should be unique.
                                
                                //Let us perform this step then
                                if (false == bValid)
                                {

                                    //Loop through the list of all possible views
                                    foreach (CView CurrentView in CurrentViewCollection.ViewList)
                                    {
                                        //Check if there is a match in the managed device
                                        if (CurrentView.Devices[u16FixedDevice].U32DeviceID
                                            == Config.ConfigElements.Devices[u16FixedDevice].U32DeviceID)
                                        {
                                            //Yes, there is. Get all required devices and map them to the config
                                            for (int intLoopIndex1 = 0;
                                                intLoopIndex1 < CDisplayConfig.MAX_ACTIVE_DISPLAYS; intLoopIndex1++)
                                            {
                                                // All four device IDs are copied from the first view
                                                // that keeps the fixed device in place, so every
                                                // other device may change at once.
                                                Config.ConfigElements.Devices[intLoopIndex1].U32DeviceID
                                                    = CurrentView.Devices[intLoopIndex1].U32DeviceID;
                                            }

                                            //Validate the config
                                            bValid = true;
                                            break;
                                        }
                                    }
                                }

                                //Loop breaker using brute force. If we break control now the method will exit
                                //with failure accordingly
                                if (bValid)
                                {
                                    // Stop at the first active-device group that yields a valid
                                    // config so a later group cannot overwrite the repaired
                                    // devices.
                                    break;
                                }
                                else
                                {
                                    //No view to fall back on, leave the given config as it is
                                    if (null == CurrentViewCollection.ViewList || 0 == CurrentViewCollection.ViewList.Count || null == CurrentViewCollection.ViewList[0])
                                    {
                                        break;
                                    }
                                    // Take the first available view type config and use it.
                                    else
                                    {
                                        //Get all required devices and map them to the config
                                        for (int intLoopIndex1 = 0; intLoopIndex1 < CDisplayConfig.MAX_ACTIVE_DISPLAYS; intLoopIndex1++)
                                        {
                                            // Last resort: copy the first listed view's devices
                                            // even if this drops u16FixedDevice, so the result is
                                            // valid but may not keep the requested device.
                                            Config.ConfigElements.Devices[intLoopIndex1].U32DeviceID = 
                                                CurrentViewCollection.ViewList[0].Devices[intLoopIndex1].U32DeviceID;
                                        }

                                        //Validate the config
                                        bValid = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                //End of loop to make configuration valid
            }
            catch (Exception)
            { 
                ;
            }

            //Return the result
            return bValid;
        }
        //Available config list
        public List<CAvailableViewTypes> AvailableViewTypesList = new List<CAvailableViewTypes>();

    }
}
