/*
 * Holds one row of alliance selection state for the event wizard as bindable properties, filled
 * once from an AllianceSelectionEventWizard passed to the constructor. Each setter goes through
 * Prism's SetProperty. SetProperty stores the value and raises PropertyChanged only when the new
 * value differs from the current one under the type's default equality. The row has a captain slot
 * and three round slots. Each slot carries a nullable team number, a raw string, a hold value and
 * a flag as separate properties, and nothing here keeps them in step. The constructor only reads
 * from its argument, and the class never writes back to it.
 */
using System;

using Prism.Mvvm;

namespace RALVIDOR.Contract
{
    public class AllianceSelectionEventWizardModel : BindableBase
    {
        /// <summary>
        /// Copies each value from param through the public setters, so each copy runs SetProperty,
        /// but no handler can be attached yet, so no one sees these first notifications. A null
        /// param throws NullReferenceException at the first read. Round 3 has no substitute-checked
        /// or tab-index value to copy.
        /// </summary>
        public AllianceSelectionEventWizardModel(AllianceSelectionEventWizard param)
        {
            RALVIDOREventId = param.RALVIDOREventId;
            Number = param.Number;
            Name = param.Name;
            SubstituteButtonEnabled = param.SubstituteButtonEnabled;
            CaptainTeamNumber = param.CaptainTeamNumber;
            CaptainTeamNumberRaw = param.CaptainTeamNumberRaw;
            CaptainSubstituteChecked = param.CaptainSubstituteChecked;
            CaptainTeamNumberHold = param.CaptainTeamNumberHold;
            CaptainFlag = param.CaptainFlag;
            CaptainTabIndex = param.CaptainTabIndex;
            Round1TeamNumber = param.Round1TeamNumber;
            Round1TeamNumberHold = param.Round1TeamNumberHold;
            Round1TeamNumberRaw = param.Round1TeamNumberRaw;
            Round1SubstituteChecked = param.Round1SubstituteChecked;
            Round1Flag = param.Round1Flag;
            Round1TabIndex = param.Round1TabIndex;
            Round2TeamNumber = param.Round2TeamNumber;
            Round2TeamNumberHold = param.Round2TeamNumberHold;
            Round2SubstituteChecked = param.Round2SubstituteChecked;
            Round2TeamNumberRaw = param.Round2TeamNumberRaw;
            Round2Flag = param.Round2Flag;
            Round2TabIndex = param.Round2TabIndex;
            Round3TeamNumber = param.Round3TeamNumber;
            Round3TeamNumberHold = param.Round3TeamNumberHold;
            Round3TeamNumberRaw = param.Round3TeamNumberRaw;
            // Assigns the backing field rather than the Round3Enabled property, so this one value
            // skips SetProperty and raises no PropertyChanged; during construction that makes no
            // visible difference.
            round3Enabled = param.Round3Enabled;
            Round3Flag = param.Round3Flag;
            ShowUndoSubstitution = param.ShowUndoSubstitution;
        }

        /// <summary>
        /// Guid compares by value, so assigning the same id again raises no notification.
        /// </summary>
        public Guid RALVIDOREventId
        {
            get => ralvidorEventId;
            set => SetProperty(ref ralvidorEventId, value, nameof(RALVIDOREventId));
        }

        private Guid ralvidorEventId;

        public int Number
        {
            get => number;
            set => SetProperty(ref number, value, nameof(Number));
        }

        private int number;

        /// <summary>
        /// Strings compare by content under the default comparer. Assigning an equal string, even a
        /// different instance, raises nothing, while null and empty count as different values.
        /// </summary>
        public string Name
        {
            get => name;
            set => SetProperty(ref name, value, nameof(Name));
        }

        private string name;


        /// <summary>
        /// Text form of the captain's team number, kept apart from CaptainTeamNumber. Setting one
        /// never parses into or updates the other, so a caller that edits one must set the other
        /// itself.
        /// </summary>
        public string CaptainTeamNumberRaw
        {
            get => captainTeamNumberRaw;
            set => SetProperty(ref captainTeamNumberRaw, value, nameof(CaptainTeamNumberRaw));
        }

        private string captainTeamNumberRaw;

        /// <summary>
        /// Null means no number. Setting null over null is a no-op, but going from null to 0 raises
        /// a change, because the nullable comparison treats them as unequal.
        /// </summary>
        public int? CaptainTeamNumber
        {
            get => captainTeamNumber;
            set => SetProperty(ref captainTeamNumber, value, nameof(CaptainTeamNumber));
        }

        private int? captainTeamNumber;

        /// <summary>
        /// A second int? beside CaptainTeamNumber that this class only stores; no rule here links
        /// the two.
        /// </summary>
        public int? CaptainTeamNumberHold
        {
            get => captainTeamNumberHold;
            set => SetProperty(ref captainTeamNumberHold, value, nameof(CaptainTeamNumberHold));
        }

        private int? captainTeamNumberHold;

        public bool CaptainSubstituteChecked
        {
            get => captainSubstituteChecked;
            set => SetProperty(ref captainSubstituteChecked, value, nameof(CaptainSubstituteChecked));
        }

        private bool captainSubstituteChecked;

        public bool CaptainFlag
        {
            get => captainFlag;
            set => SetProperty(ref captainFlag, value, nameof(CaptainFlag));
        }

        private bool captainFlag;

        /// <summary>
        /// Plain int with no range check, so any value, negative included, is stored and announced.
        /// </summary>
        public int CaptainTabIndex
        {
            get => captainTabIndex;
            set => SetProperty(ref captainTabIndex, value, nameof(CaptainTabIndex));
        }

        private int captainTabIndex;

        /// <summary>
        /// Round 1 repeats the captain's set one for one: raw text, number, hold, substitute check,
        /// flag and tab index, each independent of the others.
        /// </summary>
        public string Round1TeamNumberRaw
        {
            get => round1TeamNumberRaw;
            set => SetProperty(ref round1TeamNumberRaw, value, nameof(Round1TeamNumberRaw));
        }

        private string round1TeamNumberRaw;


        public int? Round1TeamNumber
        {
            get => round1TeamNumber;
            set => SetProperty(ref round1TeamNumber, value, nameof(Round1TeamNumber));
        }

        private int? round1TeamNumber;

        public int? Round1TeamNumberHold
        {
            get => round1TeamNumberHold;
            set => SetProperty(ref round1TeamNumberHold, value, nameof(Round1TeamNumberHold));
        }

        private int? round1TeamNumberHold;

        public bool Round1SubstituteChecked
        {
            get => round1SubstituteChecked;
            set => SetProperty(ref round1SubstituteChecked, value, nameof(Round1SubstituteChecked));
        }

        private bool round1SubstituteChecked;

        public bool Round1Flag
        {
            get => round1Flag;
            set => SetProperty(ref round1Flag, value, nameof(Round1Flag));
        }

        private bool round1Flag;

        public int Round1TabIndex
        {
            get => round1TabIndex;
            set => SetProperty(ref round1TabIndex, value, nameof(Round1TabIndex));
        }

        private int round1TabIndex;

        public string Round2TeamNumberRaw
        {
            get => round2TeamNumberRaw;
            set => SetProperty(ref round2TeamNumberRaw, value, nameof(Round2TeamNumberRaw));
        }

        private string round2TeamNumberRaw;

        public int? Round2TeamNumber
        {
            get => round2TeamNumber;
            set => SetProperty(ref round2TeamNumber, value, nameof(Round2TeamNumber));
        }

        private int? round2TeamNumber;

        public int? Round2TeamNumberHold
        {
            get => round2TeamNumberHold;
            set => SetProperty(ref round2TeamNumberHold, value, nameof(Round2TeamNumberHold));
        }

        private int? round2TeamNumberHold;

        public bool Round2SubstituteChecked
        {
            get => round2SubstituteChecked;
            set => SetProperty(ref round2SubstituteChecked, value, nameof(Round2SubstituteChecked));
        }

        private bool round2SubstituteChecked;

        public bool Round2Flag
        {
            get => round2Flag;
            set => SetProperty(ref round2Flag, value, nameof(Round2Flag));
        }

        private bool round2Flag;

        public int Round2TabIndex
        {
            get => round2TabIndex;
            set => SetProperty(ref round2TabIndex, value, nameof(Round2TabIndex));
        }

        private int round2TabIndex;

        /// <summary>
        /// Round 3 has raw text, number, hold and flag but no substitute check or tab index;
        /// Round3Enabled below is its extra switch.
        /// </summary>
        public string Round3TeamNumberRaw
        {
            get => round3TeamNumberRaw;
            set => SetProperty(ref round3TeamNumberRaw, value, nameof(Round3TeamNumberRaw));
        }

        private string round3TeamNumberRaw;

        public int? Round3TeamNumber
        {
            get => round3TeamNumber;
            set => SetProperty(ref round3TeamNumber, value, nameof(Round3TeamNumber));
        }

        private int? round3TeamNumber;

        public int? Round3TeamNumberHold
        {
            get => round3TeamNumberHold;
            set => SetProperty(ref round3TeamNumberHold, value, nameof(Round3TeamNumberHold));
        }

        private int? round3TeamNumberHold;

        public bool Round3Flag
        {
            get => round3Flag;
            set => SetProperty(ref round3Flag, value, nameof(Round3Flag));
        }

        private bool round3Flag;

        public bool Round3Enabled
        {
            get => round3Enabled;
            set => SetProperty(ref round3Enabled, value, nameof(Round3Enabled));
        }

        private bool round3Enabled;

        /// <summary>
        /// One switch for the whole row rather than one per slot; the class does not derive it from
        /// any SubstituteChecked value.
        /// </summary>
        public bool SubstituteButtonEnabled
        {
            get => substituteButtonEnabled;
            set => SetProperty(ref substituteButtonEnabled, value, nameof(SubstituteButtonEnabled));
        }

        private bool substituteButtonEnabled;

        /// <summary>
        /// Stored as given; nothing here sets it from the hold values or substitute checks.
        /// </summary>
        public bool ShowUndoSubstitution
        {
            get => showUndoSubstitution;
            set => SetProperty(ref showUndoSubstitution, value, nameof(ShowUndoSubstitution));
        }

        private bool showUndoSubstitution;
    }
}
