/*
 * Checks the six alliance station team numbers on a match play view model. Each station gets one
 * rule chain with three kinds of check. The number must be among its alliance's valid selections.
 * It must be present when a playoff match is being played. It must differ from every other filled
 * station on either alliance. Each condition is scoped to the single validator before it, so each
 * check stands on its own, and failures are reported against the station's own property.
 */
using FluentValidation;

using RALVIDOR.Match.Module.ViewModels;

namespace RALVIDOR.Match.Module.Validators
{
    /// <summary>
    /// Validates a MatchPlayTeamsDoViewModel whose station properties are nullable numbers. An
    /// empty station means no team has been chosen for it.
    /// </summary>
    public class MatchPlayTeamsDoValidator : AbstractValidator<MatchPlayTeamsDoViewModel>
    {
        /// <summary>
        /// All rules are registered once, when the validator is built. FluentValidation then
        /// evaluates them on each Validate call, reading the station values and MatchController as
        /// they are at that moment, not at construction.
        /// </summary>
        public MatchPlayTeamsDoValidator()
        {
            // Blue station 1 chain. Each When passes ApplyConditionTo.CurrentValidator so it gates
            // only the validator directly before it. With FluentValidation's default, a When gates
            // every earlier validator in the chain, so the last HasValue pair would also silence
            // the membership and playoff checks. The membership check needs its HasValue guard
            // because teamNumber.Value throws on an empty station. For example, 1678 becomes
            // "1678" and must appear in ValidBlueSelections. The NotEqual checks run only when
            // both stations are filled, so two empty stations never count as a clash.
            RuleFor(dm => dm.BlueStation1TeamNumber)
                .Must((vm, teamNumber) => vm.ValidBlueSelections.Contains(teamNumber.Value.ToString())).When(vm => vm.BlueStation1TeamNumber.HasValue, ApplyConditionTo.CurrentValidator).WithMessage("{PropertyValue} is not a valid team number")
                .Must(teamNumber => teamNumber.HasValue).When(vm => vm.MatchController.CurrentLevel == Common.Base.Enums.TournamentLevel.Playoff && vm.MatchController.MatchMode == Base.Enums.MatchModeType.Play, ApplyConditionTo.CurrentValidator).WithMessage("Must have team number for playoff match")
                .NotEqual(vm => vm.BlueStation2TeamNumber).When(vm => vm.BlueStation1TeamNumber.HasValue && vm.BlueStation2TeamNumber.HasValue, ApplyConditionTo.CurrentValidator).WithMessage("{PropertyName} has the same value as BlueStation2TeamNumber")
                .NotEqual(vm => vm.BlueStation3TeamNumber).When(vm => vm.BlueStation1TeamNumber.HasValue && vm.BlueStation3TeamNumber.HasValue, ApplyConditionTo.CurrentValidator).WithMessage("{PropertyName} has the same value as BlueStation3TeamNumber")
                .NotEqual(vm => vm.RedStation1TeamNumber).When(vm => vm.BlueStation1TeamNumber.HasValue && vm.RedStation1TeamNumber.HasValue, ApplyConditionTo.CurrentValidator).WithMessage("{PropertyName} has the same value as RedStation1TeamNumber")
                .NotEqual(vm => vm.RedStation2TeamNumber).When(vm => vm.BlueStation1TeamNumber.HasValue && vm.RedStation2TeamNumber.HasValue, ApplyConditionTo.CurrentValidator).WithMessage("{PropertyName} has the same value as RedStation2TeamNumber")
                .NotEqual(vm => vm.RedStation3TeamNumber).When(vm => vm.BlueStation1TeamNumber.HasValue && vm.RedStation3TeamNumber.HasValue, ApplyConditionTo.CurrentValidator).WithMessage("{PropertyName} has the same value as RedStation3TeamNumber");

            // Blue station 2 repeats the pattern against its five peers. Each pair is checked from
            // both sides, so if Blue 1 and Blue 2 both hold 254, one error is recorded on each
            // property, and each message names the other station.
            RuleFor(dm => dm.BlueStation2TeamNumber)
                .Must((vm, teamNumber) => vm.ValidBlueSelections.Contains(teamNumber.Value.ToString())).When(vm => vm.BlueStation2TeamNumber.HasValue, ApplyConditionTo.CurrentValidator).WithMessage("{PropertyValue} is not a valid team number")
                .Must(teamNumber => teamNumber.HasValue).When(vm => vm.MatchController.CurrentLevel == Common.Base.Enums.TournamentLevel.Playoff && vm.MatchController.MatchMode == Base.Enums.MatchModeType.Play, ApplyConditionTo.CurrentValidator).WithMessage("Must have team number for playoff match")
                .NotEqual(vm => vm.BlueStation1TeamNumber).When(vm => vm.BlueStation2TeamNumber.HasValue && vm.BlueStation1TeamNumber.HasValue, ApplyConditionTo.CurrentValidator).WithMessage("{PropertyName} has the same value as BlueStation1TeamNumber")
                .NotEqual(vm => vm.BlueStation3TeamNumber).When(vm => vm.BlueStation2TeamNumber.HasValue && vm.BlueStation3TeamNumber.HasValue, ApplyConditionTo.CurrentValidator).WithMessage("{PropertyName} has the same value as BlueStation3TeamNumber")
                .NotEqual(vm => vm.RedStation1TeamNumber).When(vm => vm.BlueStation2TeamNumber.HasValue && vm.RedStation1TeamNumber.HasValue, ApplyConditionTo.CurrentValidator).WithMessage("{PropertyName} has the same value as RedStation1TeamNumber")
                .NotEqual(vm => vm.RedStation2TeamNumber).When(vm => vm.BlueStation2TeamNumber.HasValue && vm.RedStation2TeamNumber.HasValue, ApplyConditionTo.CurrentValidator).WithMessage("{PropertyName} has the same value as RedStation2TeamNumber")
                .NotEqual(vm => vm.RedStation3TeamNumber).When(vm => vm.BlueStation2TeamNumber.HasValue && vm.RedStation3TeamNumber.HasValue, ApplyConditionTo.CurrentValidator).WithMessage("{PropertyName} has the same value as RedStation3TeamNumber");

            // Blue station 3 is also compared with all three red stations, so the same team cannot
            // be placed on both alliances. The playoff rule fires only when the level is Playoff
            // and the mode is Play, so an empty station passes in every other combination. In that
            // one case an empty station gets only the playoff error, because its other checks are
            // skipped.
            RuleFor(dm => dm.BlueStation3TeamNumber)
                .Must((vm, teamNumber) => vm.ValidBlueSelections.Contains(teamNumber.Value.ToString())).When(vm => vm.BlueStation3TeamNumber.HasValue, ApplyConditionTo.CurrentValidator).WithMessage("{PropertyValue} is not a valid team number")
                .Must(teamNumber => teamNumber.HasValue).When(vm => vm.MatchController.CurrentLevel == Common.Base.Enums.TournamentLevel.Playoff && vm.MatchController.MatchMode == Base.Enums.MatchModeType.Play, ApplyConditionTo.CurrentValidator).WithMessage("Must have team number for playoff match")
                .NotEqual(vm => vm.BlueStation1TeamNumber).When(vm => vm.BlueStation3TeamNumber.HasValue && vm.BlueStation1TeamNumber.HasValue, ApplyConditionTo.CurrentValidator).WithMessage("{PropertyName} has the same value as BlueStation1TeamNumber")
                .NotEqual(vm => vm.BlueStation2TeamNumber).When(vm => vm.BlueStation3TeamNumber.HasValue && vm.BlueStation2TeamNumber.HasValue, ApplyConditionTo.CurrentValidator).WithMessage("{PropertyName} has the same value as BlueStation2TeamNumber")
                .NotEqual(vm => vm.RedStation1TeamNumber).When(vm => vm.BlueStation3TeamNumber.HasValue && vm.RedStation1TeamNumber.HasValue, ApplyConditionTo.CurrentValidator).WithMessage("{PropertyName} has the same value as RedStation1TeamNumber")
                .NotEqual(vm => vm.RedStation2TeamNumber).When(vm => vm.BlueStation3TeamNumber.HasValue && vm.RedStation2TeamNumber.HasValue, ApplyConditionTo.CurrentValidator).WithMessage("{PropertyName} has the same value as RedStation2TeamNumber")
                .NotEqual(vm => vm.RedStation3TeamNumber).When(vm => vm.BlueStation3TeamNumber.HasValue && vm.RedStation3TeamNumber.HasValue, ApplyConditionTo.CurrentValidator).WithMessage("{PropertyName} has the same value as RedStation3TeamNumber");

            // Red chains take membership from ValidRedSelections instead of the blue list, so a
            // number accepted for blue can still fail here. FluentValidation fills {PropertyValue}
            // with the entered number and {PropertyName} with this property's name. The other
            // station's name is written literally into each message text.
            RuleFor(dm => dm.RedStation1TeamNumber)
                .Must((vm, teamNumber) => vm.ValidRedSelections.Contains(teamNumber.Value.ToString())).When(vm => vm.RedStation1TeamNumber.HasValue, ApplyConditionTo.CurrentValidator).WithMessage("{PropertyValue} is not a valid team number")
                .Must(teamNumber => teamNumber.HasValue).When(vm => vm.MatchController.CurrentLevel == Common.Base.Enums.TournamentLevel.Playoff && vm.MatchController.MatchMode == Base.Enums.MatchModeType.Play, ApplyConditionTo.CurrentValidator).WithMessage("Must have team number for playoff match")
                .NotEqual(vm => vm.BlueStation1TeamNumber).When(vm => vm.RedStation1TeamNumber.HasValue && vm.BlueStation1TeamNumber.HasValue, ApplyConditionTo.CurrentValidator).WithMessage("{PropertyName} has the same value as BlueStation1TeamNumber")
                .NotEqual(vm => vm.BlueStation2TeamNumber).When(vm => vm.RedStation1TeamNumber.HasValue && vm.BlueStation2TeamNumber.HasValue, ApplyConditionTo.CurrentValidator).WithMessage("{PropertyName} has the same value as BlueStation2TeamNumber")
                .NotEqual(vm => vm.BlueStation3TeamNumber).When(vm => vm.RedStation1TeamNumber.HasValue && vm.BlueStation3TeamNumber.HasValue, ApplyConditionTo.CurrentValidator).WithMessage("{PropertyName} has the same value as BlueStation3TeamNumber")
                .NotEqual(vm => vm.RedStation2TeamNumber).When(vm => vm.RedStation1TeamNumber.HasValue && vm.RedStation2TeamNumber.HasValue, ApplyConditionTo.CurrentValidator).WithMessage("{PropertyName} has the same value as RedStation2TeamNumber")
                .NotEqual(vm => vm.RedStation3TeamNumber).When(vm => vm.RedStation1TeamNumber.HasValue && vm.RedStation3TeamNumber.HasValue, ApplyConditionTo.CurrentValidator).WithMessage("{PropertyName} has the same value as RedStation3TeamNumber");

            // Red station 2 leaves only itself out of its comparisons. The checks are listed pair
            // by pair rather than derived from a collection, so adding a station means adding a
            // NotEqual to this chain and to every other chain.
            RuleFor(dm => dm.RedStation2TeamNumber)
                .Must((vm, teamNumber) => vm.ValidRedSelections.Contains(teamNumber.Value.ToString())).When(vm => vm.RedStation2TeamNumber.HasValue, ApplyConditionTo.CurrentValidator).WithMessage("{PropertyValue} is not a valid team number")
                .Must(teamNumber => teamNumber.HasValue).When(vm => vm.MatchController.CurrentLevel == Common.Base.Enums.TournamentLevel.Playoff && vm.MatchController.MatchMode == Base.Enums.MatchModeType.Play, ApplyConditionTo.CurrentValidator).WithMessage("Must have team number for playoff match")
                .NotEqual(vm => vm.BlueStation1TeamNumber).When(vm => vm.RedStation2TeamNumber.HasValue && vm.BlueStation1TeamNumber.HasValue, ApplyConditionTo.CurrentValidator).WithMessage("{PropertyName} has the same value as BlueStation1TeamNumber")
                .NotEqual(vm => vm.BlueStation2TeamNumber).When(vm => vm.RedStation2TeamNumber.HasValue && vm.BlueStation2TeamNumber.HasValue, ApplyConditionTo.CurrentValidator).WithMessage("{PropertyName} has the same value as BlueStation2TeamNumber")
                .NotEqual(vm => vm.BlueStation3TeamNumber).When(vm => vm.RedStation2TeamNumber.HasValue && vm.BlueStation3TeamNumber.HasValue, ApplyConditionTo.CurrentValidator).WithMessage("{PropertyName} has the same value as BlueStation3TeamNumber")
                .NotEqual(vm => vm.RedStation1TeamNumber).When(vm => vm.RedStation2TeamNumber.HasValue && vm.RedStation1TeamNumber.HasValue, ApplyConditionTo.CurrentValidator).WithMessage("{PropertyName} has the same value as RedStation1TeamNumber")
                .NotEqual(vm => vm.RedStation3TeamNumber).When(vm => vm.RedStation2TeamNumber.HasValue && vm.RedStation3TeamNumber.HasValue, ApplyConditionTo.CurrentValidator).WithMessage("{PropertyName} has the same value as RedStation3TeamNumber");

            // Red station 3 completes the six chains. Together they require every filled station
            // to hold a distinct number. In a playoff match being played, all six must also be
            // filled and valid for their alliance.
            RuleFor(dm => dm.RedStation3TeamNumber)
                .Must((vm, teamNumber) => vm.ValidRedSelections.Contains(teamNumber.Value.ToString())).When(vm => vm.RedStation3TeamNumber.HasValue, ApplyConditionTo.CurrentValidator).WithMessage("{PropertyValue} is not a valid team number")
                .Must(teamNumber => teamNumber.HasValue).When(vm => vm.MatchController.CurrentLevel == Common.Base.Enums.TournamentLevel.Playoff && vm.MatchController.MatchMode == Base.Enums.MatchModeType.Play, ApplyConditionTo.CurrentValidator).WithMessage("Must have team number for playoff match")
                .NotEqual(vm => vm.BlueStation1TeamNumber).When(vm => vm.RedStation3TeamNumber.HasValue && vm.BlueStation1TeamNumber.HasValue, ApplyConditionTo.CurrentValidator).WithMessage("{PropertyName} has the same value as BlueStation1TeamNumber")
                .NotEqual(vm => vm.BlueStation2TeamNumber).When(vm => vm.RedStation3TeamNumber.HasValue && vm.BlueStation2TeamNumber.HasValue, ApplyConditionTo.CurrentValidator).WithMessage("{PropertyName} has the same value as BlueStation2TeamNumber")
                .NotEqual(vm => vm.BlueStation3TeamNumber).When(vm => vm.RedStation3TeamNumber.HasValue && vm.BlueStation3TeamNumber.HasValue, ApplyConditionTo.CurrentValidator).WithMessage("{PropertyName} has the same value as BlueStation3TeamNumber")
                .NotEqual(vm => vm.RedStation1TeamNumber).When(vm => vm.RedStation3TeamNumber.HasValue && vm.RedStation1TeamNumber.HasValue, ApplyConditionTo.CurrentValidator).WithMessage("{PropertyName} has the same value as RedStation1TeamNumber")
                .NotEqual(vm => vm.RedStation2TeamNumber).When(vm => vm.RedStation3TeamNumber.HasValue && vm.RedStation2TeamNumber.HasValue, ApplyConditionTo.CurrentValidator).WithMessage("{PropertyName} has the same value as RedStation2TeamNumber");
        }
    }
}
