/*
 * Contract for a game-specific wizard controller, holding a settable link back to the main event
 * wizard controller.
 */
using RALVIDOR.Base.Enums;
using RALVIDOR.Contract;
using System.Collections.Generic;
using System.ComponentModel;

namespace RALVIDOR.EventWizard.Module.Interfaces
{
    public interface IEventWizardGameGenericController
    {
        IEventWizardController EventWizardController { get; set; }

        #region Click handlers for Wizard Steps

        void ActivateStepView(WizardStep param);

        #endregion Click handlers for Wizard Steps

        void SetFieldToAwardsMode();

        bool CanGenerateMatchSchedule { get; }

        /// <summary>
        /// Matches the DoWorkEventHandler signature, so it can be attached to a BackgroundWorker's
        /// DoWork event.
        /// </summary>
        void generateMatchScheduleWorker_DoWork(object sender, DoWorkEventArgs e);

        LinkedList<WizardInfo> InitializeWizardSteps(LinkedList<WizardInfo> param);
    }

}
