/*
 * Installer that the install tooling finds through RunInstaller(true). Its constructor builds the
 * install container and resolves every registered Installer together with its order metadata. It
 * then adds them as child installers in ascending Order, so the process installer (1) comes before
 * the service installer (2).
 */
using Autofac;
using Autofac.Builder;
using Autofac.Integration.Mef;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.Linq;

namespace RALVIDOR.FieldServer.Web
{
  [RunInstaller(true)]
  public class ProjectInstaller : Installer
  {
    public ProjectInstaller()
    {
      var bootstrapper = new InstallBootstrapper();
      Autofac.IContainer container = bootstrapper.Build();

      var installers = container.Resolve<IEnumerable<Lazy<Installer, IInstallOrder>>>();
      var installerOrder = installers.OrderBy(meta => meta.Metadata.Order);

      foreach (var installer in installerOrder)
      {
        base.Installers.Add(installer.Value);
      }

    }
  }
}
