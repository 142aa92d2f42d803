using System;

namespace RALVIDOR.Base.Enums
{
    /// <summary>
    /// Zero means the version was not checked.
    /// </summary>
    public enum VersionStatus
    {
        unknown=0, //Not checked.
        preferred=1, //A version we'd like to be sitting on, due to new features.
        good=2, //A Version that has been tested and validated.
        bad=3 //Known bad version.
    }
}
