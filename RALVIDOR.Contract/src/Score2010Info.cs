/*
 * Holds one match's score as a WCF data contract: per-alliance goal, autonomous, teleop and
 * penalty counts, plus three per-station flags for each side. From these it derives display
 * totals, match points and coopertition bonuses. The MatchInfo constructor links the score and its
 * match in both directions. ResetScore and CalculateScore call the base class first and then set
 * this class's values; the other calculation overrides only forward to the base. The points and
 * bonus properties read Winner, so their results follow whatever Winner holds when they are read.
 */
using System.ServiceModel;
using System.Windows;
using System.Runtime.Serialization;

namespace RALVIDOR.Contract
{
    #region Contract
    /// <summary>
    /// Contract Class:  Score
    /// </summary>
    [DataContract]
    public class Score2010Info : ScoreInfo
    {
        public Score2010Info()
        {
        }

        /// <summary>
        /// Sets Match first and then assigns this score to Match.Score, so right after construction
        /// the match and its score refer to each other.
        /// </summary>
        public Score2010Info(MatchInfo match)
        {
            Match = match;
            Match.Score = this;
        }

        /// <summary>
        /// Calls the base reset first, then zeroes every count and clears every flag of this class.
        /// Each assignment goes through its setter, so only values that actually change raise
        /// notifications and save an original value.
        /// </summary>
        public override void ResetScore()
        {
            base.ResetScore();
            CommitScore = false;
            RedAutonomousGoalCount = 0;
            RedGoalCount = 0;
            RedPenaltyCount = 0;
            RedTeleopGoalCount = 0;

            BlueAutonomousGoalCount = 0;
            BlueGoalCount = 0;
            BluePenaltyCount = 0;
            BlueTeleopGoalCount = 0;
            Red1AllianceFlag = false;
            Red2AllianceFlag = false;
            Red3AllianceFlag = false;
            Blue1AllianceFlag = false;
            Blue2AllianceFlag = false;
            Blue3AllianceFlag = false;
        }

        /// <summary>
        /// CalculateAutoWinner, CalculateWinner and CalculateFinalScore only call the base
        /// implementation and add nothing here.
        /// </summary>
        public override void CalculateAutoWinner()
        {
            base.CalculateAutoWinner();
        }

        public override void CalculateWinner()
        {
            base.CalculateWinner();
        }

        /// <summary>
        /// Calls the base calculation, then sets RedScore and BlueScore to the adjustment plus
        /// goals minus the penalty count. Example: AdjustRedScore 2, RedGoalCount 5 and
        /// RedPenaltyCount 1 give RedScore 2 + 5 - 1 = 6. Nothing clamps the result, so penalties
        /// can push it below the adjustment or below zero.
        /// </summary>
        public override void CalculateScore()
        {
            base.CalculateScore();

            // Starting from the adjustment, rather than adding to the current score, makes
            // repeated calls give the same result instead of growing the score each time.
            RedScore = AdjustRedScore;
            BlueScore = AdjustBlueScore;

            RedScore += RedGoalCount - RedPenaltyCount;
            BlueScore += BlueGoalCount - BluePenaltyCount;
            
            // RedPenalty and BluePenalty take only the adjustment values. The penalty counts are
            // already subtracted from the scores above, and they are added back only in the
            // audience penalty totals.
            RedPenalty = AdjustRedPenalty;
            BluePenalty = AdjustBluePenalty;
        }

        public override void CalculateFinalScore()
        {
            base.CalculateFinalScore();
        }

        private const int BALL_SCORE = 1;

        #region Attributes

        /// <summary>
        /// Autonomous and teleop counts are stored separately from the overall goal counts, and
        /// nothing here keeps RedGoalCount equal to their sum. CalculateScore, the display totals
        /// and the points read only the overall goal counts.
        /// </summary>
        private bool _commitScore;
        private int _redGoalCount;
        private int _redAutonomousGoalCount;
        private int _redTeleopGoalCount;
        private int _redPenaltyCount;
        private int _blueGoalCount;
        private int _blueAutonomousGoalCount;
        private int _blueTeleopGoalCount;
        private int _bluePenaltyCount;
        private bool _red1AllianceFlag;
        private bool _red2AllianceFlag;
        private bool _red3AllianceFlag;
        private bool _blue1AllianceFlag;
        private bool _blue2AllianceFlag;
        private bool _blue3AllianceFlag;

        #endregion

        #region Properties
        [DataMember]
        	public int RedGoalCount
		{
			get { return _redGoalCount; }
			set 
			{
                if (_redGoalCount != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("RedGoalCount", _redGoalCount);
                    _redGoalCount = value;

                    SendPropertyChanged("RedGoalCount");
                }
			}
		}
		[DataMember]
        	public int RedAutonomousGoalCount
		{
			get { return _redAutonomousGoalCount; }
			set 
			{
                if (_redAutonomousGoalCount != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("RedAutonomousGoalCount", _redAutonomousGoalCount);
                    _redAutonomousGoalCount = value;

                    SendPropertyChanged("RedAutonomousGoalCount");
                }
			}
		}
        [DataMember]
        	public int RedTeleopGoalCount
		{
			get { return _redTeleopGoalCount; }
			set 
			{
                if (_redTeleopGoalCount != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("RedTeleopGoalCount", _redTeleopGoalCount);
                    _redTeleopGoalCount = value;

                    SendPropertyChanged("RedTeleopGoalCount");
                }
			}
		}

        [DataMember]
        public int BlueGoalCount
		{
			get { return _blueGoalCount; }
			set 
			{
                if (_blueGoalCount != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("BlueGoalCount", _blueGoalCount);
                    _blueGoalCount = value;

                    SendPropertyChanged("BlueGoalCount");
                }
			}
		}
		[DataMember]
        	public int BlueAutonomousGoalCount
		{
			get { return _blueAutonomousGoalCount; }
			set 
			{
                if (_blueAutonomousGoalCount != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("BlueAutonomousGoalCount", _blueAutonomousGoalCount);
                    _blueAutonomousGoalCount = value;

                    SendPropertyChanged("BlueAutonomousGoalCount");
                }
			}
		}
        [DataMember]
        	public int BlueTeleopGoalCount
		{
			get { return _blueTeleopGoalCount; }
			set 
			{
                if (_blueTeleopGoalCount != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("BlueTeleopGoalCount", _blueTeleopGoalCount);
                    _blueTeleopGoalCount = value;

                    SendPropertyChanged("BlueTeleopGoalCount");
                }
			}
		}
        /// <summary>
        /// In CalculateScore each penalty count is subtracted point for point from the score, so a
        /// count of 3 lowers RedScore by 3.
        /// </summary>
        [DataMember]
        	public int RedPenaltyCount
		{
			get { return _redPenaltyCount; }
			set 
			{
                if (_redPenaltyCount != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("RedPenaltyCount", _redPenaltyCount);
                    _redPenaltyCount = value;

                    SendPropertyChanged("RedPenaltyCount");
                }
			}
		}
        [DataMember]
        public int BluePenaltyCount
		{
			get { return _bluePenaltyCount; }
			set 
			{
                if (_bluePenaltyCount != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("BluePenaltyCount", _bluePenaltyCount);
                    _bluePenaltyCount = value;

                    SendPropertyChanged("BluePenaltyCount");
                }
			}
        }

        

        /// <summary>
        /// True when any of the three per-station red flags is set. It is not a data member, and
        /// its setter stores nothing, so its value comes only from Red1, Red2 and Red3.
        /// </summary>
        public bool RedAllianceFlag
        {
            get { return Red1AllianceFlag || Red2AllianceFlag || Red3AllianceFlag; }
            set { }
        }
        [DataMember]
        public bool Red1AllianceFlag
        {
            get { return _red1AllianceFlag; }
            set
            {
                if (_red1AllianceFlag != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Red1AllianceFlag", _red1AllianceFlag);
                    _red1AllianceFlag = value;

                    SendPropertyChanged("Red1AllianceFlag");
                    // Each station flag also raises RedAllianceFlag, because that derived property
                    // has no field of its own and no other code here announces its change.
                    SendPropertyChanged("RedAllianceFlag");
                }
            }
        }
        [DataMember]
        public bool Red2AllianceFlag
        {
            get { return _red2AllianceFlag; }
            set
            {
                if (_red2AllianceFlag != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Red2AllianceFlag", _red2AllianceFlag);
                    _red2AllianceFlag = value;

                    SendPropertyChanged("Red2AllianceFlag");
                    SendPropertyChanged("RedAllianceFlag");
                }
            }
        }
        [DataMember]
        public bool Red3AllianceFlag
        {
            get { return _red3AllianceFlag; }
            set
            {
                if (_red3AllianceFlag != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Red3AllianceFlag", _red3AllianceFlag);
                    _red3AllianceFlag = value;

                    SendPropertyChanged("Red3AllianceFlag");
                    SendPropertyChanged("RedAllianceFlag");
                }
            }
        }
        /// <summary>
        /// The blue counterpart: true when Blue1, Blue2 or Blue3 is set, and each of those setters
        /// raises BlueAllianceFlag.
        /// </summary>
        public bool BlueAllianceFlag
        {
            get { return Blue1AllianceFlag || Blue2AllianceFlag || Blue3AllianceFlag; }
            set { }
        }
        [DataMember]
        public bool Blue1AllianceFlag
        {
            get { return _blue1AllianceFlag; }
            set
            {
                if (_blue1AllianceFlag != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Blue1AllianceFlag", _blue1AllianceFlag);
                    _blue1AllianceFlag = value;

                    SendPropertyChanged("Blue1AllianceFlag");
                    SendPropertyChanged("BlueAllianceFlag");
                }
            }
        }
        [DataMember]
        public bool Blue2AllianceFlag
        {
            get { return _blue2AllianceFlag; }
            set
            {
                if (_blue2AllianceFlag != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Blue2AllianceFlag", _blue2AllianceFlag);
                    _blue2AllianceFlag = value;

                    SendPropertyChanged("Blue2AllianceFlag");
                    SendPropertyChanged("BlueAllianceFlag");
                }
            }
        }
        [DataMember]
        public bool Blue3AllianceFlag
        {
            get { return _blue3AllianceFlag; }
            set
            {
                if (_blue3AllianceFlag != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Blue3AllianceFlag", _blue3AllianceFlag);
                    _blue3AllianceFlag = value;

                    SendPropertyChanged("Blue3AllianceFlag");
                    SendPropertyChanged("BlueAllianceFlag");
                }
            }
        }
        [DataMember]
        public bool CommitScore
        {
            get { return _commitScore; }
            set
            {
                if (_commitScore != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("CommitScore", _commitScore);
                    _commitScore = value;

                    // SetScoreReady runs after the field is written and before CommitScore is
                    // announced, so it sees the new value.
                    SetScoreReady();
                    SendPropertyChanged("CommitScore");
                }
            }
        }

        /// <summary>
        /// The display total adds goals and adjustment without subtracting penalties, unlike
        /// CalculateScore. Example: RedGoalCount 5, AdjustRedScore 2 and RedPenaltyCount 1 show 7
        /// here, while RedScore becomes 6.
        /// </summary>
        public int AudienceScreenRedScore
        {
            get { return RedGoalCount + AdjustRedScore; }
        }

        public int AudienceScreenBlueScore
        {
            get { return BlueGoalCount + AdjustBlueScore; }
        }

        /// <summary>
        /// The display penalty adds the calculated RedPenalty to the raw count. After
        /// CalculateScore, AdjustRedPenalty 1 and RedPenaltyCount 2 show 3.
        /// </summary>
        public int AudienceScreenRedPenalty
        {
            get { return RedPenalty + RedPenaltyCount; }
        }

        public int AudienceScreenBluePenalty
        {
            get { return BluePenalty + BluePenaltyCount; }
        }

        /// <summary>
        /// Winner is matched as an exact, case-sensitive string. On a Blue win, red receives blue's
        /// goals plus adjustment plus bonus. On a Tie, red receives its own final score. In every
        /// other case, including Red, null or any other text, red receives its final score plus 5.
        /// Example: Winner Blue, BlueGoalCount 4, AdjustBlueScore 1 and BlueBonusScore 0 give 5.
        /// </summary>
        public override decimal RedMatchPoints
        {
            get
            {
                decimal points = 0.0M;
                if (Winner == "Blue")
                    points = BlueGoalCount + AdjustBlueScore + BlueBonusScore;
                else if (Winner == "Tie")
                    points = RedFinalScore;
                else
                    points = RedFinalScore + 5M;
                return points;
            }
        }

        /// <summary>
        /// This mirrors RedMatchPoints. A Red win gives blue red's goals, adjustment and bonus, a
        /// Tie gives BlueFinalScore, and any other Winner value gives BlueFinalScore plus 5.
        /// </summary>
        public override decimal BlueMatchPoints
        {
            get
            {
                decimal points = 0.0M;
                if (Winner == "Red")
                    points =RedGoalCount + AdjustRedScore + RedBonusScore;
                else if (Winner == "Tie")
                    points = BlueFinalScore;
                else
                    points = BlueFinalScore + 5M;
                return points;
                
            }
        }

        /// <summary>
        /// On a red win the bonus is twice blue's goals, adjustment and bonus. On a tie it is twice
        /// RedFinalScore. It is 0 on a blue win or any other Winner value, because points starts at
        /// 0 and there is no default case. Example: Winner Red, BlueGoalCount 3, AdjustBlueScore 0
        /// and BlueBonusScore 1 give 2 × 4 = 8.
        /// </summary>
        public override decimal RedCoopertitionBonus
        {
            get { 
                decimal points = 0.0M;
                switch (Winner)
                {
                    case "Red":
                        points = 2.0M * (BlueGoalCount + AdjustBlueScore +BlueBonusScore);
                        break;
                    case "Blue":
                        break;
                    case "Tie":
                        points = 2.0M * RedFinalScore;
                        break;
                }
                return points;
            }
        }

        /// <summary>
        /// The same rule from blue's side: twice red's goals, adjustment and bonus on a blue win,
        /// twice BlueFinalScore on a tie, and 0 otherwise.
        /// </summary>
        public override decimal BlueCoopertitionBonus
        {
            get { 
                decimal points = 0.0M;
                switch (Winner)
                {
                    case "Blue":
                        points = 2.0M * (RedGoalCount + AdjustRedScore + RedBonusScore);
                        break;
                    case "Red":
                        break;
                    case "Tie":
                        points = 2.0M * BlueFinalScore;
                        break;
                }

                return points; 
            }
        }

        #endregion
        #region Methods
        private void SetScoreReady()
        {
        }
       

        #endregion
    }
    #endregion
}
