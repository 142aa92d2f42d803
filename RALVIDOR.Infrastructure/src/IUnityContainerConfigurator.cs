using Microsoft.Practices.Unity;


namespace RALVIDOR.Infrastructure
{
    /// <summary>
    /// Interface for classes that configure the Unity-based container that implement the composition of an Infrastructure module
    /// </summary>
    public interface IUnityContainerConfigurator
    {
        void Configure(IUnityContainer container);        
    }
}
