/*
 * Exposes one shared Windows Forms modifier key, always Control, read-only.
 */
using System.Windows.Forms;

namespace RALVIDOR.Infrastructure
{
    public static class RALVIDORInfrastructureStaticValues
    {
        public static Keys HQModifierKey => Keys.Control;
    }
}
