/*
 * Contract for a controller that adds OnOpenAbout to IController's members.
 */
using RALVIDOR.Contract.Interfaces;

namespace RALVIDOR.About.Module.Interfaces
{
   public interface IAboutController : IController
   {
      void OnOpenAbout();
   }
}
