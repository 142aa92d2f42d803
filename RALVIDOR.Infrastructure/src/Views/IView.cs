using System;
using Microsoft.Practices.Composite.Regions;

namespace RALVIDOR.Infrastructure.Views
{
    /// <summary>
    /// Basic View Interface Type
    /// </summary>
    public interface IView
    {
        void Show();

        /// <summary>
        /// Region manager used to place this view in the shell.
        /// </summary>
        IRegionManager RegionManager { get; set; }
    }
}
