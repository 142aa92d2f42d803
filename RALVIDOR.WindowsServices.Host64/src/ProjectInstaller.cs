/*
 * Installer that the .NET installer runs. It fills its Installers collection from the install
 * container in ascending Order and resolves Autofac through the binding redirect in the
 * executable's own .config file.
 */
using System;
using System.Collections.Generic;
using System.Configuration.Install;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Autofac;

namespace RALVIDOR.WindowsServices.Host64
{
    [System.ComponentModel.RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        public ProjectInstaller()
        {
            // Hooked up before the container is built, because building it is what loads Autofac.
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;

            var installBootstrapper = new InstallBootstrapper();
            var container = installBootstrapper.Build();

            var installers = container.Resolve<IEnumerable<Lazy<Installer, IInstallOrder>>>().OrderBy(meta => meta.Metadata.Order);

            foreach (var installer in installers)
            {
                Installers.Add(installer.Value);
            }            
        }

        /// <summary>
        /// Returns null for any assembly other than Autofac, and also when no redirect is found,
        /// which leaves the load failure in place.
        /// </summary>
        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            Assembly assembly = null;
            var assemblyFullName = new AssemblyName(args.Name);
            if (assemblyFullName.Name == "Autofac")
            {
                // CodeBase is a file URI, which XElement.Load accepts; the query takes the first
                // dependentAssembly under runtime/assemblyBinding whose assemblyIdentity name is
                // Autofac.
                var dependentAssembly = XElement.Load(Assembly.GetExecutingAssembly().CodeBase + ".config")
                .Descendants("runtime")
                .SelectMany(
                    runtime => runtime.Elements(XName.Get("assemblyBinding", "urn:schemas-microsoft-com:asm.v1")),
                    (runtime, assemblyBinding) => new { runtime, assemblyBinding = assemblyBinding })
                .SelectMany(c => c.assemblyBinding.Elements(XName.Get("dependentAssembly", "urn:schemas-microsoft-com:asm.v1")))
                .Where(d => (string)d
                    .Element(XName.Get("assemblyIdentity", "urn:schemas-microsoft-com:asm.v1"))
                    .Attribute("name") == "Autofac")
                .FirstOrDefault();

                if (dependentAssembly != null)
                {
                    var newVersion = new Version(dependentAssembly
                        .Element(XName.Get("bindingRedirect", "urn:schemas-microsoft-com:asm.v1"))
                        .Attribute("newVersion").Value);

                    // Only a request for a version other than the redirect's newVersion is
                    // reloaded, so a failing load of that version is not requested again from
                    // here.
                    if (newVersion != assemblyFullName.Version)
                    {
                        assemblyFullName.Version = newVersion;
                        assembly = Assembly.Load(assemblyFullName);
                    }
                }
            }

            return assembly;
        }
    }
}
