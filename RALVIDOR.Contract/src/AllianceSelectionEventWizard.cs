/*
 * Mutable state for one alliance in an alliance selection wizard, tied to an event id and an
 * alliance number. The captain and each of rounds 1 to 3 has its own set of slot fields: raw text,
 * a nullable team number, a second nullable "Hold" number, a substitute checkbox state and a flag.
 * It has no logic, so keeping these fields consistent with each other is up to the code that uses
 * it.
 */
using System;

namespace RALVIDOR.Contract
{
    public class AllianceSelectionEventWizard
    {
        public Guid RALVIDOREventId { get; set; }
        public int Number { get; set; }
        public string Name { get; set; }
        public bool SubstituteButtonEnabled { get; set; }

        /// <summary>
        /// The raw string is kept apart from the nullable int, so the two can hold different values
        /// and neither is derived from the other here.
        /// </summary>
        public string CaptainTeamNumberRaw { get; set; }
        public int? CaptainTeamNumber { get; set; }
        public int? CaptainTeamNumberHold { get; set; }
        public bool CaptainSubstituteChecked { get; set; }
        public bool CaptainFlag { get; set; }
        public int CaptainTabIndex { get; set; }

        public string Round1TeamNumberRaw { get; set; }
        public int? Round1TeamNumber { get; set; }
        public int? Round1TeamNumberHold { get; set; }
        public bool Round1SubstituteChecked { get; set; }
        public bool Round1Flag { get; set; }
        public int Round1TabIndex { get; set; }

        public string Round2TeamNumberRaw { get; set; }
        public int? Round2TeamNumber { get; set; }
        public int? Round2TeamNumberHold { get; set; }
        public bool Round2SubstituteChecked { get; set; }
        public bool Round2Flag { get; set; }
        public int Round2TabIndex { get; set; }

        public string Round3TeamNumberRaw { get; set; }
        public int? Round3TeamNumberHold { get; set; }
        public bool Round3SubstituteChecked { get; set; }
        public int? Round3TeamNumber { get; set; }
        /// <summary>
        /// Round 3 is the only slot with an Enabled switch, and unlike the other three slots it has
        /// no TabIndex.
        /// </summary>
        public bool Round3Enabled { get; set; }
        public bool Round3Flag { get; set; }

        public bool ShowUndoSubstitution { get; set; }
    }
}
