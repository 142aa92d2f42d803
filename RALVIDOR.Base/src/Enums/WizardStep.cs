/*
 * Numbers the wizard steps implicitly from 0 in declaration order. Inserting a step shifts the
 * value of every step after it.
 */
namespace RALVIDOR.Base.Enums
{
    public enum WizardStep
    {
        DataDownload,
        EventSelection,

        TeamSelection_Practice,
        BuildSchedule_Practice,
        MatchMaker_Practice,
        ActivateSchedule_Practice,

        /// <summary>
        /// The qualification steps take 6 to 9, after the practice steps at 2 to 5.
        /// </summary>
        TeamSelection_Qualification,
        BuildSchedule_Qualification,
        MatchMaker_Qualification,
        ActivateSchedule_Qualification,
        AwardAssignment1,

        AllianceSelection,
        BuildSchedule_Playoff,
        ActivateSchedule_Playoff,

        AlternateSubstitution,
        AwardAssignment2,
        Wildcards,
        EventUpload,

        /// <summary>
        /// GameSpecificStepA through GameSpecificStepH take the values 18 to 25.
        /// </summary>
        GameSpecificStepA,
        GameSpecificStepB,
        GameSpecificStepC,
        GameSpecificStepD,
        GameSpecificStepE,
        GameSpecificStepF,
        GameSpecificStepG,
        GameSpecificStepH
    }
}
