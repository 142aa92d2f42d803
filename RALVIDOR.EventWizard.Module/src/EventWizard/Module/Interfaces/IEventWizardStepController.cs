using RALVIDOR.Base.Enums;
using RALVIDOR.Contract;
using System.Collections.Generic;

namespace RALVIDOR.EventWizard.Module.Interfaces
{
    public interface IEventWizardStepController
    {
        void OnOpenEventWizardStep();

        void ActivateStepView(WizardStep param);


        #region Check for active event and download status

        /// <summary>
        /// Tells whether the downloaded RALVIDOR data is current, so a step can decide to refresh before
        /// use.
        /// </summary>
        bool RALVIDORDataDownloadIsUpToDate();

        bool HasActiveEvent { get; }

        #endregion Check for active event and download status

        /// <summary>
        /// Builds the ordered step list; LinkedList keeps each step's neighbours for next and
        /// previous navigation.
        /// </summary>
        LinkedList<WizardInfo> InitializeWizardSteps();

    }
}
