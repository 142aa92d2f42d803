namespace RALVIDOR.Infrastructure.Controllers
{
    /// <summary>
    /// Interface implemented by any controller
    /// </summary>
    public interface IController
    {
        void Close();
        void Initialize();
    }
}
