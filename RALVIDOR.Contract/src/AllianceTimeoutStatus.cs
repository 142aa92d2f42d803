/*
 * Carries one alliance's number, name, tri-state timeout-used flag and a linked event note.
 */
using RALVIDOR.DataModel.TablesV1;

namespace RALVIDOR.Contract {
    public class AllianceTimeoutStatus {
        public AllianceTimeoutStatus() {
        }
        /// <summary>
        /// Assigns each of the four properties from param; a null param throws
        /// NullReferenceException.
        /// </summary>
        public AllianceTimeoutStatus(AllianceTimeoutStatus param) {
            this.Number = param.Number;
            this.Name = param.Name;
            this.TimeoutUsed = param.TimeoutUsed;
            this.CorrespondingNote = param.CorrespondingNote;
        }

        public int Number { get; set; }
        public string Name { get; set; }
        public bool? TimeoutUsed { get; set; }
        public EventNote CorrespondingNote { get; set; }
    }
}
