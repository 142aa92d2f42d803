/*
 * Maps webpack chunk names to their built JS and CSS file names, read from a stats.json file. Init
 * loads the file into two static dictionaries shared by the whole process, and GetJsFile and
 * GetCssFile look names up in them, so Init must run before any lookup. Entries accumulate across
 * Init calls and are never removed.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

namespace RALVIDOR.Common.Base.WebResources.Extensions
{
    public static class WebpackAssetsResolver
    {
        private static Dictionary<string, string> JsTags { get; set; } = new Dictionary<string, string>();

        private static Dictionary<string, string> CssTags { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// Initializes the specified web root path.
        /// </summary>
        /// <param name="webRootPathParam">The web root path parameter.</param>
        public static void Init(string webRootPathParam, string applicationRootParam)
        {
            // The file path is webRoot/applicationRoot/stats.json; a missing file makes OpenRead
            // throw.
            string filePath = Path.Combine(webRootPathParam, applicationRootParam, "stats.json");
            using (var fs = System.IO.File.OpenRead(filePath))
            {
                using (var sr = new StreamReader(fs))
                {
                    using (var reader = new Newtonsoft.Json.JsonTextReader(sr))
                    {
                        var o = Newtonsoft.Json.Linq.JObject.Load(reader);
                        var assetsByChunkName = o["assetsByChunkName"];

                        //Pluck all the js files from the assets and add to Tags
                        foreach (var chunkName in assetsByChunkName)
                        {
                            // Iterating a JObject yields its properties, so this cast holds. Each
                            // property name is a chunk name, and its value is either one file name
                            // or an array of them; non-string array elements are skipped.
                            var prop = (Newtonsoft.Json.Linq.JProperty)chunkName;
                            var propType = prop.Value.Type;

                            if (propType == Newtonsoft.Json.Linq.JTokenType.String)
                            {
                                AddEntry(prop.Name, prop.Value.Value<string>());
                            }
                            else if (propType == Newtonsoft.Json.Linq.JTokenType.Array)
                            {
                                var vals = prop.Values();
                                foreach (var val in vals)
                                {
                                    if (val.Type == Newtonsoft.Json.Linq.JTokenType.String)
                                    {
                                        AddEntry(prop.Name, val.Value<string>());
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds the entry.
        /// </summary>
        /// <param name="keyParam">The key parameter.</param>
        /// <param name="valueParam">The value parameter.</param>
        private static void AddEntry(string keyParam, string valueParam)
        {
            // Sorts each file by its exact, case-sensitive extension. Only the first .js file and
            // the first .css file per chunk are kept, and anything else, such as a .map file, is
            // dropped. Example: "main": ["main.js", "main.css", "main.js.map"] stores main.js and
            // main.css under "main".
            var ext = Path.GetExtension(valueParam);
            switch (ext)
            {
                case ".css":
                    if (!CssTags.ContainsKey(keyParam))
                    {
                        CssTags.Add(keyParam, valueParam);
                    }
                    break;
                case ".js":
                    if (!JsTags.ContainsKey(keyParam))
                    {
                        JsTags.Add(keyParam, valueParam);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Gets the js file.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <returns></returns>
        public static string GetJsFile(string filename)
        {
            // An unknown chunk name throws KeyNotFoundException rather than returning null;
            // GetCssFile behaves the same way.
            return JsTags[filename];
        }

        /// <summary>
        /// Gets the CSS file.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <returns></returns>
        public static string GetCssFile(string filename)
        {
            return CssTags[filename];
        }
    }
}
