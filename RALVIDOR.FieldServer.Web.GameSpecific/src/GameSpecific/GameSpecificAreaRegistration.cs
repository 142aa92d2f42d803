/*
 * Registers the GameSpecific MVC area. At startup RegisterArea runs route registration, which adds
 * nothing, and then bundle registration into the global bundle table.
 */
using System.Web.Mvc;
using System.Web.Optimization;

namespace RALVIDOR.FieldServer.Web.GameSpecific
{
    public class GameSpecificAreaRegistration : AreaRegistration 
    {
        /// <summary>
        /// Matches the RouteArea name on the field monitor controller.
        /// </summary>
        public override string AreaName
        {
            get 
            {
                return "GameSpecific";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) 
        {
            RegisterRoutes(context);
            RegisterBundles();
        }

        private void RegisterRoutes(AreaRegistrationContext context)
        { 
        }

        private void RegisterBundles()
        {
            BundleConfig.RegisterBundles(BundleTable.Bundles);
        }
    }
}
