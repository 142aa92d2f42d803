/*
 * Serves an installer download page and streams installer files from a directory named in
 * settings. The select action maps the requested installer type to a file-name prefix and takes
 * the first file in that directory whose name starts with it. It returns that file as a binary
 * download. If no file matches, the action returns 404; any exception gives 500 with the exception
 * message.
 */
using RALVIDOR.Contract.Interfaces;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using System;
using System.IO;
using System.Linq;
using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.FieldServer.Web.Services
{
    public class RALVIDORInstallersController : Controller
    {
        ILogger logger;
        ISettingsDataService settingsDataService;

        public RALVIDORInstallersController(ISettingsWithNotifyDataService settingsDataServiceParam, ILogger<RALVIDORInstallersController> loggerParam)
        {
            logger = loggerParam;
            settingsDataService = settingsDataServiceParam;
        }

        /// <summary>
        /// Three paths reach the same default Index view; the ~ roots the second path at the site
        /// root, and Order ranks the three templates.
        /// </summary>
        [Route("RALVIDORInstallers", Order = 1)]
        [Route("~/SELVIBEXDownloads", Order = 2)]
        [Route("RALVIDORInstallersIndex", Order = 3)]
        public IActionResult Index()
        {
            return View();
        }


        [Route("RALVIDORInstallersSelect/{installerType}")]
        public IActionResult RALVIDORInstallersSelect(RALVIDORInstallersType installerType)
        {
            try
            {
                // The directory is read from settings on every request, so a change to the setting
                // applies to the next download.
                var currentDirectory = settingsDataService.RALVIDORInstallersPath;
                DirectoryInfo thisDirectory = new DirectoryInfo(currentDirectory);
                FileInfo installer = null;
                // An enum value without a case leaves installer null and so yields 404.
                switch (installerType)
                {
                    // GetFiles lists only top-level files, in no guaranteed order, so when several
                    // files share a prefix, the one served is not fixed; this StartsWith is
                    // case-sensitive.
                    case RALVIDORInstallersType.AudienceInstaller: installer = thisDirectory.GetFiles().FirstOrDefault(x => x.Name.StartsWith("AudienceDisplayInstaller")); break;
                    case RALVIDORInstallersType.FTAAppUWP: installer = thisDirectory.GetFiles().FirstOrDefault(x => x.Name.StartsWith("FTAApp.UWP")); break;
                    case RALVIDORInstallersType.RadioKiosk: installer = thisDirectory.GetFiles().FirstOrDefault(x => x.Name.StartsWith("SELVIBEXEventRadioKiosk")); break;
                    case RALVIDORInstallersType.RobotSimulator: installer = thisDirectory.GetFiles().FirstOrDefault(x => x.Name.StartsWith("SELVIBEXRobotSim")); break;
                }

                if (installer == null)
                {
                    return NotFound();
                }

                // The octet-stream type and the download name make the browser save the file under
                // its own name.
                return PhysicalFile(installer.FullName, "application/octet-stream", installer.Name);
            }
            catch (Exception ex)
            {
                return StatusCode(500, ex.Message);
            }
        }
    }
}
