// Stand-in for Prism.IActiveAware (Prism.Core); the project names only the namespace Prism.
using System;

namespace Prism
{
    public interface IActiveAware
    {
        bool IsActive { get; set; }
        event EventHandler IsActiveChanged;
    }
}
