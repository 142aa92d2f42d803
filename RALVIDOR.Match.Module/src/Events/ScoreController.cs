using System;
using RALVIDOR.Contract;

namespace RALVIDOR.Match.Module.Events
{
    /// <summary>
    /// Defines some static generic functions to work with score controllers
    /// </summary>
    public class ScoreController
    {
        /// <summary>
        /// Gets the alliance type based on the controller number
        /// </summary>
        /// <param name="controllerNumber">Controller Number</param>
        /// <returns>Alliance Type</returns>
        public static AllianceType GetAllianceType(int controllerNumber)
        {
            // Numbers outside 1 to 6 match no case and return Red.
            AllianceType alliance = AllianceType.Red;

            switch (controllerNumber)
            {
                case 1:
                case 2:
                case 3:
                    alliance = AllianceType.Red;
                    break;
               case 4:
               case 5:
               case 6:
                    alliance = AllianceType.Blue;
                    break;
            }


            return alliance;
        }

        /// <summary>
        /// Gets the station type based on the controller number
        /// </summary>
        /// <param name="controllerNumber">Controller Number</param>
        /// <returns>Station Type</returns>
        public static StationType GetStationType(int controllerNumber)
        {
            // Controllers 1-3 and 4-6 map in order to stations One, Two and Three, so 5 gives Two.
            // Numbers outside 1 to 6 return One.
            StationType station = StationType.Station1;

            switch (controllerNumber)
            {
                case 1:
                case 4:
                    station = StationType.Station1;
                    break;
                case 2:
                case 5:
                    station = StationType.Station2;
                    break;
                case 3:
                case 6:
                    station = StationType.Station3;
                    break;
            }

            return station;
        }

        /// <summary>
        /// Sets the reference alliance type and station type enumerations based on the controller number
        /// </summary>
        /// <param name="controllerNumber">Controller Number</param>
        /// <param name="alliance">Alliance Type</param>
        /// <param name="station">Station Type</param>
        public static void SetAllianceAndStationType(int controllerNumber, ref AllianceType alliance, ref StationType station)
        {
            // Must agree with GetAllianceType and GetStationType. For numbers outside 1 to 6
            // neither ref argument is assigned, so callers keep the values they passed in.
            switch (controllerNumber)
            {
                case 1:
                    alliance = AllianceType.Red;
                    station = StationType.Station1;
                    break;
                case 2:
                    alliance = AllianceType.Red;
                    station = StationType.Station2;
                    break;
                case 3:
                    alliance = AllianceType.Red;
                    station = StationType.Station3;
                    break;
                case 4:
                    alliance = AllianceType.Blue;
                    station = StationType.Station1;
                    break;
                case 5:
                    alliance = AllianceType.Blue;
                    station = StationType.Station2;
                    break;
                case 6:
                    alliance = AllianceType.Blue;
                    station = StationType.Station3;
                    break;
            }
        }
    }
}
