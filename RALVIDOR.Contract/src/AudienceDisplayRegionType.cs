/*
 * Tracks which Prism region names the audience display uses and offers helpers that clear or
 * search the active views in every region of the held IRegionManager. The constructor fills each
 * region-name property from the nested enum's member names, and SetAudienceDisplayRegions later
 * swaps only MainRTSRegion and MainRTSHeaderRegion between upper and lower variants. The view
 * searches compare against a view's full runtime type name, so callers must pass
 * namespace-qualified names.
 */
using System.Collections.Generic;
using Prism.Regions;
using System.Windows;
using RALVIDOR.Base.Enums;

namespace RALVIDOR.Contract {
    public class AudienceDisplayRegionType {
        /// <summary>
        /// Member names double as region names: each property stores ToString() of one value, so
        /// renaming a member changes the string handed to Prism.
        /// </summary>
        public enum AudienceDisplayRegions {
            MainRegionAll,
            MainRegionUpper,
            MainRegionLower,
            MainModalRegionUpper,
            MainModalRegionLower,
            MainHeaderRegionUpper,
            MainHeaderRegionLower,
            MatchScoreRegion,
            TimerBarRegion,
            MainModalRegionAll
        }

        /// <summary>
        /// Defaults: MainRegion and MainRTSRegion use the upper region, both header properties the
        /// lower one, and MainModalRegion the all-covering modal region.
        /// </summary>
        public AudienceDisplayRegionType(IRegionManager regionManagerParam) {
            this.regionManager = regionManagerParam;
            this.MainRegion = AudienceDisplayRegions.MainRegionUpper.ToString();
            this.MainRTSRegion = AudienceDisplayRegions.MainRegionUpper.ToString();
            this.MainHeaderRegion = AudienceDisplayRegions.MainHeaderRegionLower.ToString();
            this.MainRTSHeaderRegion = AudienceDisplayRegions.MainHeaderRegionLower.ToString();
            this.MainModalRegion = AudienceDisplayRegions.MainModalRegionAll.ToString();
            this.MatchScoreRegion = AudienceDisplayRegions.MatchScoreRegion.ToString();
            this.MainRegionAll = AudienceDisplayRegions.MainRegionAll.ToString();
            this.TimerBarRegion = AudienceDisplayRegions.TimerBarRegion.ToString();
        }
        public IRegionManager regionManager { get; set; }
        public string MainRegion { get; set; }
        public string MainRTSRegion { get; set; }
        public string MainModalRegion { get; set; }
        public string MainRTSHeaderRegion { get; set; }
        public string MainHeaderRegion { get; set; }
        public string MatchScoreRegion { get; set; }
        public string MainRegionAll { get; set; }
        public string TimerBarRegion { get; set; }

        /// <summary>
        /// Each active view of each region is deactivated before it is removed; views that are not
        /// active are left in place.
        /// </summary>
        public void killAllViews() {
            IRegionCollection rc = this.regionManager.Regions;
            foreach (IRegion r in rc) {
                foreach (object v in r.ActiveViews) {
                    r.Deactivate(v);
                    r.Remove(v);
                }
            }
        }
        /// <summary>
        /// Returns the first active view, in region order, whose full type name equals ViewName,
        /// together with its region; both outs are null when nothing matches. A match that is not a
        /// FrameworkElement throws InvalidCastException.
        /// </summary>
        public bool findView(out FrameworkElement viewParam, out IRegion regionParam, string ViewName) {
            IRegionCollection rc = this.regionManager.Regions;
            foreach (IRegion r in rc) {
                foreach (object v in r.ActiveViews) {
                    if (v.GetType().FullName == ViewName) {
                        viewParam = (FrameworkElement)v;
                        regionParam = r;
                        return true;
                    }
                }
            }
            viewParam = null;
            regionParam = null;
            return false;
        }

        /// <summary>
        /// Same search as above without reporting the region.
        /// </summary>
        public bool findView(out FrameworkElement viewParam, string ViewName) {
            IRegionCollection rc = this.regionManager.Regions;
            foreach (IRegion r in rc) {
                foreach (object v in r.ActiveViews) {
                    if (v.GetType().FullName == ViewName) {
                        viewParam = (FrameworkElement)v;
                        return true;
                    }
                }
            }
            viewParam = null;
            return false;
        }

        /// <summary>
        /// Existence check only; nothing is cast, so a match of any type returns true.
        /// </summary>
        public bool findView(string ViewName) {
            IRegionCollection rc = this.regionManager.Regions;
            foreach (IRegion r in rc) {
                foreach (object v in r.ActiveViews) {
                    if (v.GetType().FullName == ViewName) {
                        return true;
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// CenteredDisplay moves MainRTSRegion to the lower region and its header to the upper one;
        /// no other property is changed.
        /// </summary>
        public void SetAudienceDisplayRegions(RealTimeScoringVerticalPositionSelectorType RealTimePosition) {

            switch (RealTimePosition) {
                case RealTimeScoringVerticalPositionSelectorType.CenteredDisplay:
                    //Lower Region
                    this.MainRTSRegion = AudienceDisplayRegions.MainRegionLower.ToString();
                    this.MainRTSHeaderRegion = AudienceDisplayRegions.MainHeaderRegionUpper.ToString();
                    break;

                case RealTimeScoringVerticalPositionSelectorType.RTSOnTop:
                case RealTimeScoringVerticalPositionSelectorType.RTSOnBottom:
                case RealTimeScoringVerticalPositionSelectorType.Unknown:
                // Every other value, RTSOnBottom included, restores the constructor defaults.
                default:
                    //Upper Region
                    this.MainRTSRegion = AudienceDisplayRegions.MainRegionUpper.ToString();
                    this.MainRTSHeaderRegion = AudienceDisplayRegions.MainHeaderRegionLower.ToString();
                    break;

            }
        }

    }



}
