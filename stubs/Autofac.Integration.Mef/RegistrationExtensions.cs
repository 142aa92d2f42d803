// Stand-in for Autofac.Integration.Mef (Autofac.Mef): RegisterMetadataRegistrationSources, so that
// Lazy<T, TMetadata> can be resolved with an interface as TMetadata (the installers' IInstallOrder).
// The interface is implemented at run time over the registration's metadata dictionary.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using Autofac.Builder;
using Autofac.Core;

namespace Autofac.Integration.Mef
{
    public static class RegistrationExtensions
    {
        public static void RegisterMetadataRegistrationSources(this ContainerBuilder builder)
        {
            builder.RegisterSource(new LazyWithMetadataInterfaceRegistrationSource());
        }
    }

    internal class LazyWithMetadataInterfaceRegistrationSource : IRegistrationSource
    {
        private static readonly MethodInfo CreateMethod = typeof(LazyWithMetadataInterfaceRegistrationSource).GetMethod(nameof(Create), BindingFlags.NonPublic | BindingFlags.Static);

        public bool IsAdapterForIndividualComponents => true;

        public IEnumerable<IComponentRegistration> RegistrationsFor(Service service, Func<Service, IEnumerable<IComponentRegistration>> registrationAccessor)
        {
            var swt = service as IServiceWithType;
            if (swt == null || !swt.ServiceType.IsGenericType || swt.ServiceType.GetGenericTypeDefinition() != typeof(Lazy<,>))
                return Enumerable.Empty<IComponentRegistration>();
            var args = swt.ServiceType.GetGenericArguments();
            if (!args[1].IsInterface)
                return Enumerable.Empty<IComponentRegistration>();
            var valueService = swt.ChangeType(args[0]);
            var create = CreateMethod.MakeGenericMethod(args);
            return registrationAccessor(valueService).Select(r => (IComponentRegistration)create.Invoke(null, new object[] { service, r }));
        }

        private static IComponentRegistration Create<T, TMetadata>(Service providedService, IComponentRegistration target)
        {
            var metadata = (TMetadata)MetadataView.Create(typeof(TMetadata), target.Metadata);
            return RegistrationBuilder.ForDelegate((c, p) =>
            {
                var context = c.Resolve<IComponentContext>();
                return new Lazy<T, TMetadata>(() => (T)context.ResolveComponent(target, p), metadata);
            }).As(providedService).Targeting(target).CreateRegistration();
        }
    }

    /// <summary>Builds an object implementing a metadata interface whose getters read the metadata dictionary by property name.</summary>
    internal static class MetadataView
    {
        private static readonly ConcurrentDictionary<Type, Type> ViewTypes = new ConcurrentDictionary<Type, Type>();
        private static readonly ModuleBuilder Module = AssemblyBuilder.DefineDynamicAssembly(new AssemblyName("Autofac.Integration.Mef.MetadataViews"), AssemblyBuilderAccess.Run).DefineDynamicModule("MetadataViews");

        public static object Create(Type interfaceType, IDictionary<string, object> metadata)
        {
            return Activator.CreateInstance(ViewTypes.GetOrAdd(interfaceType, BuildType), metadata);
        }

        private static Type BuildType(Type interfaceType)
        {
            lock (Module)
            {
                var dictionaryType = typeof(IDictionary<string, object>);
                var type = Module.DefineType(interfaceType.FullName + "_MetadataView", TypeAttributes.Public | TypeAttributes.Class, typeof(object), new[] { interfaceType });
                var field = type.DefineField("metadata", dictionaryType, FieldAttributes.Private);
                var ctor = type.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, new[] { dictionaryType });
                var il = ctor.GetILGenerator();
                il.Emit(OpCodes.Ldarg_0);
                il.Emit(OpCodes.Call, typeof(object).GetConstructor(Type.EmptyTypes));
                il.Emit(OpCodes.Ldarg_0);
                il.Emit(OpCodes.Ldarg_1);
                il.Emit(OpCodes.Stfld, field);
                il.Emit(OpCodes.Ret);
                foreach (var property in interfaceType.GetProperties())
                {
                    var getter = type.DefineMethod("get_" + property.Name, MethodAttributes.Public | MethodAttributes.Virtual | MethodAttributes.Final | MethodAttributes.HideBySig | MethodAttributes.NewSlot | MethodAttributes.SpecialName, property.PropertyType, Type.EmptyTypes);
                    il = getter.GetILGenerator();
                    il.Emit(OpCodes.Ldarg_0);
                    il.Emit(OpCodes.Ldfld, field);
                    il.Emit(OpCodes.Ldstr, property.Name);
                    il.Emit(OpCodes.Callvirt, dictionaryType.GetProperty("Item").GetGetMethod());
                    il.Emit(OpCodes.Unbox_Any, property.PropertyType);
                    il.Emit(OpCodes.Ret);
                    type.DefineMethodOverride(getter, property.GetGetMethod());
                }
                return type.CreateType();
            }
        }
    }
}
