/*
 * Installer that the install tooling finds through RunInstaller(true) when run with /i or /u. Its
 * constructor first hooks an assembly resolve handler, then builds the install container and adds
 * the installers in ascending IInstallOrder.Order. The handler answers only requests for Autofac,
 * loading the version named in the bindingRedirect of this executable's .config file.
 */
using Autofac;
using Autofac.Integration.Mef;
using System;
using System.Collections.Generic;
using System.Configuration.Install;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml.Linq;

namespace RALVIDOR.WindowsServices.SignalR
{
    [System.ComponentModel.RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        public ProjectInstaller()
        {
            //Redirect the Autofac assembly load to the version bound in the config file
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);

            var Bootstrapper = new InstallBootstrapper();

            var container = Bootstrapper.Build();

            // Ascending order puts the process installer (1) before the service installer (2);
            // each Lazy creates its installer only when Value is read in the loop.
            var ordereredInsallers = container.Resolve<IEnumerable<Lazy<Installer, IInstallOrder>>>().OrderBy(meta => meta.Metadata.Order);

            foreach (var install in ordereredInsallers)
            {
                Installers.Add(install.Value);
            }
        }

        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            Assembly assembly = null;

            var requestedAssemblyName = new AssemblyName(args.Name);

            // Any other name returns null, leaving the load failure to the runtime.
            if (requestedAssemblyName.Name == "Autofac")
            {
                XElement xdoc = XElement.Load(Assembly.GetExecutingAssembly().CodeBase + ".config");

                // runtime is unqualified, while assemblyBinding, dependentAssembly and
                // assemblyIdentity are in the asm.v1 namespace, as in .config files; the first
                // entry named Autofac wins.
                var dependentAssembly = xdoc.Descendants("runtime")
                .SelectMany(runtime => runtime.Elements(XName.Get("assemblyBinding", "urn:schemas-microsoft-com:asm.v1")),
                (runtime, assemblyBinding) => new { runtime, assemblyBinding })
                .SelectMany(x => x.assemblyBinding.Elements(XName.Get("dependentAssembly", "urn:schemas-microsoft-com:asm.v1")))
                .Where(x => (string)x.Element(XName.Get("assemblyIdentity", "urn:schemas-microsoft-com:asm.v1"))?.Attribute("name") == "Autofac")
                .FirstOrDefault();

                // With no matching entry, the requested version is loaded unchanged.
                if (dependentAssembly != null)
                {
                    requestedAssemblyName.Version = new Version(dependentAssembly.Element(XName.Get("bindingRedirect", "urn:schemas-microsoft-com:asm.v1")).Attribute("newVersion").Value);
                }

                assembly = Assembly.Load(requestedAssemblyName);
            }

            return assembly;
        }
    }
}
