/*
 * Minimal lifecycle shared by controllers: parameterless Initialize and Close calls.
 */
namespace RALVIDOR.Contract.Interfaces
{
    public interface IController
    {
        void Close();
        void Initialize();
    }
}
