/*
 * Declares one operation that collates users, taking no input and returning nothing.
 */
namespace RALVIDOR.Contract.Interfaces.Azure
{
    public interface IAPIUsers
    {
        void CollateUsers();
    }
}
