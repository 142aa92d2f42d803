/*
 * Implements Prism's IModule with an empty constructor and an Initialize that does no work.
 */
using Prism.Modularity;

namespace RALVIDOR.About.Module
{
   public class AboutModule : IModule
   {
      public AboutModule()
      {
      }

      public void Initialize()
      { 
      }
   }
}
