/*
 * Extends the inherited region-name constants with two string keys for tab regions.
 */
namespace RALVIDOR.FieldTest.Module
{
    public class RegionNames : Infrastructure.RegionNames
    {
        public const string LightsAndSignsTab = "FieldTest_LightsAndSignsRegion";
        public const string NetworkCommunicationTab = "FieldTest_NetworkCommunicationRegion";
    }
}
