/*
 * Holds one match's scoring state for the two alliances, Red and Blue, each with three numbered
 * slots: per-slot rock counts, fuel cell counts, alliance flags, commit flags and whooping values.
 * Every writable per-slot property follows one pattern: skip equal values, notify that a change is
 * coming, save the old value, store the new one, then notify both the property and any Red/Blue
 * aggregate that sums or combines it. CalculateScore rebuilds RedScore and BlueScore from
 * AdjustRedScore/AdjustBlueScore plus the weighted counts. CalculateWinner then derives the
 * match-level and per-slot whooping values from Winner and those scores, so scores should be
 * calculated before the winner.
 */
using System.Runtime.Serialization;

namespace RALVIDOR.Contract
{
    /// <summary>
    /// Only members marked [DataMember] take part in data contract serialization, so the aggregate
    /// Red/Blue properties are not serialized and are recomputed from the per-slot fields after
    /// deserialization.
    /// </summary>
    [DataContract]
    public class Score2009Info : ScoreInfo
    {
        /// <summary>
        /// Points added per fuel cell in CalculateScore; for example, 2 fuel cells add 30 to a
        /// score.
        /// </summary>
        const int FUEL_CELL = 15;
        /// <summary>
        /// Points added per rock in CalculateScore; for example, 12 rocks add 24 to a score.
        /// </summary>
        const int MOON_ROCK = 2;
        /// <summary>
        /// Used both as the highest whooping result and as the multiplier for the lower threshold
        /// in SetWooping.
        /// </summary>
        const int MAJOR_WHOOPING = 2;
        const int MINOR_WHOOPING = 1;
        /// <summary>
        /// Whooping value used for ties, for any Winner text other than "Red" or "Blue", and for
        /// the losing alliance.
        /// </summary>
        const int NO_WHOOPING = 0;

        /// <summary>
        /// Stored and serialized, but SetScoreReady reads only the six per-slot commit flags, so
        /// this value never feeds RedScoreReady or BlueScoreReady.
        /// </summary>
        bool _commitScore;  

        /// <summary>
        /// Per-slot counts. The Red aggregates sum the three Blue slots, and the Blue aggregates
        /// sum the three Red slots, so each setter notifies the opposite alliance's total.
        /// </summary>
        int _red1RockCount;
        int _red1FuelCellCount;
        int _red2RockCount;
        int _red2FuelCellCount;
        int _red3RockCount;
        int _red3FuelCellCount;
        int _blue1RockCount;
        int _blue1FuelCellCount;
        int _blue2RockCount;
        int _blue2FuelCellCount;
        int _blue3RockCount;
        int _blue3FuelCellCount;

        /// <summary>
        /// Per-slot whooping values; SetWooping overwrites all six with the match-level value of
        /// their alliance.
        /// </summary>
        int _red1Whoop;
        int _red2Whoop;
        int _red3Whoop;
        /// <summary>
        /// Match-level whooping values, kept at 0, 1 or 2 by SetWooping and cleared to 0 by
        /// ResetScore.
        /// </summary>
        int _redMatchWhoop;
        int _blue1Whoop;
        int _blue2Whoop;
        int _blue3Whoop;
        int _blueMatchWhoop;

        /// <summary>
        /// The alliance-level flag is the OR of these three, so it is true if any one of them is
        /// set.
        /// </summary>
        bool _red1AllianceFlag;
        bool _red2AllianceFlag;
        bool _red3AllianceFlag;
        bool _blue1AllianceFlag;
        bool _blue2AllianceFlag;
        bool _blue3AllianceFlag;

        /// <summary>
        /// The alliance-level commit is the AND of these three, so it is true only when all three
        /// slots have committed.
        /// </summary>
        bool _red1CommitScore;
        bool _red2CommitScore;
        bool _red3CommitScore;
        bool _blue1CommitScore;
        bool _blue2CommitScore;
        bool _blue3CommitScore;

        /// <summary>
        /// Only stored, serialized and reported through change notification here; no calculation in
        /// this class reads it.
        /// </summary>
        bool _ignoreControllerCounts;

        /// <summary>
        /// Leaves Match unassigned.
        /// </summary>
        public Score2009Info()
        {
        }

        /// <summary>
        /// Stores the given match in the inherited Match property; null is passed through without a
        /// check.
        /// </summary>
        public Score2009Info(MatchInfo match) 
        {
            Match = match;
        }

        /// <summary>
        /// Runs the base reset first, then clears the commit flags, alliance flags, counts and both
        /// match-level whooping values through their setters, so notifications fire only for values
        /// that actually change.
        /// </summary>
        public override void ResetScore()
        {
            base.ResetScore();
            CommitScore = false;
            Red1AllianceFlag = false;
            Red2AllianceFlag = false;
            Red3AllianceFlag = false;
            Blue1AllianceFlag = false;
            Blue2AllianceFlag = false;
            Blue3AllianceFlag = false;
            Red1CommitScore = false;
            Red2CommitScore = false;
            Red3CommitScore = false;
            Blue1CommitScore = false;
            Blue2CommitScore = false;
            Blue3CommitScore = false;

            // Each zeroed count also raises a change notification for the opposite alliance's
            // aggregate total, as its setter does.
            Red1FuelCellCount = 0;
            Red2FuelCellCount = 0;
            Red3FuelCellCount = 0;
            Blue1FuelCellCount = 0;
            Blue2FuelCellCount = 0;
            Blue3FuelCellCount = 0;

            Red1RockCount = 0;
            Red2RockCount = 0;
            Red3RockCount = 0;
            Blue1RockCount = 0;
            Blue2RockCount = 0;
            Blue3RockCount = 0;

            // Per-slot whooping values are not assigned here and keep their last values until
            // SetWooping runs again.
            RedMatchWooping = 0;
            BlueMatchWooping = 0;
        }

        /// <summary>
        /// Only delegates to the base implementation.
        /// </summary>
        public override void CalculateAutoWinner()
        {
            base.CalculateAutoWinner();
        }

        /// <summary>
        /// SetWooping reads Winner, RedScore and BlueScore after the base call, so it sees whatever
        /// that call leaves in them.
        /// </summary>
        public override void CalculateWinner()
        {
            base.CalculateWinner();

            // Also overwrites all six per-slot whooping values.
            SetWooping();
        }

        /// <summary>
        /// The base calculation runs first, but RedScore and BlueScore are then overwritten, so any
        /// score that call left behind is discarded.
        /// </summary>
        public override void CalculateScore()
        {
            base.CalculateScore();

            // These assignments must come before the additions below, because the additions build
            // on these starting values.
            RedScore = AdjustRedScore;
            BlueScore = AdjustBlueScore;

            // Example: Blue1..3 rock counts of 4, 3 and 5 make RedRockCount 12, which adds 24 to
            // RedScore.
            RedScore += RedRockCount * MOON_ROCK;
            BlueScore += BlueRockCount * MOON_ROCK;

            // Example: Blue1..3 fuel cell counts of 1, 0 and 1 make RedFuelCellCount 2, which adds
            // 30 to RedScore; with the rocks above, RedScore is AdjustRedScore + 54.
            RedScore += RedFuelCellCount * FUEL_CELL;
            BlueScore += BlueFuelCellCount * FUEL_CELL;
        }

        /// <summary>
        /// Only delegates to the base implementation.
        /// </summary>
        public override void CalculateFinalScore()
        {
            base.CalculateFinalScore();
        }

        /// <summary>
        /// Sums the three Blue slot rock counts; CalculateScore multiplies this by MOON_ROCK for
        /// RedScore.
        /// </summary>
        public int RedRockCount { get { return _blue1RockCount + _blue2RockCount + _blue3RockCount; } set{} }
        /// <summary>
        /// Sums the three Red slot rock counts; CalculateScore multiplies this by MOON_ROCK for
        /// BlueScore.
        /// </summary>
        public int BlueRockCount { get { return _red1RockCount + _red2RockCount + _red3RockCount; } set { } }
        /// <summary>
        /// Sums the three Blue slot fuel cell counts for RedScore; its Blue counterpart sums the
        /// three Red slots for BlueScore.
        /// </summary>
        public int RedFuelCellCount { get { return _blue1FuelCellCount + _blue2FuelCellCount + _blue3FuelCellCount; } set { } }
        public int BlueFuelCellCount { get { return _red1FuelCellCount + _red2FuelCellCount + _red3FuelCellCount; } set { } }

        /// <summary>
        /// Computed on each read from the three Red slot flags, which raise the change notification
        /// for this name.
        /// </summary>
        public bool RedAllianceFlag { get { return _red1AllianceFlag || _red2AllianceFlag || _red3AllianceFlag; } set { } }
        /// <summary>
        /// Setters in this class skip equal values, so unchanged assignments raise no notifications
        /// and save no original value.
        /// </summary>
        [DataMember]
        public bool Red1AllianceFlag 
        { get { return _red1AllianceFlag; } 
            set { if (_red1AllianceFlag != value)
                    {
                        SendPropertyChanging();
                        // The saved name must match the property name exactly; renaming the
                        // property requires changing this string and the notification strings
                        // together.
                        SaveOriginalValue("Red1AllianceFlag", _red1AllianceFlag);
                        _red1AllianceFlag = value; 
                        SendPropertyChanged("Red1AllianceFlag");
                        // Notifies the aggregate, since RedAllianceFlag is computed from this
                        // field and has no backing field of its own.
                        SendPropertyChanged("RedAllianceFlag");
                    }
                }
        }
        /// <summary>
        /// Same pattern as Red1AllianceFlag, feeding RedAllianceFlag.
        /// </summary>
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
        /// Computed on each read as the OR of the three Blue slot flags.
        /// </summary>
        public bool BlueAllianceFlag { get { return _blue1AllianceFlag || _blue2AllianceFlag || _blue3AllianceFlag; } set { } }
        /// <summary>
        /// Same pattern as the Red slot flags, feeding BlueAllianceFlag.
        /// </summary>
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

        /// <summary>
        /// The setter recomputes score readiness whenever this value changes, but the result
        /// depends only on the per-slot commit flags.
        /// </summary>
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
                    // Runs after the field update and before the notification, so listeners
                    // reacting to the notification already see RedScoreReady and BlueScoreReady
                    // recomputed.
                    SetScoreReady();

                    SendPropertyChanged("CommitScore");
                }
            }
        }

        /// <summary>
        /// True only when all three Red slots have committed; for example, true, true, false gives
        /// false.
        /// </summary>
        public bool RedCommitScore { get { return _red1CommitScore && _red2CommitScore && _red3CommitScore; } set { } }
        /// <summary>
        /// Changing any slot commit flag recomputes RedScoreReady and BlueScoreReady through
        /// SetScoreReady before notifying.
        /// </summary>
        [DataMember]
        public bool Red1CommitScore
        {
            get { return _red1CommitScore; }
            set
            {
                if (_red1CommitScore != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Red1CommitScore", _red1CommitScore);
                    _red1CommitScore = value;
                    // The field is assigned before this call because SetScoreReady reads the
                    // fields and not the setter's value.
                    SetScoreReady();

                    SendPropertyChanged("Red1CommitScore");
                    SendPropertyChanged("RedCommitScore");
                }
            }
        }
        [DataMember]
        public bool Red2CommitScore
        {
            get { return _red2CommitScore; }
            set
            {
                if (_red2CommitScore != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Red2CommitScore", _red2CommitScore);
                    _red2CommitScore = value;
                    SetScoreReady();

                    SendPropertyChanged("Red2CommitScore");
                    SendPropertyChanged("RedCommitScore");
                }
            }
        }
        [DataMember]
        public bool Red3CommitScore
        {
            get { return _red3CommitScore; }
            set
            {
                if (_red3CommitScore != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Red3CommitScore", _red3CommitScore);
                    _red3CommitScore = value;
                    SetScoreReady();

                    SendPropertyChanged("Red3CommitScore");
                    SendPropertyChanged("RedCommitScore");
                }
            }
        }

        /// <summary>
        /// True only when all three Blue slots have committed, matching the way SetScoreReady
        /// computes BlueScoreReady.
        /// </summary>
        public bool BlueCommitScore { get { return _blue1CommitScore && _blue2CommitScore && _blue3CommitScore; } set { } }
        [DataMember]
        public bool Blue1CommitScore
        {
            get { return _blue1CommitScore; }
            set
            {
                if (_blue1CommitScore != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Blue1CommitScore", _blue1CommitScore);
                    _blue1CommitScore = value;
                    SetScoreReady();

                    SendPropertyChanged("Blue1CommitScore");
                    SendPropertyChanged("BlueCommitScore");
                }
            }
        }
        [DataMember]
        public bool Blue2CommitScore
        {
            get { return _blue2CommitScore; }
            set
            {
                if (_blue2CommitScore != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Blue2CommitScore", _blue2CommitScore);
                    _blue2CommitScore = value;
                    SetScoreReady();

                    SendPropertyChanged("Blue2CommitScore");
                    SendPropertyChanged("BlueCommitScore");
                }
            }
        }
        [DataMember]
        public bool Blue3CommitScore
        {
            get { return _blue3CommitScore; }
            set
            {
                if (_blue3CommitScore != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Blue3CommitScore", _blue3CommitScore);
                    _blue3CommitScore = value;
                    SetScoreReady();

                    SendPropertyChanged("Blue3CommitScore");
                    SendPropertyChanged("BlueCommitScore");
                }
            }
        }

        /// <summary>
        /// Written by SetWooping and ResetScore; the setter raises no notification for any per-slot
        /// whooping property.
        /// </summary>
        [DataMember]
        public int RedMatchWooping
        {
            get { return _redMatchWhoop; }
            set
            {
                if (_redMatchWhoop != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("RedMatchWooping", _redMatchWhoop);
                    _redMatchWhoop = value;

                    SendPropertyChanged("RedMatchWooping");
                }
            }
        }

        [DataMember]
        public int BlueMatchWooping
        {
            get { return _blueMatchWhoop; }
            set
            {
                if (_blueMatchWhoop != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("BlueMatchWooping", _blueMatchWhoop);
                    _blueMatchWhoop = value;
                    SendPropertyChanged("BlueMatchWooping");
                }
            }
        }

        /// <summary>
        /// Normally assigned by SetWooping from RedMatchWooping; it has no aggregate, so only its
        /// own name is notified.
        /// </summary>
        [DataMember]
        public int Red1Whooping
        {
            get { return _red1Whoop; }
            set
            {
                if (_red1Whoop != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Red1Whooping", _red1Whoop);
                    _red1Whoop = value;
                    SendPropertyChanged("Red1Whooping");
                }
            }
        }

        [DataMember]
        public int Red2Whooping
        {
            get { return _red2Whoop; }
            set
            {
                if (_red2Whoop != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Red2Whooping", _red2Whoop);
                    _red2Whoop = value;
                    SendPropertyChanged("Red2Whooping");
                }
            }
        }

        [DataMember]
        public int Red3Whooping
        {
            get { return _red3Whoop; }
            set
            {
                if (_red3Whoop != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Red3Whooping", _red3Whoop);
                    _red3Whoop = value;
                    SendPropertyChanged("Red3Whooping");
                }
            }
        }

        /// <summary>
        /// Red slot rock counts feed BlueRockCount, so BlueScore rises by MOON_ROCK for each unit
        /// set here at the next CalculateScore.
        /// </summary>
        [DataMember]
        public int Red1RockCount
        {
            get { return _red1RockCount; }
            set
            {
                if (_red1RockCount != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Red1RockCount", _red1RockCount);
                    _red1RockCount = value;
                    SendPropertyChanged("Red1RockCount");
                    // Notifies the Blue total because BlueRockCount sums the Red slot rock fields.
                    SendPropertyChanged("BlueRockCount");
                }
            }
        }
        
        [DataMember]
        public int Red2RockCount
        {
            get { return _red2RockCount; }
            set
            {
                if (_red2RockCount != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Red2RockCount", _red2RockCount);
                    _red2RockCount = value;
                    SendPropertyChanged("Red2RockCount");
                    SendPropertyChanged("BlueRockCount");
                }
            }
        }

        [DataMember]
        public int Red3RockCount
        {
            get { return _red3RockCount; }
            set
            {
                if (_red3RockCount != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Red3RockCount", _red3RockCount);
                    _red3RockCount = value;
                    SendPropertyChanged("Red3RockCount");
                    SendPropertyChanged("BlueRockCount");
                }
            }
        }

        /// <summary>
        /// Red slot fuel cell counts feed BlueFuelCellCount, so each unit adds FUEL_CELL to
        /// BlueScore at the next CalculateScore.
        /// </summary>
        [DataMember]
        public int Red1FuelCellCount
        {
            get { return _red1FuelCellCount; }
            set
            {
                if (_red1FuelCellCount != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Red1FuelCellCount", _red1FuelCellCount);
                    _red1FuelCellCount = value;
                    SendPropertyChanged("Red1FuelCellCount");
                    // Notifies the Blue total because BlueFuelCellCount sums the Red slot fuel
                    // cell fields.
                    SendPropertyChanged("BlueFuelCellCount");
                }
            }
        }
        
        [DataMember]
        public int Red2FuelCellCount
        {
            get { return _red2FuelCellCount; }
            set
            {
                if (_red2FuelCellCount != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Red2FuelCellCount", _red2FuelCellCount);
                    _red2FuelCellCount = value;
                    SendPropertyChanged("Red2FuelCellCount");
                    SendPropertyChanged("BlueFuelCellCount");
                }
            }
        }

        [DataMember]
        public int Red3FuelCellCount
        {
            get { return _red3FuelCellCount; }
            set
            {
                if (_red3FuelCellCount != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Red3FuelCellCount", _red3FuelCellCount);
                    _red3FuelCellCount = value;
                    SendPropertyChanged("Red3FuelCellCount");
                    SendPropertyChanged("BlueFuelCellCount");
                }
            }
        }

        /// <summary>
        /// Normally assigned by SetWooping from BlueMatchWooping.
        /// </summary>
        [DataMember]
        public int Blue1Whooping
        {
            get { return _blue1Whoop; }
            set
            {
                if (_blue1Whoop != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Blue1Whooping", _blue1Whoop);
                    _blue1Whoop = value;
                    SendPropertyChanged("Blue1Whooping");
                }
            }
        }

        [DataMember]
        public int Blue2Whooping
        {
            get { return _blue2Whoop; }
            set
            {
                if (_blue2Whoop != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Blue2Whooping", _blue2Whoop);
                    _blue2Whoop = value;
                    SendPropertyChanged("Blue2Whooping");
                }
            }
        }

        [DataMember]
        public int Blue3Whooping
        {
            get { return _blue3Whoop; }
            set
            {
                if (_blue3Whoop != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Blue3Whooping", _blue3Whoop);
                    _blue3Whoop = value;
                    SendPropertyChanged("Blue3Whooping");
                }
            }
        }

        /// <summary>
        /// Blue slot rock counts feed RedRockCount and therefore RedScore.
        /// </summary>
        [DataMember]
        public int Blue1RockCount
        {
            get { return _blue1RockCount; }
            set
            {
                if (_blue1RockCount != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Blue1RockCount", _blue1RockCount);
                    _blue1RockCount = value;
                    SendPropertyChanged("Blue1RockCount");
                    // Notifies the Red total because RedRockCount sums the Blue slot rock fields.
                    SendPropertyChanged("RedRockCount");
                }
            }
        }
        
        [DataMember]
        public int Blue2RockCount
        {
            get { return _blue2RockCount; }
            set
            {
                if (_blue2RockCount != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Blue2RockCount", _blue2RockCount);
                    _blue2RockCount = value;
                    SendPropertyChanged("Blue2RockCount");
                    SendPropertyChanged("RedRockCount");
                }
            }
        }

        [DataMember]
        public int Blue3RockCount
        {
            get { return _blue3RockCount; }
            set
            {
                if (_blue3RockCount != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Blue3RockCount", _blue3RockCount);
                    _blue3RockCount = value;
                    SendPropertyChanged("Blue3RockCount");
                    SendPropertyChanged("RedRockCount");
                }
            }
        }

        /// <summary>
        /// Blue slot fuel cell counts feed RedFuelCellCount and therefore RedScore.
        /// </summary>
        [DataMember]
        public int Blue1FuelCellCount
        {
            get { return _blue1FuelCellCount; }
            set
            {
                if (_blue1FuelCellCount != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Blue1FuelCellCount", _blue1FuelCellCount);
                    _blue1FuelCellCount = value;
                    SendPropertyChanged("Blue1FuelCellCount");
                    // Notifies the Red total because RedFuelCellCount sums the Blue slot fuel cell
                    // fields.
                    SendPropertyChanged("RedFuelCellCount");
                }
            }
        }
        
        [DataMember]
        public int Blue2FuelCellCount
        {
            get { return _blue2FuelCellCount; }
            set
            {
                if (_blue2FuelCellCount != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Blue2FuelCellCount", _blue2FuelCellCount);
                    _blue2FuelCellCount = value;
                    SendPropertyChanged("Blue2FuelCellCount");
                    SendPropertyChanged("RedFuelCellCount");
                }
            }
        }

        [DataMember]
        public int Blue3FuelCellCount
        {
            get { return _blue3FuelCellCount; }
            set
            {
                if (_blue3FuelCellCount != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Blue3FuelCellCount", _blue3FuelCellCount);
                    _blue3FuelCellCount = value;
                    SendPropertyChanged("Blue3FuelCellCount");
                    SendPropertyChanged("RedFuelCellCount");
                }
            }
        }

        /// <summary>
        /// Follows the same skip-if-equal, save-original, notify pattern as the other settable
        /// properties.
        /// </summary>
        [DataMember]
        public bool IgnoreControllerCounts
        {
            get { return _ignoreControllerCounts; }
            set
            {
                if (_ignoreControllerCounts != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("IgnoreControllerCounts", _ignoreControllerCounts);
                    _ignoreControllerCounts = value;
                    SendPropertyChanged("IgnoreControllerCounts");
                }
            }
        }

        /// <summary>
        /// Called by every commit setter after the field changes, keeping RedScoreReady and
        /// BlueScoreReady in line with the six per-slot commit fields.
        /// </summary>
        void SetScoreReady()
        {
            // Reads the fields directly, so the result reflects the value just stored by whichever
            // setter called this method.
            RedScoreReady = _red1CommitScore && _red2CommitScore && _red3CommitScore;
            BlueScoreReady = _blue1CommitScore && _blue2CommitScore && _blue3CommitScore;
        }

        /// <summary>
        /// Rates the winning alliance's margin against the loser's score and copies the match-level
        /// result to all three slots of each alliance.
        /// </summary>
        void SetWooping()
        {
            // The loser's score is multiplied by 2 and by 3 to give the two thresholds; for
            // example, a losing score of 20 gives thresholds 40 and 60.
            int redScore2times = RedScore * MAJOR_WHOOPING;
            int redScore3times = RedScore * 3;
            int blueScore2times = BlueScore * MAJOR_WHOOPING;
            int blueScore3times = BlueScore * 3;

            // Winner is matched by exact, case-sensitive text, and the loser always receives
            // NO_WHOOPING.
            switch (Winner)
            {
                case "Tie":
                    RedMatchWooping = NO_WHOOPING;
                    BlueMatchWooping = NO_WHOOPING;
                    break;
                // Red winning 70 to 20 gives 2, since 70 > 60; 50 to 20 gives 1, since 50 > 40; 40
                // to 20 gives 0, since the comparisons are strict.
                case "Red":
                    BlueMatchWooping = NO_WHOOPING;
                    RedMatchWooping = CalcWoopingValue(RedScore, blueScore2times, blueScore3times);
                    break;
                // Mirrors the Red case, with the thresholds taken from RedScore.
                case "Blue":
                    RedMatchWooping = NO_WHOOPING;
                    BlueMatchWooping = CalcWoopingValue(BlueScore, redScore2times, redScore3times);
                    break;
                // Any other Winner value, including null, clears both alliances.
                default:
                    RedMatchWooping = NO_WHOOPING;
                    BlueMatchWooping = NO_WHOOPING;
                    break;
            }

            // Runs after the switch, so each slot always ends up holding its alliance's
            // match-level value.
            Red1Whooping = RedMatchWooping;
            Red2Whooping = RedMatchWooping;
            Red3Whooping = RedMatchWooping;
            Blue1Whooping = BlueMatchWooping;
            Blue2Whooping = BlueMatchWooping;
            Blue3Whooping = BlueMatchWooping;
        }

        /// <summary>
        /// Returns MAJOR_WHOOPING when score exceeds threeTimes, otherwise MINOR_WHOOPING when it
        /// exceeds twoTimes, otherwise NO_WHOOPING; with a loser score of 0 both thresholds are 0,
        /// so any positive winning score gives MAJOR_WHOOPING.
        /// </summary>
        int CalcWoopingValue(int score, int twoTimes, int threeTimes)
        {
            int scoreValue = NO_WHOOPING;

            // The higher threshold is checked first; otherwise a score above both thresholds would
            // stop at MINOR_WHOOPING.
            if (score > threeTimes)
            {
                scoreValue = MAJOR_WHOOPING;
            }
            else if (score > twoTimes)
            {
                scoreValue = MINOR_WHOOPING;
            }
            return scoreValue;
        }
    }

    /// <summary>
    /// Adds no members of its own, so it has only the behaviour inherited from ScoreInfo, reached
    /// through a parameterless constructor.
    /// </summary>
    public class ScoreDefaultInfo : ScoreInfo
    {
        public ScoreDefaultInfo()
        {
        }
    }
}
