/*
 * Registers this assembly's types with Autofac: the module class, one shared controller behind
 * IAboutController, and one shared message box service. Every type whose name ends in ViewModel,
 * and every type whose immediate base type is named UserControl, gets one instance per lifetime
 * scope.
 */
using Autofac;
using RALVIDOR.About.Module.Controllers;
using RALVIDOR.About.Module.Interfaces;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.Infrastructure.Services;
using System.Linq;
using System.Reflection;

namespace RALVIDOR.About.Module
{
   public class AboutModuleConfiguration : Autofac.Module
   {
      protected override void Load(ContainerBuilder builder)
      {
         base.Load(builder);

         builder.RegisterType<AboutModule>();

         builder.RegisterType<AboutController>().As<IAboutController>().SingleInstance();

         builder.RegisterAssemblyTypes(Assembly.GetExecutingAssembly()).Where(t => t.Name.EndsWith("ViewModel")).InstancePerLifetimeScope();
         // Per-scope registration lets each child scope the controller opens build its own view
         // and view model, which are released when that scope is disposed.
         builder.RegisterAssemblyTypes(Assembly.GetExecutingAssembly()).Where(t => t.BaseType.Name.Equals("UserControl")).InstancePerLifetimeScope();


         builder.RegisterType<MessageBoxService>().As<IMessageBoxService>().SingleInstance();
      }
   }
}
