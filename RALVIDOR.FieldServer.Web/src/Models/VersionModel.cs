/*
 * Holds a single version number as a string.
 */
namespace RALVIDOR.FieldServer.Web.Models
{
    public class VersionModel
    {
        public string VersionNumber { get; set; }
    }
}
