/*
 * Flat report row for an announcer's schedule: a description and match number, then the same seven
 * fields for each of four red and four blue stations. Each station has an int team number and text
 * for team name, school, nickname, location, robot name and a surrogate marker, so every one of
 * the eight stations adds one number and six strings.
 */
namespace RALVIDOR.Common.Contract.ViewModels.Reports
{
    public class AnnouncerScheduleViewModel
    {
        public string Description { get; set; }
        public int MatchNumber { get; set; }
        /// <summary>
        /// Non-nullable, so an empty station reads as 0 rather than null, unlike the nullable team
        /// numbers in the other schedule rows.
        /// </summary>
        public int RedStation1TeamNumber { get; set; }
        public string RedStation1TeamName { get; set; }
        public string RedStation1SchoolName { get; set; }
        public string RedStation1NickName { get; set; }
        public string RedStation1Location { get; set; }
        public string RedStation1RobotName { get; set; }
        /// <summary>
        /// Held as text, not bool, so its display value is whatever the code filling the row
        /// writes; the same holds for every station's IsSurrogate here.
        /// </summary>
        public string RedStation1IsSurrogate { get; set; }
        public int RedStation2TeamNumber { get; set; }
        public string RedStation2TeamName { get; set; }
        public string RedStation2SchoolName { get; set; }
        public string RedStation2NickName { get; set; }
        public string RedStation2Location { get; set; }
        public string RedStation2RobotName { get; set; }
        public string RedStation2IsSurrogate { get; set; }
        public int RedStation3TeamNumber { get; set; }
        public string RedStation3TeamName { get; set; }
        public string RedStation3SchoolName { get; set; }
        public string RedStation3NickName { get; set; }
        public string RedStation3Location { get; set; }
        public string RedStation3RobotName { get; set; }
        public string RedStation3IsSurrogate { get; set; }
        /// <summary>
        /// Station 4 exists on both alliances in this row, while the bypass, cards and schedule
        /// detail rows stop at station 3.
        /// </summary>
        public int RedStation4TeamNumber { get; set; }
        public string RedStation4TeamName { get; set; }
        public string RedStation4SchoolName { get; set; }
        public string RedStation4NickName { get; set; }
        public string RedStation4Location { get; set; }
        public string RedStation4RobotName { get; set; }
        public string RedStation4IsSurrogate { get; set; }
        public int BlueStation1TeamNumber { get; set; }
        public string BlueStation1TeamName { get; set; }
        public string BlueStation1SchoolName { get; set; }
        public string BlueStation1NickName { get; set; }
        public string BlueStation1Location { get; set; }
        public string BlueStation1RobotName { get; set; }
        public string BlueStation1IsSurrogate { get; set; }
        public int BlueStation2TeamNumber { get; set; }
        public string BlueStation2TeamName { get; set; }
        public string BlueStation2SchoolName { get; set; }
        public string BlueStation2NickName { get; set; }
        public string BlueStation2Location { get; set; }
        public string BlueStation2RobotName { get; set; }
        public string BlueStation2IsSurrogate { get; set; }
        public int BlueStation3TeamNumber { get; set; }
        public string BlueStation3TeamName { get; set; }
        public string BlueStation3SchoolName { get; set; }
        public string BlueStation3NickName { get; set; }
        public string BlueStation3Location { get; set; }
        public string BlueStation3RobotName { get; set; }
        public string BlueStation3IsSurrogate { get; set; }
        public int BlueStation4TeamNumber { get; set; }
        public string BlueStation4TeamName { get; set; }
        public string BlueStation4SchoolName { get; set; }
        public string BlueStation4NickName { get; set; }
        public string BlueStation4Location { get; set; }
        public string BlueStation4RobotName { get; set; }
        public string BlueStation4IsSurrogate { get; set; }
    }
}
