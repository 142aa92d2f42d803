namespace RALVIDOR.Common.Base.Enums
{
    public enum FIRSTEventDetailTypes
    {
        /// <summary>
        /// Zero is Unknown, so an unset detail type reads as Unknown.
        /// </summary>
        Unknown = 0,
        AnnouncementWeb = 1,
        EventEditToken = 2,
        PublicAgendaURL = 3,
        HousingInformationURL = 4,
        JudgeAdvisorAwardToken = 5
    }
}
