using RALVIDOR.About.Module.ViewModels;
using RALVIDOR.Base.Enums;
using RALVIDOR.Contract;
using System.Reflection;
using Xunit;

namespace RALVIDOR.Shell.Tests
{
    public class AboutTests
    {
        /// <summary>
        /// RALVIDOR.About.Module's About view model as its view gets it: the build's file version, the
        /// embedded licence, and the software update's download progress that the hub's
        /// AzureBlobEventStatusChanged brings (its handler is posted to the WPF dispatcher; the test
        /// calls the handler it posts).
        /// </summary>
        [Fact]
        public void AboutShowsVersionLicenceAndUpdateDownload()
        {
            using (var env = new Env("ABOUT"))
            {
                var about = env.Get<AboutViewModel>();
                Assert.Equal(typeof(AboutViewModel).Assembly.GetCustomAttribute<AssemblyFileVersionAttribute>().Version, about.VersionNumber);
                Assert.Contains("RALVIDOR Field Management System license", about.LicenseText);

                Env.Call(about, "onAzureBlobEventStatusChanged", new AzureBlobEventStatus { EventType = AzureBlobEventTypes.ArchiveUpload, EventProgress = "10.00", EventSizeBytes = 1 });
                Assert.Null(about.DownloadProgressText);
                Assert.False(about.DownloadStatsVisible);

                Env.Call(about, "onAzureBlobEventStatusChanged", new AzureBlobEventStatus { EventType = AzureBlobEventTypes.SoftwareUpdate, EventProgress = "50.00", EventSizeBytes = 5 * 1024 * 1024 });
                Assert.Equal("50.00", about.DownloadProgressText);
                Assert.Equal("5 MB", about.DownloadFullFileSizeDisplay);
                Assert.True(about.DownloadStatsVisible);
            }
        }
    }
}
