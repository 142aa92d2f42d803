/*
 * Holds the shared match-scoring state for both alliances and keeps each alliance's score
 * calculator in step with its scoring view model. The constructor stores the injected services and
 * reads the two alliance calculators from the game calculator. It also reads the primary field
 * address and the field type from settings. Property changes from a scoring view model reach
 * AllianceScoringChanged, which copies the named value into the calculator. The cargo checks
 * compute an achievement flag from the calculator's counts, broadcast it through the game-specific
 * hub client and write it back to the view model. Reset clears the calculators and view models,
 * restores cargo thresholds from settings, then re-sends both alliances' scores.
 */
using RALVIDOR.Common.Base;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.GameSpecific.Module.Match.Interfaces;
using RALVIDOR.GameSpecific.S2022;
using RALVIDOR.GameSpecific.S2022.Enums;
using RALVIDOR.GameSpecific.S2022.Interfaces;
using Microsoft.Extensions.Logging;
using Prism.Regions;
using System;

namespace RALVIDOR.GameSpecific.Module.Match.Controllers
{
	/// <summary>
	/// The alliance view models have public setters and are assigned from outside, while the Loaded
	/// flags can only be changed by this class or its subclasses.
	/// </summary>
	public class GameSpecificControllerBase
	{
		public bool BlueScoringViewModelLoaded { get; protected set; } = false;
		public bool RedScoringViewModelLoaded { get; protected set; } = false;

		public bool BlueSpecificDetailsViewModelLoaded { get; protected set; } = false;
		public bool RedSpecificDetailsViewModelLoaded { get; protected set; } = false;
		public IAllianceScoringViewModel BlueAllianceScoringViewModel { get; set; }
		public IAllianceScoringViewModel RedAllianceScoringViewModel { get; set; }
		
		public IGameSpecificDetailsViewModel GameSpecificDetailsViewModel { get; set; }

		public IAllianceSpecificDetailsViewModel BlueAllianceSpecificDetailsViewModel { get; set; }
		public IAllianceSpecificDetailsViewModel RedAllianceSpecificDetailsViewModel { get; set; }

		public IAllianceGenericScoreCalculator BlueGenericScoreCalculator { get; private set; }
		public IAllianceGenericScoreCalculator RedGenericScoreCalculator { get; private set; }

		protected Uri primaryFieldUri;
		protected IRegionManager regionManager;
		protected ILogger logger;

		protected FieldTypes currentFieldType;

		protected IGameScoreCalculator gameScoreCalculator;
		protected IInfrastructureHubClient hubClient;
		protected IGameSpecificHubClient gameSpecificHubClient;
		/// <summary>
		/// Each factory builds a service for a given field type and address, such as
		/// currentFieldType and primaryFieldUri.
		/// </summary>
		protected Func<FieldTypes, Uri, ISystemBaseDataService> systemService;
		protected Func<FieldTypes, Uri, IMatchDataService> dataService;
		protected Func<FieldTypes, Uri, IRankingsDataService> dataServiceRankings;

		protected Func<FieldTypes, Uri, IMatchGameSpecificDataService> dataServiceGameSpecific;
		protected ISettingsDataService settingsService;
		protected IMessageBoxService messageBoxService;
		/// <summary>
		/// True only while Reset runs; the finally block clears it even if a reset step throws.
		/// </summary>
		protected bool performingReset = false;


		public GameSpecificControllerBase(Func<FieldTypes, Uri, ISystemBaseDataService> systemServiceParam,
										  Func<FieldTypes, Uri, IMatchDataService> dataServiceParam,
										  Func<FieldTypes, Uri, IRankingsDataService> dataServiceRankingsParam,
										  Func<FieldTypes, Uri, IMatchGameSpecificDataService> dataServiceGameSpecificParam,
										  ISettingsWithNotifyDataService settingsServiceParam,
										  IMessageBoxService messageBoxServiceParam,
										  IInfrastructureHubClient hubClientParam,
										  IGameSpecificHubClient gameSpecificHubClientParam,
										  IGameScoreCalculator gameScoreCalculatorParam,
										  IRegionManager regionManagerParam,
										  ILogger<GameSpecificControllerBase> loggerParam)
		{
			systemService = systemServiceParam;
			dataService = dataServiceParam;
			dataServiceRankings = dataServiceRankingsParam;
			dataServiceGameSpecific = dataServiceGameSpecificParam;
			settingsService = settingsServiceParam;
			messageBoxService = messageBoxServiceParam;

			hubClient = hubClientParam;
			gameSpecificHubClient = gameSpecificHubClientParam;

			gameScoreCalculator = gameScoreCalculatorParam;
			// The alliance calculators are read once here, and these properties have private
			// setters, so they keep the instances present at construction.
			BlueGenericScoreCalculator = gameScoreCalculator.BlueAllianceScoreCalculator;
			RedGenericScoreCalculator = gameScoreCalculator.RedAllianceScoreCalculator;

			regionManager = regionManagerParam;
			logger = loggerParam;

			primaryFieldUri = new Uri("http://" + settingsService.PrimaryFieldConnectionString);
			currentFieldType = settingsService.FieldType;
		}

		public bool ScoringIsValid(out string[] errorParams)
		{
			// Reads the manual-scoring override; a null value becomes false through
			// GetValueOrDefault below.
			bool? useManual = settingsService.OverrideUsingManualScoring != null ? settingsService.OverrideUsingManualScoring : settingsService.OverrideUsingManualScoring;
			// Validation is delegated to the game calculator with both alliance view models, and
			// it fills errorParams.
			return gameScoreCalculator.ScoringIsValid(out errorParams, BlueAllianceScoringViewModel, RedAllianceScoringViewModel, useManual.GetValueOrDefault());
		}


		public void CheckCargoBonusCompleteness(AllianceType allianceParam, IAllianceScoreCalculator calcParam, IAllianceScoringViewModel scoringParam, bool inMatchReview = false)
		{
			ScoringElementChangedData scoreChangeData = new ScoringElementChangedData();
			// Only the cargo-bonus bit is set in ScoringElementChanged for this update.
			scoreChangeData.ScoringElementChanged |= ScoringElementChangeType.Cargo_Bonus_Achieved;

			// The required total depends on autonomous cargo: if auto lower plus upper reaches
			// CargoAutoThreshold the short threshold applies, otherwise the long one. For example,
			// with an auto threshold of 5, 3 lower plus 2 upper auto cargo selects the short
			// threshold.
			int ts = (calcParam.Auto_Cargo_Lower + calcParam.Auto_Cargo_Upper) >= gameScoreCalculator.CargoAutoThreshold ? gameScoreCalculator.CargoBonusShortThreshold : gameScoreCalculator.CargoBonusLongThreshold;
			// Total cargo over both periods and both goal levels; e.g. 5 in auto plus 12 in teleop
			// gives 17, which is compared with the chosen threshold.
			int gs = calcParam.Auto_Cargo_Lower + calcParam.Auto_Cargo_Upper + calcParam.Teleop_Cargo_Lower + calcParam.Teleop_Cargo_Upper;
			scoreChangeData.Cargo_Bonus_Achieved = (gs >= ts);

			// Only Red and Blue are broadcast; any other alliance value sends nothing, but the
			// view model below is still updated.
			switch (allianceParam)
			{
				case AllianceType.Red:
					gameSpecificHubClient.RedScoringElementsChanged(scoreChangeData);
					break;
				case AllianceType.Blue:
					gameSpecificHubClient.BlueScoringElementsChanged(scoreChangeData);
					break;
			}

			// The cast cannot fail because the flag was assigned just above.
			scoringParam.CargoBonusRankingPointAchieved = (bool)scoreChangeData.Cargo_Bonus_Achieved;
			AllianceScoringChanged(scoringParam, calcParam, "Cargo_Bonus_Achieved");

		}

		public void CheckAutoCargoCompleteness(AllianceType allianceParam, IAllianceScoreCalculator calcParam, IAllianceScoringViewModel scoringParam, bool inMatchReview = false)
		{
			ScoringElementChangedData scoreChangeData = new ScoringElementChangedData();
			scoreChangeData.ScoringElementChanged |= ScoringElementChangeType.Auto_Cargo_Achieved;

			// With a threshold of 5, auto cargo of 4 lower and 1 upper gives true, while 4 and 0
			// gives false.
			scoreChangeData.Auto_Cargo_Achieved = (calcParam.Auto_Cargo_Lower + calcParam.Auto_Cargo_Upper) >= gameScoreCalculator.CargoAutoThreshold;

			// As in the bonus check, only Red and Blue values are broadcast.
			switch (allianceParam)
			{
				case AllianceType.Red:
					gameSpecificHubClient.RedScoringElementsChanged(scoreChangeData);
					break;
				case AllianceType.Blue:
					gameSpecificHubClient.BlueScoringElementsChanged(scoreChangeData);
					break;
			}

			scoringParam.AutoCargoAchieved = (bool)scoreChangeData.Auto_Cargo_Achieved;
			AllianceScoringChanged(scoringParam, calcParam, "Auto_Cargo_Achieved");
		}
		public void Reset()
		{
			try
			{
				// Marks the reset as in progress for the duration of the steps below.
				performingReset = true;

				// The calculators are reached through gameScoreCalculator here, not through the
				// cached BlueGenericScoreCalculator and RedGenericScoreCalculator properties.
				gameScoreCalculator.BlueAllianceScoreCalculator.Reset();
				gameScoreCalculator.RedAllianceScoreCalculator.Reset();


				// The thresholds go back to the settings defaults, undoing any changes made to
				// them on gameScoreCalculator during the match.
				gameScoreCalculator.CargoBonusLongThreshold = settingsService.DefaultThreshold_CargoBonus_Long;
				gameScoreCalculator.CargoAutoThreshold = settingsService.DefaultThreshold_CargoAuto;
				gameScoreCalculator.CargoBonusShortThreshold = settingsService.DefaultThreshold_CargoBonus_Short;


				// These two view models are called without a null check, so both must be assigned
				// before Reset runs; the detail view models below may be absent.
				BlueAllianceScoringViewModel.Reset();
				RedAllianceScoringViewModel.Reset();


				BlueAllianceSpecificDetailsViewModel?.Reset();
				RedAllianceSpecificDetailsViewModel?.Reset();
				GameSpecificDetailsViewModel?.Reset();


				// Sent last, after every value has been cleared, so the data sent for both
				// alliances reflects the reset state.
				gameScoreCalculator.BlueAllianceScoreCalculator.SendScoreChangedData();
				gameScoreCalculator.RedAllianceScoreCalculator.SendScoreChangedData();
			}
			finally
			{
				performingReset = false;
			}
		}

		/// <summary>
		/// Clears both scoring Loaded flags and logs the start and end; subclasses can override it
		/// to add work.
		/// </summary>
		public virtual void OnScoringViewModelLoaded()
		{
			logger.LogInformation("Begin: OnScoringViewModelLoaded");
			BlueScoringViewModelLoaded = false;
			RedScoringViewModelLoaded = false;
			logger.LogInformation("End: OnScoringViewModelLoaded");
		}
		/// <summary>
		/// Copies the one view-model property named by propertyParam into the matching calculator
		/// field; names without a case are ignored. The method is static and touches only its
		/// arguments.
		/// </summary>
		protected static void AllianceScoringChanged(IAllianceScoringViewModel vmParam, IAllianceScoreCalculator calcParam, string propertyParam)
		{
			switch (propertyParam)
			{
				case "Station1.Taxi":
					// Outside review, a Red view model's station 1 reads RobotScoring3 and its
					// station 3 reads RobotScoring1. Blue, and any view model in review, map
					// straight across, and station 2 is never swapped.
					if (vmParam.InReview)
						calcParam.Robot1AutoLine = vmParam.RobotScoring1.Taxi;
					else
						calcParam.Robot1AutoLine = vmParam.Alliance == AllianceType.Blue ? vmParam.RobotScoring1.Taxi : vmParam.RobotScoring3.Taxi;
					break;

				case "Station2.Taxi":
					calcParam.Robot2AutoLine = vmParam.RobotScoring2.Taxi;
					break;

				case "Station3.Taxi":
					if (vmParam.InReview)
						calcParam.Robot3AutoLine = vmParam.RobotScoring3.Taxi;
					else
						calcParam.Robot3AutoLine = vmParam.Alliance == AllianceType.Blue ? vmParam.RobotScoring3.Taxi : vmParam.RobotScoring1.Taxi;
					break;


				// Hangar entry uses the same station mirroring as Taxi.
				case "Station1.HangarEntry":
					if (vmParam.InReview)
						calcParam.Robot1EndGameEntry = vmParam.RobotScoring1.HangarEntry;
					else
						calcParam.Robot1EndGameEntry = vmParam.Alliance == AllianceType.Blue ? vmParam.RobotScoring1.HangarEntry : vmParam.RobotScoring3.HangarEntry;
					break;

				case "Station2.HangarEntry":
					calcParam.Robot2EndGameEntry = vmParam.RobotScoring2.HangarEntry;
					break;

				case "Station3.HangarEntry":
					if (vmParam.InReview)
						calcParam.Robot3EndGameEntry = vmParam.RobotScoring3.HangarEntry;
					else
						calcParam.Robot3EndGameEntry = vmParam.Alliance == AllianceType.Blue ? vmParam.RobotScoring3.HangarEntry : vmParam.RobotScoring1.HangarEntry;
					break;

				case "HubCargoCounts":
					// Replaces the calculator's whole cargo-count object. The per-cell cases below
					// write into the Lower and Upper parts of whichever object the calculator then
					// holds.
					calcParam.MatchTotalCargoCounts = vmParam.HubCargoCounts;
					break;

				case "Auto.Cargo_Lower":
					calcParam.Auto_Cargo_Lower = vmParam.GoalScoring_Auto.Cargo_Lower;
					break;

				case "Auto.Cargo_Upper":
					calcParam.Auto_Cargo_Upper = vmParam.GoalScoring_Auto.Cargo_Upper;
					break;

				case "Teleop.Cargo_Lower":
					calcParam.Teleop_Cargo_Lower = vmParam.GoalScoring_Teleop.Cargo_Lower;
					break;

				case "Teleop.Cargo_Upper":
					calcParam.Teleop_Cargo_Upper = vmParam.GoalScoring_Teleop.Cargo_Upper;
					break;

				// Each cell case sets one position of one goal level; e.g. "CargoUpperRed" writes
				// only Upper.Red.
				case "CargoLowerFar":
					calcParam.MatchTotalCargoCounts.Lower.Far = vmParam.CargoLowerFar;
					break;

				case "CargoLowerBlue":
					calcParam.MatchTotalCargoCounts.Lower.Blue = vmParam.CargoLowerBlue;
					break;

				case "CargoLowerRed":
					calcParam.MatchTotalCargoCounts.Lower.Red = vmParam.CargoLowerRed;
					break;

				case "CargoLowerNear":
					calcParam.MatchTotalCargoCounts.Lower.Near = vmParam.CargoLowerNear;
					break;

				case "CargoUpperFar":
					calcParam.MatchTotalCargoCounts.Upper.Far = vmParam.CargoUpperFar;
					break;

				case "CargoUpperBlue":
					calcParam.MatchTotalCargoCounts.Upper.Blue = vmParam.CargoUpperBlue;
					break;

				case "CargoUpperRed":
					calcParam.MatchTotalCargoCounts.Upper.Red = vmParam.CargoUpperRed;
					break;

				case "CargoUpperNear":
					calcParam.MatchTotalCargoCounts.Upper.Near = vmParam.CargoUpperNear;
					break;

				// Adjustment points and foul counts are copied as they are, with no range check
				// here.
				case "AdjustPoints":
					calcParam.AdjustPoints = vmParam.AdjustPoints;
					break;
				case "FoulCount":
					calcParam.FoulCount = vmParam.FoulCount;
					break;

				case "TechFoulCount":
					calcParam.TechFoulCount = vmParam.TechFoulCount;
					break;
				default:
					break;
			}
		}
	}
}
