/*
 * Contract for a message broker with initialize, start and stop calls.
 */
namespace RALVIDOR.Match.Module.Services
{
    public interface IMessageBrokerService
    {
        void Inititalize();

        void Start();
        void Stop();    
    }
}
