/*
 * Holds the bindable alliance slots for a quarterfinal, semifinal and final bracket display and
 * fills them from an AudienceBracket. Setting Bracket walks each round's alliance numbers and
 * builds a display iAlliance for each from the bracket's alliance list. It asks
 * RALVIDORStaticValues which color and slot that alliance holds in that round, then assigns it to
 * the matching Q, S or F property, which raises a change notification. TournamentStyle and
 * WinTrophyData are read during that walk, so they need to be set before Bracket. The acronym
 * setters relabel only the semifinal and final slots that still carry their placeholder names.
 */
using RALVIDOR.Audience.Module.GameSpecific;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract;
using RALVIDOR.DataService.GameSpecific;
using RALVIDOR.GameSpecific.S2022;
using RALVIDOR.Infrastructure;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Mvvm;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media.Animation;

namespace RALVIDOR.Audience.Module.GameSpecific.ViewModels
{
	public class BracketFinalViewModel : BindableBase
	{
		public string EventDescription
		{
			get { return eventDescription; }
			set { SetProperty(ref eventDescription, value); }
		}

		/// <summary>
		/// Defaults to Standard, so alliances built before this is changed show their plain
		/// alliance number as the name.
		/// </summary>
		AudienceTournamentStyleType tournamentStyle = AudienceTournamentStyleType.Standard;
		public AudienceTournamentStyleType TournamentStyle
		{
			get { return tournamentStyle; }
			set { SetProperty(ref tournamentStyle, value); }
		}

		/// <summary>
		/// Write-only. Each assignment overwrites only the slots its alliances map to, and every
		/// other slot keeps its earlier value. A null bracket or a null quarterfinal list returns
		/// before any round is processed, so every slot is left unchanged.
		/// </summary>
		public AudienceBracket Bracket
		{
			set
			{
				if (value == null || value.AlliancesInQF == null) return;
				foreach (var qfA in value.AlliancesInQF)
				{
					var af = new iAlliance(value.Alliances.FirstOrDefault(a => a.AllianceNumber == qfA), TournamentStyle);
					// The returned pair gives the color in Item1 and a 1-based slot in Item2. For
					// example, (Blue, 3) lands in QBlue3, while a slot outside 1 to 4 or a color
					// other than red or blue assigns nothing.
					var z = RALVIDORStaticValues.WLTGame_GetColorSeriesForAllianceInSublevel(PlayoffSublevel.QuarterFinal, qfA);
					// Only a default branch exists, so every tournament style places alliances the
					// same way; the style changes only the name built into af.
					switch (TournamentStyle)
					{
						default:
							if (z.Item1 == AllianceType.Red)
								switch (z.Item2)
								{
									case 1: QRed1 = af; break;
									case 2: QRed2 = af; break;
									case 3: QRed3 = af; break;
									case 4: QRed4 = af; break;
								}
							else if (z.Item1 == AllianceType.Blue)
								switch (z.Item2)
								{
									case 1: QBlue1 = af; break;
									case 2: QBlue2 = af; break;
									case 3: QBlue3 = af; break;
									case 4: QBlue4 = af; break;
								}
							break;
					}
				}
				foreach (var sfA in value.AlliancesInSF)
				{
					var af = new iAlliance(value.Alliances.FirstOrDefault(a => a.AllianceNumber == sfA), TournamentStyle);
					// Semifinal slots run 1 to 2 per color; any other slot number is dropped.
					var z = RALVIDORStaticValues.WLTGame_GetColorSeriesForAllianceInSublevel(PlayoffSublevel.SemiFinal, sfA);
					switch (TournamentStyle)
					{
						default:
							if (z.Item1 == AllianceType.Red)
								switch (z.Item2)
								{
									case 1: SRed1 = af; break;
									case 2: SRed2 = af; break;
								}
							else if (z.Item1 == AllianceType.Blue)
								switch (z.Item2)
								{
									case 1: SBlue1 = af; break;
									case 2: SBlue2 = af; break;
								}
							break;
					}
				}
				foreach (var fA in value.AlliancesInF)
				{
					// Wins default to 0, which keeps the trophy hidden when no trophy data has
					// been set.
					int BadgeType=0;
					if (WinTrophyData != null)
						BadgeType = WinTrophyData.FirstOrDefault(a => a.AllianceNumber == fA).ShowTrophy;
					var af = new iAlliance(value.Alliances.FirstOrDefault(a => a.AllianceNumber == fA), TournamentStyle, BadgeType);
					var z = RALVIDORStaticValues.WLTGame_GetColorSeriesForAllianceInSublevel(PlayoffSublevel.Final, fA);
					switch (TournamentStyle)
					{
						default:
							// The final has one slot per color, so Item2 is ignored here and a
							// later alliance of the same color replaces an earlier one.
							if (z.Item1 == AllianceType.Red) FRed1 = af;
							else if (z.Item1 == AllianceType.Blue) FBlue1 = af;
							break;
					}
				}
			}
		}

		/// <summary>
		/// Setters notify through SetProperty, and iAlliance keeps reference equality, so assigning
		/// any new instance counts as a change.
		/// </summary>
		public iAlliance FRed1 { get { return fred1; } set { SetProperty(ref fred1, value); } }
		public iAlliance FBlue1 { get { return fblue1; } set { SetProperty(ref fblue1, value); } }

		public iAlliance SRed1 { get { return sred1; } set { SetProperty(ref sred1, value); } }
		public iAlliance SRed2 { get { return sred2; } set { SetProperty(ref sred2, value); } }
		public iAlliance SBlue1 { get { return sblue1; } set { SetProperty(ref sblue1, value); } }
		public iAlliance SBlue2 { get { return sblue2; } set { SetProperty(ref sblue2, value); } }

		public iAlliance QRed1 { get { return qred1; } set { SetProperty(ref qred1, value); } }
		public iAlliance QRed2 { get { return qred2; } set { SetProperty(ref qred2, value); } }
		public iAlliance QRed3 { get { return qred3; } set { SetProperty(ref qred3, value); } }
		public iAlliance QRed4 { get { return qred4; } set { SetProperty(ref qred4, value); } }
		public iAlliance QBlue1 { get { return qblue1; } set { SetProperty(ref qblue1, value); } }
		public iAlliance QBlue2 { get { return qblue2; } set { SetProperty(ref qblue2, value); } }
		public iAlliance QBlue3 { get { return qblue3; } set { SetProperty(ref qblue3, value); } }
		public iAlliance QBlue4 { get { return qblue4; } set { SetProperty(ref qblue4, value); } }
		
		/// <summary>
		/// Display record for one bracket slot: a name, a dash-joined team list and an optional
		/// badge image with its visibility. Its properties raise no change events, so a slot
		/// changes on screen only when the whole instance is replaced through the owning property.
		/// </summary>
		public class iAlliance
		{
            /// <summary>
            /// The three-argument constructor uses this as TrophyImage when the wins value is
            /// exactly 1; checkImage covers every other nonzero value.
            /// </summary>
            public string winImage = @"pack://application:,,,/RALVIDOR.GameSpecific.S2022;component/Images/Badges/Win.png";
            public string checkImage = @"pack://application:,,,/RALVIDOR.Infrastructure;component/Images/CheckmarkAlt.png";

            public iAlliance()
            {
				AllianceName = "";
                AllianceTeams = "";
				TrophyImage = "";
				ShowTrophy = Visibility.Hidden;
            }
            /// <summary>
            /// Builds a placeholder that shows only a label, with no teams and the badge hidden.
            /// </summary>
            public iAlliance(string AllianceNameParam)
            {
				AllianceName = AllianceNameParam;
                AllianceTeams = "";
				TrophyImage = "";
				ShowTrophy = Visibility.Hidden;
            }
			/// <summary>
			/// Custom takes the name from a lookup keyed by alliance number, Championship uses
			/// AllianceNameShortUC, and every other style uses the number itself.
			/// </summary>
			public iAlliance(AudienceAlliance a, AudienceTournamentStyleType tournamentStyleParam, int AllianceWins = 0)
			{
				if (tournamentStyleParam == AudienceTournamentStyleType.Custom) AllianceName = AudienceTournamentStyleCustomInfo.CustomAudienceAllianceIDs[a.AllianceNumber];
				else if (tournamentStyleParam == AudienceTournamentStyleType.Championship) AllianceName = a.AllianceNameShortUC;
				else AllianceName = a.AllianceNumber.ToString();
				// Each team after the captain gets a leading dash only when present, and an
				// alternate of 0 counts as absent. Captain 1234, first pick 5678, no second pick
				// and alternate 0 give "1234-5678".
				var TeamName1 = a.CaptainTeamNumber.HasValue ? a.CaptainTeamNumber.Value.ToString() : "";
				var TeamName2 = a.FirstRoundTeamNumber.HasValue ? "-" + a.FirstRoundTeamNumber.Value.ToString() : "";
				var TeamName3 = a.SecondRoundTeamNumber.HasValue ? "-" + a.SecondRoundTeamNumber.Value.ToString() : "";
				var TeamName4 = (a.AlternateTeamNumber.HasValue && a.AlternateTeamNumber.Value != 0) ? "-" + a.AlternateTeamNumber.Value.ToString() : "";
                AllianceTeams = TeamName1 + TeamName2 + TeamName3 + TeamName4;

				// An AllianceWins of 1 shows the win badge; any other nonzero value, such as 2 or
				// -1, shows the check mark instead.
				if (AllianceWins == 0)
                {
					TrophyImage = "";
					ShowTrophy = Visibility.Hidden;
				}
				else if (AllianceWins == 1)
                {
					TrophyImage = winImage;
					ShowTrophy = Visibility.Visible;
				}
                else
                {
					TrophyImage = checkImage;
					ShowTrophy = Visibility.Visible;
				}
			}

			public string AllianceName { get; set; }
			public string AllianceTeams { get; set; }
			public string TrophyImage { get; set; }
			public Visibility ShowTrophy { get; set; }
        }

		string eventDescription;

		/// <summary>
		/// The final and semifinal slots start as placeholders named "F" and "SF", and the acronym
		/// setters below look for exactly these names.
		/// </summary>
		iAlliance fred1 = new iAlliance("F");
		iAlliance fblue1 = new iAlliance("F");

		iAlliance sred1 = new iAlliance("SF");
		iAlliance sred2 = new iAlliance("SF");
		iAlliance sblue1 = new iAlliance("SF");
		iAlliance sblue2 = new iAlliance("SF");

		/// <summary>
		/// Quarterfinal slots start with an empty name and have no acronym setter.
		/// </summary>
		iAlliance qred1 = new iAlliance("");
		iAlliance qred2 = new iAlliance("");
		iAlliance qred3 = new iAlliance("");
		iAlliance qred4 = new iAlliance("");
		iAlliance qblue1 = new iAlliance("");
		iAlliance qblue2 = new iAlliance("");
		iAlliance qblue3 = new iAlliance("");
		iAlliance qblue4 = new iAlliance("");

		public string QuarterfinalString { get { return quarterfinalString; } set { SetProperty(ref quarterfinalString, value); } }
        public string SemifinalString { get { return semifinalString; } set { SetProperty(ref semifinalString, value); } }
        public string FinalString { get { return finalString; } set { SetProperty(ref finalString, value); } }

        string quarterfinalString;
        string semifinalString;
        string finalString;

        /// <summary>
        /// Write-only. Replaces each semifinal slot whose name is still "SF" with a placeholder
        /// labelled by the value, while slots already filled by Bracket keep their alliance. After
        /// one call the placeholders no longer read "SF", so a later call changes nothing unless
        /// the earlier value was "SF". Setting Bracket afterwards still overwrites these slots.
        /// </summary>
        public string SemiFinalAcronymString
        {
			set
			{
				if (SRed1.AllianceName == "SF")
				{
					SRed1 = new iAlliance(value);
				}
				if (SRed2.AllianceName == "SF")
                {
					SRed2 = new iAlliance(value);
				}
				if (SBlue1.AllianceName == "SF")
				{
					SBlue1 = new iAlliance(value);
				}
				if (SBlue2.AllianceName == "SF")
				{
					SBlue2 = new iAlliance(value);
				}
			}
        }

		/// <summary>
		/// Follows the same rule for the two final slots and their "F" placeholder.
		/// </summary>
		public string FinalAcronymString
		{
			set 
			{ 
				if (FRed1.AllianceName == "F")
                {
					FRed1 = new iAlliance(value);
				}
				if (FBlue1.AllianceName == "F")
				{
					FBlue1 = new iAlliance(value);
				}
			}
		}

		/// <summary>
		/// Pairs of alliance number and wins count, read only by the final-round loop in Bracket;
		/// null means no badges are shown.
		/// </summary>
		public List<(int AllianceNumber, int ShowTrophy)> WinTrophyData { get; set; }
		public void PrepareToActivate()
		{
		}
	}
}
