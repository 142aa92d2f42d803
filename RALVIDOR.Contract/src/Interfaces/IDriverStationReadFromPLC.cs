/*
 * Read-only station state as read back: alliance, station, Connection, EStop and new card status.
 */
using System;

namespace RALVIDOR.Contract.Interfaces
{
    public interface IDriverStationReadFromPLC
    {
       
        Common.Base.Enums.AllianceType Alliance { get; }
        Common.Base.Enums.StationType Station { get; }
        Boolean Connection { get; }
        Boolean EStop { get; }

        Common.Base.Enums.CardStatusType CardNew { get; }
    }
}
