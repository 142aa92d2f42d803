/*
 * Values read back from the PLC for one station, identified by alliance and station. It carries
 * the connection state, the emergency stop state and a new card status.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract.Interfaces;


namespace RALVIDOR.Contract
{
    public class DriverStationReadFromPLC : IDriverStationReadFromPLC
    {
        public AllianceType Alliance { get; set; }
        public StationType Station { get; set; }
        public bool Connection { get; set; }
        public bool EStop { get; set; }
        public CardStatusType CardNew { get; set; }
    }
}
