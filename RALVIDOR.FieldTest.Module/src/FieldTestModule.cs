/*
 * Registers this module's types with Autofac: the Prism module, the controller as one shared
 * instance, every type named "…ViewModel" and every direct UserControl subclass per lifetime
 * scope, and the message box service as one instance.
 */
using Autofac;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.FieldTest.Module.Controllers;
using RALVIDOR.FieldTest.Module.ViewModels;
using RALVIDOR.FieldTest.Module.Views;
using RALVIDOR.Infrastructure.Services;
using Prism.Modularity;
using System.Reflection;

namespace RALVIDOR.FieldTest.Module;

public class FieldTestModule : IModule
{
    public FieldTestModule()
    {
    }

    public void Initialize()
    {
    }
}

public class FieldTestModuleConfiguration : Autofac.Module
{
    protected override void Load(ContainerBuilder builder)
    {
        base.Load(builder);

        builder.RegisterType<FieldTestModule>();

        builder.RegisterType<FieldTestController>().As<IFieldTestController>().SingleInstance();

        builder.RegisterAssemblyTypes(Assembly.GetExecutingAssembly())
            .Where(t => t.Name.EndsWith("ViewModel"))
            .InstancePerLifetimeScope();

        // Only the immediate base type's simple name is compared, so a view deriving from a
        // subclass of UserControl is not picked up.
        builder.RegisterAssemblyTypes(Assembly.GetExecutingAssembly())
            .Where(t => t.BaseType.Name.Equals("UserControl"))
            .InstancePerLifetimeScope();

        builder.RegisterType<MessageBoxService>().As<IMessageBoxService>().SingleInstance();
    }
}
