// Stand-in for Syncfusion.Licensing.SyncfusionLicenseProvider: the stand-in controls need no licence, so the
// registration call is accepted as is; no key is held and none is checked.
namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        public static void RegisterLicense(string licenseKey) { }
    }
}
