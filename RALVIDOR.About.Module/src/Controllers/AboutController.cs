/*
 * Shows and removes the About view in the region named MainRegion. The view is keyed by its type's
 * full name, so the region holds at most one instance. OnOpenAbout creates a child lifetime scope
 * if none exists, resolves the view from it only when the region lacks one, and then activates it.
 * Close removes the view, disposes the child scope, and forces a garbage collection. A later
 * OnOpenAbout then starts a fresh scope.
 */
using Autofac;
using RALVIDOR.About.Module.Interfaces;
using RALVIDOR.About.Module.Views;
using Microsoft.Extensions.Logging;
using Prism.Regions;
using System;

namespace RALVIDOR.About.Module.Controllers
{
   public class AboutController : IAboutController
   {
      private IRegionManager regionManager;
      private ILogger logger;
      private ILifetimeScope parentScope;
      /// <summary>
      /// Null until OnOpenAbout runs, and null again after Close. It owns the instances resolved
      /// for the view.
      /// </summary>
      private ILifetimeScope childScope;

      public AboutController(IRegionManager regionManagerParam, ILogger<AboutController> loggerParam, ILifetimeScope scopeParam)
      {
         this.regionManager = regionManagerParam;
         this.logger = loggerParam;
         this.parentScope = scopeParam;
      }

      public void Close()
      {
         IRegion mainRegion = this.regionManager.Regions["MainRegion"];

         object viewToRemove = mainRegion.GetView(typeof(Views.About).FullName);

         if (null != viewToRemove)
         {
            mainRegion.Remove(viewToRemove);
         }

         if (null != this.childScope)
         {
            this.childScope.Dispose();
            // Reset so that the next OnOpenAbout begins a new scope instead of reusing the
            // disposed one.
            this.childScope = null;
         }

         GC.Collect();
      }

      public void Initialize()
      {
      }

      public void OnOpenAbout()
      {
         this.logger.LogInformation("About OnOpenAbout() Begin");

         if (null == this.childScope)
         {
            this.childScope = this.parentScope.BeginLifetimeScope();
         }

         #region Display UI

         IRegion mainRegion = this.regionManager.Regions["MainRegion"];

         object viewToLoad = mainRegion.GetView(typeof(Views.About).FullName);

         if (null == viewToLoad)
         {
            // Resolving from the child scope ties the view and its per-scope view model to that
            // scope's lifetime.
            viewToLoad = this.childScope.Resolve<Views.About>();

            mainRegion.Add(viewToLoad, typeof(Views.About).FullName);
         }

         mainRegion.Activate(viewToLoad);

         #endregion

         this.logger.LogInformation("About OnOpenAbout() End");
      }
   }
}
