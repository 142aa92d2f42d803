/*
 * Provides an initialization hook for the area that does nothing.
 */
using System.Web;

namespace RALVIDOR.FieldServer.Web.GameSpecific
{
    public static class Initializer
    {
        public static void Initialize()
        {
            return; 
        }

    }
}
