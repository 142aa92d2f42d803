/*
 * One release in the manifest: a version string and a file name, with a relative path built from
 * both and a numeric version comparison.
 */
using System.Runtime.Serialization;

namespace RALVIDOR.Contract
{
    [DataContract]
    public class ManifestItem
    {
        public ManifestItem()
        {
        }

        public ManifestItem(string installType, string version, string fileName)
        {
            Version = version;
            FileName = fileName;
        }

        [DataMember]
        public string Version { get; set; }

        [DataMember]
        public string FileName { get; set; }

        /// <summary>
        /// For Version "2.1" and FileName "setup.msi" this yields "2.1/setup.msi".
        /// </summary>
        public string GetRelativeUrl()
        {
            return Version + "/" + FileName;
        }

        /// <summary>
        /// Returns true only when this item's Version is numerically greater than the argument,
        /// compared one dot-separated segment at a time. An empty own Version is never newer, and
        /// an empty argument loses to any set Version.
        /// </summary>
        public bool IsNewer(string version)
        {
            if (string.IsNullOrEmpty(Version))
            {
                return false;
            }

            if (string.IsNullOrEmpty(version) && !string.IsNullOrEmpty(Version))
            {
                return true;
            }

            var decryptVersion = version.Split('.');
            var currentVersion = Version.Split('.');
            var versionCount = 0;

            foreach (var dv in decryptVersion)
            {
                var decryptVersionInt = int.Parse(dv);
                var currVersionInt = versionCount < currentVersion.Length ? int.Parse(currentVersion[versionCount]) : 0;
            
                if(currVersionInt > decryptVersionInt)
                {
                    return true;
                }
                else if(currVersionInt < decryptVersionInt)
                {
                    return false;
                }

                versionCount++;
            }

            // Segments beyond the argument's length count as newer only when nonzero: "1.2.1"
            // beats "1.2", but "1.2.0" does not.
            for (; versionCount < currentVersion.Length; versionCount++)
            {
                if (int.Parse(currentVersion[versionCount]) > 0)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
