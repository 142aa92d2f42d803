// Stand-in for Prism.Services.Dialogs (Prism.Wpf); the project names only the namespace.
namespace Prism.Services.Dialogs
{
    public interface IDialogService { }
}
