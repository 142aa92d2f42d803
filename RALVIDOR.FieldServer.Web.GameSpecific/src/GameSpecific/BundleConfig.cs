/*
 * Holds the area's bundle registration, which adds no bundles to the collection.
 */
using System.Web;
using System.Web.Optimization;

namespace RALVIDOR.FieldServer.Web.GameSpecific
{
    class BundleConfig
    {
        
        internal static void RegisterBundles(BundleCollection bundles)
        {
        }
    
    }
}
