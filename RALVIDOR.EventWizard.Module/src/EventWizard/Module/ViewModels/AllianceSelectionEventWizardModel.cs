/*
 * Holds the editable state of one alliance-selection row as a bindable object: an event id, a
 * number and a name, then one slot for a captain and one for each of three rounds, each slot with
 * raw text, a nullable team number, a nullable held number and a flag. The constructor copies
 * every value from an AllianceSelectionEventWizard record. After that, each property is a plain
 * field wrapped by Prism's SetProperty, which stores a new value and raises PropertyChanged only
 * when it differs from the old one. The class does no parsing, validation or cross-field updating,
 * so callers must keep the raw text and the parsed numbers in step.
 */
using RALVIDOR.Contract;
using Prism.Mvvm;
using System;

namespace RALVIDOR.EventWizard.Module.ViewModels
{
    /// <summary>
    /// The captain, round 1 and round 2 slots each carry six values: raw text, number, held number,
    /// substitute check, flag and tab index. Round 3 carries raw text, number, held number and
    /// flag, plus an enabled switch, with no substitute check or tab index.
    /// </summary>
    public class AllianceSelectionEventWizardModel : BindableBase
    {
        /// <summary>
        /// These are the backing fields for the properties below. Each is written through its
        /// property, except round3Enabled, which the constructor assigns directly.
        /// </summary>
        private Guid ralvidorEventId;
        private int number;
        private string name;
        /// <summary>
        /// The raw text and the parsed nullable number are two independent fields. Nothing in this
        /// class derives one from the other, so they can disagree if a caller sets only one.
        /// </summary>
        private string captainTeamNumberRaw;
        private int? captainTeamNumber;
        /// <summary>
        /// Null means no value. The held number is only copied from the source record and read or
        /// written by callers; no other member here touches it.
        /// </summary>
        private int? captainTeamNumberHold;
        private bool captainSubstituteChecked;
        private bool captainFlag;
        /// <summary>
        /// Tab indexes are plain ints with no range check. Only the captain and the first two
        /// rounds carry one.
        /// </summary>
        private int captainTabIndex;
        private string round1TeamNumberRaw;
        private int? round1TeamNumber;
        private int? round1TeamNumberHold;
        private bool round1SubstituteChecked;
        private bool round1Flag;
        private int round1TabIndex;
        private string round2TeamNumberRaw;
        private int? round2TeamNumber;
        private int? round2TeamNumberHold;
        private bool round2SubstituteChecked;
        private bool round2Flag;
        private int round2TabIndex;
        private string round3TeamNumberRaw;
        private int? round3TeamNumber;
        private int? round3TeamNumberHold;
        private bool round3Flag;
        /// <summary>
        /// Only round 3 has an enabled switch. It is set from the source record at construction and
        /// otherwise only through Round3Enabled.
        /// </summary>
        private bool round3Enabled;
        /// <summary>
        /// The last two fields apply to the whole row rather than to one slot.
        /// </summary>
        private bool substituteButtonEnabled;
        private bool showUndoSubstitution;

        /// <summary>
        /// Copies each value of the source record into the matching property. param must not be
        /// null, because its members are read with no check. No setter here triggers another
        /// setter, so the order of assignments within each slot group has no effect on the final
        /// state.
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
            // Assigned to the field rather than the property, so no PropertyChanged is raised. No
            // handler can be attached before the constructor returns, so the outcome matches the
            // other assignments.
            round3Enabled = param.Round3Enabled;
            Round3Flag = param.Round3Flag;

            ShowUndoSubstitution = param.ShowUndoSubstitution;
        }

        public Guid RALVIDOREventId
        {
            get
            {
                return ralvidorEventId;
            }

            set
            {
                // SetProperty compares the new value with the stored one using the default
                // equality comparer and raises PropertyChanged only on a change. Its bool result
                // is ignored here, as in every setter of this class.
                SetProperty(ref ralvidorEventId, value);
            }
        }

        public int Number
        {
            get
            {
                return number;
            }

            set
            {
                SetProperty(ref number, value);
            }
        }

        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                SetProperty(ref name, value);
            }
        }

        /// <summary>
        /// Raw captain entry text. It may be null or any string, since no parsing or validation
        /// happens on set.
        /// </summary>
        public string CaptainTeamNumberRaw
        {
            get
            {
                return captainTeamNumberRaw;
            }

            set
            {
                SetProperty(ref captainTeamNumberRaw, value);
            }
        }

        /// <summary>
        /// Setting this does not update CaptainTeamNumberRaw or CaptainFlag; each property notifies
        /// only for itself.
        /// </summary>
        public int? CaptainTeamNumber
        {
            get
            {
                return captainTeamNumber;
            }

            set
            {
                SetProperty(ref captainTeamNumber, value);
            }
        }

        public int? CaptainTeamNumberHold
        {
            get
            {
                return captainTeamNumberHold;
            }

            set
            {
                SetProperty(ref captainTeamNumberHold, value);
            }
        }

        public bool CaptainSubstituteChecked
        {
            get
            {
                return captainSubstituteChecked;
            }

            set
            {
                SetProperty(ref captainSubstituteChecked, value);
            }
        }

        public bool CaptainFlag
        {
            get
            {
                return captainFlag;
            }

            set
            {
                SetProperty(ref captainFlag, value);
            }
        }

        public int CaptainTabIndex
        {
            get
            {
                return captainTabIndex;
            }

            set
            {
                SetProperty(ref captainTabIndex, value);
            }
        }

        public string Round1TeamNumberRaw
        {
            get
            {
                return round1TeamNumberRaw;
            }

            set
            {
                SetProperty(ref round1TeamNumberRaw, value);
            }
        }

        public int? Round1TeamNumber
        {
            get
            {
                return round1TeamNumber;
            }

            set
            {
                SetProperty(ref round1TeamNumber, value);
            }
        }

        public int? Round1TeamNumberHold
        {
            get
            {
                return round1TeamNumberHold;
            }

            set
            {
                SetProperty(ref round1TeamNumberHold, value);
            }
        }

        public bool Round1SubstituteChecked
        {
            get
            {
                return round1SubstituteChecked;
            }

            set
            {
                SetProperty(ref round1SubstituteChecked, value);
            }
        }

        public bool Round1Flag
        {
            get
            {
                return round1Flag;
            }

            set
            {
                SetProperty(ref round1Flag, value);
            }
        }

        public int Round1TabIndex
        {
            get
            {
                return round1TabIndex;
            }

            set
            {
                SetProperty(ref round1TabIndex, value);
            }
        }

        public string Round2TeamNumberRaw
        {
            get
            {
                return round2TeamNumberRaw;
            }

            set
            {
                SetProperty(ref round2TeamNumberRaw, value);
            }
        }

        public int? Round2TeamNumber
        {
            get
            {
                return round2TeamNumber;
            }

            set
            {
                SetProperty(ref round2TeamNumber, value);
            }
        }

        public int? Round2TeamNumberHold
        {
            get
            {
                return round2TeamNumberHold;
            }

            set
            {
                SetProperty(ref round2TeamNumberHold, value);
            }
        }

        public bool Round2SubstituteChecked
        {
            get
            {
                return round2SubstituteChecked;
            }

            set
            {
                SetProperty(ref round2SubstituteChecked, value);
            }
        }

        public bool Round2Flag
        {
            get
            {
                return round2Flag;
            }

            set
            {
                SetProperty(ref round2Flag, value);
            }
        }

        public int Round2TabIndex
        {
            get
            {
                return round2TabIndex;
            }

            set
            {
                SetProperty(ref round2TabIndex, value);
            }
        }

        public string Round3TeamNumberRaw
        {
            get
            {
                return round3TeamNumberRaw;
            }

            set
            {
                SetProperty(ref round3TeamNumberRaw, value);
            }
        }

        public int? Round3TeamNumber
        {
            get
            {
                return round3TeamNumber;
            }

            set
            {
                SetProperty(ref round3TeamNumber, value);
            }
        }

        public int? Round3TeamNumberHold
        {
            get
            {
                return round3TeamNumberHold;
            }

            set
            {
                SetProperty(ref round3TeamNumberHold, value);
            }
        }

        public bool Round3Flag
        {
            get
            {
                return round3Flag;
            }

            set
            {
                SetProperty(ref round3Flag, value);
            }
        }

        /// <summary>
        /// Setting Round3Enabled after construction raises PropertyChanged, unlike the
        /// constructor's direct field write.
        /// </summary>
        public bool Round3Enabled
        {
            get
            {
                return round3Enabled;
            }

            set
            {
                SetProperty(ref round3Enabled, value);
            }
        }

        public bool SubstituteButtonEnabled
        {
            get
            {
                return substituteButtonEnabled;
            }

            set
            {
                SetProperty(ref substituteButtonEnabled, value);
            }
        }

        /// <summary>
        /// Like every property here, this setter does nothing beyond storing and notifying, so
        /// callers can set these in any order.
        /// </summary>
        public bool ShowUndoSubstitution
        {
            get
            {
                return showUndoSubstitution;
            }

            set
            {
                SetProperty(ref showUndoSubstitution, value);
            }
        }
    }
}
