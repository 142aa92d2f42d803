/*
 * Adds the match review screen to the shell. When Initialize runs, the view type is registered
 * with the main content region, so the region manager can create and show it there.
 */
using System.Windows;
using RALVIDOR.Infrastructure.Models;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Unity;
using MatchReview = RALVIDOR.Match.Module.Views.MatchReviewView;
using RALVIDOR.Control.Module;

namespace RALVIDOR.Match.Module
{
    public class MatchReviewModule : ModuleBase
    {
        /// <summary>
        /// Passes the container, region manager and shared model to the base class, which supplies
        /// the _regionManager that Initialize uses.
        /// </summary>
        public MatchReviewModule(
            IUnityContainer container, IRegionManager regionManager, EventManagerPresentationModel model)
            : base(container, regionManager, model)
        {
        }

        public override void Initialize()
        {
            _regionManager.RegisterViewWithRegion(RegionNames.MainContentRegion, typeof(MatchReview));
        }
    }
}
