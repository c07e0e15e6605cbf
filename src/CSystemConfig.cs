/*
 * Represents a whole display configuration: an operating mode plus a fixed array of per-display
 * settings, sized by CDisplayConfig.MAX_ACTIVE_DISPLAYS. CompareSysConfig checks the operating
 * mode first and then the display slots in a fixed series of stages. GetDevIndexInCfg finds which
 * slot holds a given device ID. Both methods walk every slot, so they rely on the constructor
 * having filled each one.
 */
using System;

namespace ServiceLibrary
{
    public class CSystemConfig
    {
        public bool bOnlyDispSettingsChanged = false;
        public bool bIsInvOptimizationReqd;
        public COperatingMode OpMode = new COperatingMode();
        public CDspConfig[] DispCfg = new CDspConfig[CDisplayConfig.MAX_ACTIVE_DISPLAYS];

        public CSystemConfig()
        {
            bIsInvOptimizationReqd = true;

            // Fills every slot with an empty CDspConfig, so later loops can read DisplayDev and
            // the other members without null checks.
            for (UInt32 i = 0; i < CDisplayConfig.MAX_ACTIVE_DISPLAYS; i++)
            {
                DispCfg[i] = new CDspConfig();
            }
        }

        public Boolean CompareSysConfig(CSystemConfig CompareConfig)
        {
            // A null configuration never matches.
            if (CompareConfig == null)
            {
                return false;
            }

            Boolean IsMatched = true;
            Int32 i = 0;

            try
            {
                // Each later stage runs only while the result is still true, so the first mismatch
                // decides the answer and skips the remaining checks.
                IsMatched = OpMode.Compare(CompareConfig.OpMode);

                if (IsMatched)
                {
                    for (i = 0; i < CDisplayConfig.MAX_ACTIVE_DISPLAYS; i++)
                        {
                            // Devices are matched slot by slot, so the same devices in a different
                            // slot order count as a different configuration.
                            if (CompareConfig.DispCfg[i].DisplayDev.U32DeviceID != DispCfg[i].DisplayDev.U32DeviceID)
                            {
                                IsMatched = false;
                                break;
                            }
                        }

                        if (IsMatched)
                        {
                            for (i = 0; i < CDisplayConfig.MAX_ACTIVE_DISPLAYS; i++)
                            {
                                // Uses CMode.Compare, so a difference in supported standards alone
                                // does not count as a mismatch.
                                if (!DispCfg[i].Resolution.Compare(CompareConfig.DispCfg[i].Resolution))
                                {
                                    IsMatched = false;
                                    break;
                                }
                            }
                        }

                        if (IsMatched)
                        {
                            for (i = 0; i < CDisplayConfig.MAX_ACTIVE_DISPLAYS; i++)
                            {
                                if (CompareConfig.DispCfg[i].DisplayOrientation.Orientation != DispCfg[i].DisplayOrientation.Orientation)
                                {
                                    IsMatched = false;
                                    break;
                                }
                            }
                        }

                        if (IsMatched)
                        {
                            for (i = 0; i < CDisplayConfig.MAX_ACTIVE_DISPLAYS; i++)
                            {
                                // For non-custom aspect options only the option itself matters,
                                // because CAspectScaling.Compare ignores the custom dimensions in
                                // that case.
                                if (!DispCfg[i].Scaling.Compare(CompareConfig.DispCfg[i].Scaling))
                                {
                                    IsMatched = false;
                                    break;
                                }
                            }
                        }
                        if (IsMatched)
                        {
                            for (i = 0; i < CDisplayConfig.MAX_ACTIVE_DISPLAYS; i++)
                            {
                                // TV parameters are compared only for slots whose device in this
                                // configuration is a TV. The device in the other configuration's
                                // slot is not checked.
                                if (DispCfg[i].DisplayDev.IsTV())
                                {
                                    if (!DispCfg[i].TVParam.Compare(CompareConfig.DispCfg[i].TVParam))
                                    {
                                        IsMatched = false;
                                        break;
                                    }
                                }
                            }
                        }

                        if (IsMatched)
                        {

                            // Positions matter only in extended desktop view. In any other view
                            // type, configurations with different positions still match.
                            if (eViewType.EXTENDED_DESKTOP == OpMode.ViewType)
                            {
                                for (i = 0; i < CDisplayConfig.MAX_ACTIVE_DISPLAYS; i++)
                                {
                                    if (!DispCfg[i].Position.Compare(CompareConfig.DispCfg[i].Position))
                                    {
                                        IsMatched = false;
                                        break;
                                    }
                                }
                            }
                        }
                    
                }

            }
            catch (Exception)
            { }

            // If an exception interrupts the checks, the method returns whatever value IsMatched
            // held at that point.
            return IsMatched;
        }

        public Int32 GetDevIndexInCfg(uint U32DevID)
        {
            Int32 DevIndex = -1;

            try
            {
                // An ID of 0 returns -1 without searching, so cleared slots, whose ID Clear sets
                // to 0, are never reported.
                if (U32DevID != 0)
                {
                    int i = 0;
                    for (i = 0; i < CDisplayConfig.MAX_ACTIVE_DISPLAYS; i++)
                    {
                        if (U32DevID == DispCfg[i].DisplayDev.U32DeviceID)
                        {
                            // The first slot holding the ID wins.
                            DevIndex = i;
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            { }

            return DevIndex;
        }

    }
}
