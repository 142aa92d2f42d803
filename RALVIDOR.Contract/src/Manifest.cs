/*
 * Serializable list of release versions that can pick out the newest one.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RALVIDOR.Contract
{
    [DataContract]
    public class Manifest
    {
        private List<ManifestItem> _versions = new List<ManifestItem>();

        /// <summary>
        /// Seeds the search with an empty item, so the first entry with a non-empty Version wins by
        /// IsNewer's rule. Later entries replace it only when strictly newer, and the method
        /// returns null when no entry has a Version.
        /// </summary>
        public ManifestItem GetLatestVersion()
        {
            var latestVersion = new ManifestItem();

            foreach (var item in Versions)
            {
                if (item.IsNewer(latestVersion.Version))
                {
                    latestVersion = item;
                }
            }

            if (string.IsNullOrEmpty(latestVersion.Version))
            {
                return null;
            }

            return latestVersion;
        }

        [DataMember]
        public List<ManifestItem> Versions
        {
            get { return _versions; }
            set { _versions = value; }
        }
    }
}
