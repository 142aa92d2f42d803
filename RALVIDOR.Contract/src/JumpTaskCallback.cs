using System.Collections.Generic;

namespace RALVIDOR.Contract
{
    /// <summary>
    /// Called when a jump list task is run; gets the extra arguments given with it, or null.
    /// </summary>
    public delegate void JumpTaskCallback(List<string> optionalAdditionalArgs);
}
