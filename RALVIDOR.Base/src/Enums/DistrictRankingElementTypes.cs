/*
 * Names the four district ranking point elements, with implicit values 0 to 3.
 */
namespace RALVIDOR.Base.Enums
{
    public enum DistrictRankingElementTypes
    {
        QualPoints,
        AlliancePoints,
        PlayoffPoints,
        AwardPoints
    }
}
