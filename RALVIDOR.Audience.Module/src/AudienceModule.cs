using Prism.Modularity;
using RALVIDOR.Contract.Interfaces;

namespace RALVIDOR.Audience.Module
{
    /// <summary>
    /// Prism module entry point; registrations are in AudienceModuleConfiguration. Initialize starts
    /// the audience controller once the shell controller has read the display settings.
    /// </summary>
    public class AudienceModule : IModule
    {
        private readonly IAudienceController audienceController;

        public AudienceModule(IAudienceController audienceControllerParam)
        {
            audienceController = audienceControllerParam;
        }

        public void Initialize()
        {
            audienceController.Initialize();
        }
    }
}
