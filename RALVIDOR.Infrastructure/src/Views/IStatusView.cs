/*
 * Lets callers toggle a view's progress indicator without knowing its concrete type.
 */
using RALVIDOR.Infrastructure.Models;
using System.Windows.Controls.Primitives;

namespace RALVIDOR.Infrastructure.Views
{
    public interface IStatusView
    {
        void ShowProgressBar(bool visible);
    }
}
