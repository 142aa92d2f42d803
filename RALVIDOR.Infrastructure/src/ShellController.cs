/*
 * Holds the shell view passed at construction; only this class can replace it.
 */
namespace RALVIDOR.Infrastructure
{
    public class ShellController
    {
        public IShellView View { get; private set; }

        public ShellController(IShellView view)
        {
            View = view;
        }
    }
}
