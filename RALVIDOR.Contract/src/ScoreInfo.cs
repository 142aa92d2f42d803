/*
 * Holds one match's red and blue scores: the raw values, adjusted values, bonuses, penalties and
 * final totals, along with the automatic and official winner. Scores are turned into results by
 * the CalculateWinner path. It calls CalculateFinalScore, which uses CalculateScore to copy the
 * adjusted values into the raw ones. It then adds bonuses, subtracts penalties and clamps the
 * totals at zero. A winner is named only for a match whose status is Complete. Coopertition and
 * seeding scores are then written onto the six alliance station entries of the linked MatchInfo.
 * Match points and coopertition bonuses throw here and must come from a subclass. Every setter
 * records the previous value through the inherited SaveOriginalValue.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace RALVIDOR.Contract
{
    #region Data Contracts


    /// <summary>
    /// This class defines a match report/score
    /// </summary>
    [DataContract]
    public class ScoreInfo : Info, IScore
    {
        #region Member Variables
        MatchInfo _match;
        /// <summary>
        /// "None" is also the value CalculateWinner writes while the match is not complete.
        /// </summary>
        string _winner = "None";
        int _redScore;
        int _blueScore;
        int _redPenalty;
        int _bluePenalty;
        /// <summary>
        /// Written only by CalculateFinalScore (or directly through the setters), where they are
        /// clamped at zero.
        /// </summary>
        int _redFinalScore;
        int _blueFinalScore;
        int _redBonusScore;
        int _blueBonusScore;
        bool _redScoreReady;
        bool _blueScoreReady;
        string _autoWinner = "None";
        /// <summary>
        /// The adjusted values are the editable inputs. CalculateScore copies them over RedScore,
        /// BlueScore and the penalties, so direct edits to those raw values are lost on the next
        /// calculation.
        /// </summary>
        int _adjustRedScore;
        int _adjustBlueScore;
        int _adjustRedPenalty;
        int _adjustBluePenalty;
        bool _scoreOverride;
        decimal _redMatchCoopertitionBonus;
        decimal _blueCoopertitionBonus;
        decimal _redSeedingScore;
        decimal _blueSeedingScore;
        #endregion

        #region Constructors

        /// <summary>
        /// This constructor is used by the DataContractSerializer.
        /// </summary>
        public ScoreInfo()
        {
        }

        /// <summary>
        /// This constructor is used for this class.
        /// </summary>
        public ScoreInfo(MatchInfo match)
        {
            // The parameterless constructor leaves _match null. Every station-related method and
            // CalculateWinner dereference it, so Match must be set first.
            _match = match;
        }

        #endregion

        #region Properties
        /// <summary>
        /// This gets or sets the RedScore
        /// </summary>
        [DataMember()]
        public int RedScore
        {
            get
            {
                return _redScore;
            }
            set
            {
                // Setter pattern used by every serialized property below. An equal value does
                // nothing. Otherwise PropertyChanging is raised, the property name and old value
                // are passed to SaveOriginalValue before the field is overwritten, and
                // PropertyChanged follows.
                if (_redScore != value)
                {
                    
                    SendPropertyChanging();
                    SaveOriginalValue("RedScore", _redScore);
                    _redScore = value;
                    SendPropertyChanged("RedScore");
                }
            }

        }

        /// <summary>
        /// This gets or sets the BlueScore
        /// </summary>
        [DataMember()]
        public int BlueScore
        {
            get
            {
                return _blueScore;
            }
            set
            {
                if (_blueScore != value)
                {
                    
                    SendPropertyChanging();
                    SaveOriginalValue("BlueScore", _blueScore);
                    _blueScore = value;
                    SendPropertyChanged("BlueScore");
                }
            }

        }

        /// <summary>
        /// This gets or sets the adjusted RedPenalty
        /// </summary>
        [DataMember()]
        public int AdjustRedPenalty
        {
            get
            {
                return _adjustRedPenalty;
            }
            set
            {
                // Subtracted in CalculateFinalScore after CalculateScore copies it into
                // RedPenalty.
                if (_adjustRedPenalty != value)
                {
                    
                    SendPropertyChanging();
                    SaveOriginalValue("AdjustRedPenalty", _adjustRedPenalty);
                    _adjustRedPenalty = value;
                    SendPropertyChanged("AdjustRedPenalty");
                }
            }
        }

        /// <summary>
        /// This gets or sets the adjusted BluePenalty
        /// </summary>
        [DataMember()]
        public int AdjustBluePenalty
        {
            get
            {
                return _adjustBluePenalty;
            }
            set
            {
                if (_adjustBluePenalty != value)
                {
                    
                    SendPropertyChanging();
                    SaveOriginalValue("AdjustBluePenalty", _adjustBluePenalty);
                    _adjustBluePenalty = value;
                    SendPropertyChanged("AdjustBluePenalty");
                }
            }
        }

        /// <summary>
        /// This gets or sets the adjusted RedScore
        /// </summary>
        [DataMember()]
        public int AdjustRedScore
        {
            get
            {
                return _adjustRedScore;
            }
            set
            {
                if (_adjustRedScore != value)
                {
                    
                    SendPropertyChanging();
                    SaveOriginalValue("AdjustRedScore", _adjustRedScore);
                    _adjustRedScore = value;
                    SendPropertyChanged("AdjustRedScore");
                }
            }
        }

        /// <summary>
        /// This gets or sets the adjusted BlueScore
        /// </summary>
        [DataMember()]
        public int AdjustBlueScore
        {
            get
            {
                return _adjustBlueScore;
            }
            set
            {
                if (_adjustBlueScore != value)
                {
                    
                    SendPropertyChanging();
                    SaveOriginalValue("AdjustBlueScore", _adjustBlueScore);
                    _adjustBlueScore = value;
                    SendPropertyChanged("AdjustBlueScore");
                }
            }
        }


        /// <summary>
        /// This gets or sets the RedBonusScore
        /// </summary>
        [DataMember()]
        public int RedBonusScore
        {
            get
            {
                return _redBonusScore;
            }
            set
            {
                // Added to the red total in CalculateFinalScore. Unlike score and penalty, it has
                // no adjusted counterpart that overwrites it.
                if (_redBonusScore != value)
                {
                    
                    SendPropertyChanging();
                    SaveOriginalValue("RedBonusScore", _redBonusScore);
                    _redBonusScore = value;
                    SendPropertyChanged("RedBonusScore");
                }
            }

        }

        /// <summary>
        /// This gets or sets the BlueBonusScore
        /// </summary>
        [DataMember()]
        public int BlueBonusScore
        {
            get
            {
                return _blueBonusScore;
            }
            set
            {
                if (_blueBonusScore != value)
                {
                    
                    SendPropertyChanging();
                    SaveOriginalValue("BlueBonusScore", _blueBonusScore);
                    _blueBonusScore= value;
                    SendPropertyChanged("BlueBonusScore");
                }
            }

        }
        /// <summary>
        /// This gets or sets the RedPenalty
        /// </summary>
        [DataMember()]
        public int RedPenalty
        {
            get
            {
                return _redPenalty;
            }
            set
            {
                if (_redPenalty != value)
                {
                    
                    SendPropertyChanging();
                    SaveOriginalValue("RedPenalty", _redPenalty);
                    _redPenalty = value;
                    SendPropertyChanged("RedPenalty");
                }
            }
        }

        /// <summary>
        /// This gets or sets the BluePenalty
        /// </summary>
        [DataMember()]
        public int BluePenalty
        {
            get
            {
                return _bluePenalty;
            }
            set
            {
                if (_bluePenalty != value)
                {
                    
                    SendPropertyChanging();
                    SaveOriginalValue("BluePenalty", _bluePenalty);
                    _bluePenalty = value;
                    SendPropertyChanged("BluePenalty");
                }
            }
        }



        /// <summary>
        /// This gets or sets the RedFinalScore
        /// </summary>
        [DataMember()]
        public int RedFinalScore
        {
            get
            {
                return _redFinalScore;
            }
            set
            {
                if (_redFinalScore != value)
                {
                    
                    SendPropertyChanging();
                    SaveOriginalValue("RedFinalScore", _redFinalScore);
                    _redFinalScore = value;
                    SendPropertyChanged("RedFinalScore");
                }
            }

        }

        /// <summary>
        /// This gets or sets the BlueFinalScore
        /// </summary>
        [DataMember()]
        public int BlueFinalScore
        {
            get
            {
                return _blueFinalScore;
            }
            set
            {
                if (_blueFinalScore != value)
                {
                    
                    SendPropertyChanging();
                    SaveOriginalValue("BlueFinalScore", _blueFinalScore);
                    _blueFinalScore = value;
                    SendPropertyChanged("BlueFinalScore");
                }
            }

        }


        /// <summary>
        /// This gets or sets the AutoWinner
        /// </summary>
        [DataMember()]
        public string AutoWinner
        {
            get
            {
                return _autoWinner;
            }
            set
            {
                // The strings are compared by value, so reassigning the same winner text records
                // and raises nothing.
                if (_autoWinner != value)
                {
                    
                    SendPropertyChanging();
                    SaveOriginalValue("AutoWinner", _autoWinner);
                    _autoWinner = value;
                    SendPropertyChanged("AutoWinner");
                }
            }
        }

        /// <summary>
        /// This gets or sets the Winner
        /// </summary>
        [DataMember()]
        public string Winner
        {
            get
            {
                return _winner;
            }
            set
            {
                if (_winner != value)
                {
                    
                    SendPropertyChanging();
                    SaveOriginalValue("Winner", _winner);
                    _winner = value;
                    SendPropertyChanged("Winner");
                }
            }
        }

       

        /// <summary>
        /// This gets or sets the Score Override indicator
        /// </summary>
        [DataMember()]
        public bool ScoreOverride
        {
            get
            {
                return _scoreOverride;
            }
            set
            {
                if (_scoreOverride != value)
                {
                    
                    SendPropertyChanging();
                    SaveOriginalValue("ScoreOverride", _scoreOverride);
                    _scoreOverride = value;
                    SendPropertyChanged("ScoreOverride");
                }
            }
        }

        /// <summary>
        /// This returns if the score is ready
        /// </summary>
        public bool ScoreReady
        {
            get
            {
                // Derived and not serialized: true only when both alliances have set their ready
                // flag.
                return (_redScoreReady && _blueScoreReady);
            }
        }

        /// <summary>
        /// This gets or sets the RedScoreReady
        /// </summary>
        [DataMember()]
        public bool RedScoreReady
        {
            get
            {
                return _redScoreReady;
            }
            set
            {
                if (_redScoreReady != value)
                {
                    
                    SendPropertyChanging();
                    SaveOriginalValue("RedScoreReady", _redScoreReady);
                    _redScoreReady = value;
                    SendPropertyChanged("RedScoreReady");
                    // ScoreReady depends on this flag, so its change is announced as well.
                    SendPropertyChanged("ScoreReady");
                }
            }

        }

        /// <summary>
        /// This gets or sets the BlueScoreReady
        /// </summary>
        [DataMember()]
        public bool BlueScoreReady
        {
            get
            {
                return _blueScoreReady;
            }
            set
            {
                if (_blueScoreReady != value)
                {
                    
                    SendPropertyChanging();
                    SaveOriginalValue("BlueScoreReady", _blueScoreReady);
                    _blueScoreReady = value;
                    SendPropertyChanged("BlueScoreReady");
                    // Same reason as the red flag: ScoreReady is derived from both flags.
                    SendPropertyChanged("ScoreReady");
                }
            }

        }

        /// <summary>
        /// This gets or sets the match associated with the score
        /// </summary>
        public MatchInfo Match
        {
            // Without [DataMember] the match is not part of the data contract, so a deserialized
            // score has a null match until this is set.
            get
            {
                return _match;
            }
            set
            {
                if (_match!= value)
                {
                    
                    SendPropertyChanging();
                    SaveOriginalValue("Match", _match);
                    _match = value;
                    SendPropertyChanged("Match");
                }
            }
        }

        /// <summary>
        /// This indicates the red match points (only used for qual finals)
        /// </summary>
        public virtual decimal RedMatchPoints
        {
            get
            {
                // The base class has no value, so this must be overridden. RedMatchSeeding,
                // SetSeedingScore and therefore CalculateWinner throw ApplicationException on a
                // plain ScoreInfo.
                throw new ApplicationException("The RedMatchPoints must be implimented in the subclass");
            }
        }

        /// <summary>
        /// This indicates the blue match points (only used for qual finals)
        /// </summary>
        public virtual decimal BlueMatchPoints
        {
            get
            {
                throw new ApplicationException("The BlueMatchPoints must be implimented in the subclass");
            }
        }

        /// <summary>
        /// This indicates the red match seeding
        /// </summary>
        public decimal RedMatchSeeding
        {
            get
            {
                // Seeding is match points plus the per-team coopertition bonus, so 2 points and a
                // 1 bonus give 3.
                return this.RedMatchPoints + this.RedCoopertitionBonus;
            }
        }

        /// <summary>
        /// This indicates the blue match seeding
        /// </summary>
        public decimal BlueMatchSeeding
        {
            get
            {
                return this.BlueMatchPoints + this.BlueCoopertitionBonus;
            }
        }


        /// <summary>
        /// This indicates the red coopertition bonus, per team (only used for qualification finals)
        /// </summary>
        public virtual decimal RedCoopertitionBonus
        {
            get
            {
                // Must be overridden as well; SetTeamCoopertitionScore and both seeding properties
                // read it.
                throw new ApplicationException("The RedCoopertitionBonus must be implimented in the subclass");
            }
        }

        /// <summary>
        /// This indicates the blue coopertition bonus, per team (only used for qualification finals)
        /// </summary>
        public virtual decimal BlueCoopertitionBonus
        {
            get
            {
                throw new ApplicationException("The BlueCoopertitionBonus must be implimented in the subclass");
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Station coopertition and seeding scores are cleared first, which needs a linked match.
        /// The twelve numeric fields are then zeroed through their setters, so each change is
        /// notified and recorded. Winner, AutoWinner, the ready flags and ScoreOverride keep their
        /// values.
        /// </summary>
        public virtual void ResetScore()
        {
            ResetCoopertitionScore();
            ResetSeedingScore();

            RedPenalty = 0;
            AdjustRedPenalty = 0;
            BluePenalty = 0;
            AdjustBluePenalty = 0;
            RedScore = 0;
            AdjustRedScore = 0;
            BlueScore = 0;
            AdjustBlueScore = 0;
            RedFinalScore = 0;
            BlueFinalScore = 0;
            RedBonusScore = 0;
            BlueBonusScore = 0;
        }

        /// <summary>
        /// Uses the raw scores without bonuses or penalties. Exactly one of the three comparisons
        /// holds, so the result is always Red, Blue or Tie, never None.
        /// </summary>
        public virtual void CalculateAutoWinner()
        {
            string winner = "None";

            //Determine Winner
            if (RedScore > BlueScore)
            {
                winner = "Red";
            }
            if (BlueScore > RedScore)
            {
                winner = "Blue";
            }

            if (BlueScore == RedScore)
            {
                winner = "Tie";
            }

            //Set the field, if there is a change
            if (AutoWinner.CompareTo(winner) != 0)
            {
                AutoWinner = winner;
            }
        }

        /// <summary>
        /// Final scores are recalculated first, so the winner always reflects the latest adjusted
        /// values. Coopertition and seeding scores are pushed to the stations on every call,
        /// whatever the match status.
        /// </summary>
        public virtual void CalculateWinner()
        {
            string winner = "None";

            this.CalculateFinalScore();

            //Only update the Winner if the match is complete
            if (_match.MatchStatus.Trim() == "Complete")
            {
                //Determine Winner
                if (RedFinalScore > BlueFinalScore)
                {
                    winner = "Red";
                }
                if (BlueFinalScore > RedFinalScore)
                {
                    winner = "Blue";
                }

                if (BlueFinalScore == RedFinalScore)
                {
                    winner = "Tie";
                }

            }

            //Set the field, if there is a change
            if (Winner.CompareTo(winner) != 0)
            {
                Winner = winner;
            }

            // Both methods reset the six stations before writing, so repeated calls do not
            // accumulate.
            SetTeamCoopertitionScore();
            SetSeedingScore();
        }

        /// <summary>
        /// Only score and penalty have adjusted counterparts; bonus scores are left as they are.
        /// </summary>
        public virtual void CalculateScore()
        {
            RedScore = AdjustRedScore;
            BlueScore = AdjustBlueScore;
            RedPenalty = AdjustRedPenalty;
            BluePenalty = AdjustBluePenalty;
        }

        public virtual void CalculateFinalScore()
        {
            CalculateScore();

            // A total below zero is clamped afterwards: score 40, bonus 10 and penalty 60 give
            // -10, which becomes 0.
            this.RedFinalScore = this.RedScore + this.RedBonusScore - this.RedPenalty;
            this.BlueFinalScore = this.BlueScore + this.BlueBonusScore - this.BluePenalty;

            //All scores must be non-negative
            if (this.RedFinalScore < 0)
            {
                this.RedFinalScore = 0;
            }
            if (this.BlueFinalScore < 0)
            {
                this.BlueFinalScore = 0;
            }
        }

        /// <summary>
        /// All six stations are zeroed first. Surrogate or disqualified stations then stay at 0,
        /// while the others receive their alliance's bonus.
        /// </summary>
        public virtual void SetTeamCoopertitionScore()
        {
            this.ResetCoopertitionScore();

            if (!_match.BlueAllianceStation1.IsSurrogate && !_match.BlueAllianceStation1.IsDisqualified)
                _match.BlueAllianceStation1.CoopertitionScore = this.BlueCoopertitionBonus;
            if (!_match.BlueAllianceStation2.IsSurrogate && !_match.BlueAllianceStation2.IsDisqualified)
                _match.BlueAllianceStation2.CoopertitionScore = this.BlueCoopertitionBonus;
            if (!_match.BlueAllianceStation3.IsSurrogate && !_match.BlueAllianceStation3.IsDisqualified)
                _match.BlueAllianceStation3.CoopertitionScore = this.BlueCoopertitionBonus;

            if (!_match.RedAllianceStation1.IsSurrogate && !_match.RedAllianceStation1.IsDisqualified)
                _match.RedAllianceStation1.CoopertitionScore = this.RedCoopertitionBonus;
            if (!_match.RedAllianceStation2.IsSurrogate && !_match.RedAllianceStation2.IsDisqualified)
                _match.RedAllianceStation2.CoopertitionScore = this.RedCoopertitionBonus;
            if (!_match.RedAllianceStation3.IsSurrogate && !_match.RedAllianceStation3.IsDisqualified)
                _match.RedAllianceStation3.CoopertitionScore = this.RedCoopertitionBonus;
        }

        /// <summary>
        /// Same rule as the coopertition scores. Each eligible station receives its alliance's
        /// MatchSeeding, which depends on the subclass overrides.
        /// </summary>
        public virtual void SetSeedingScore()
        {
            this.ResetSeedingScore();

            if (!_match.BlueAllianceStation1.IsSurrogate && !_match.BlueAllianceStation1.IsDisqualified)
                _match.BlueAllianceStation1.SeedingScore = this.BlueMatchSeeding;
            if (!_match.BlueAllianceStation2.IsSurrogate && !_match.BlueAllianceStation2.IsDisqualified)
                _match.BlueAllianceStation2.SeedingScore = this.BlueMatchSeeding;
            if (!_match.BlueAllianceStation3.IsSurrogate && !_match.BlueAllianceStation3.IsDisqualified)
                _match.BlueAllianceStation3.SeedingScore = this.BlueMatchSeeding;

            if (!_match.RedAllianceStation1.IsSurrogate && !_match.RedAllianceStation1.IsDisqualified)
                _match.RedAllianceStation1.SeedingScore = this.RedMatchSeeding;
            if (!_match.RedAllianceStation2.IsSurrogate && !_match.RedAllianceStation2.IsDisqualified)
                _match.RedAllianceStation2.SeedingScore = this.RedMatchSeeding;
            if (!_match.RedAllianceStation3.IsSurrogate && !_match.RedAllianceStation3.IsDisqualified)
                _match.RedAllianceStation3.SeedingScore = this.RedMatchSeeding;
        }

        /// <summary>
        /// Clears every station, including surrogate and disqualified ones, so none keeps a value
        /// from an earlier calculation.
        /// </summary>
        public virtual void ResetSeedingScore()
        {
            _match.BlueAllianceStation1.SeedingScore = 0;
            _match.BlueAllianceStation2.SeedingScore = 0;
            _match.BlueAllianceStation3.SeedingScore = 0;
            _match.RedAllianceStation1.SeedingScore = 0;
            _match.RedAllianceStation2.SeedingScore = 0;
            _match.RedAllianceStation3.SeedingScore = 0;
        }

        /// <summary>
        /// Used by ResetScore and SetTeamCoopertitionScore. It needs all six stations of the linked
        /// match to be non-null.
        /// </summary>
        public virtual void ResetCoopertitionScore()
        {
            _match.BlueAllianceStation1.CoopertitionScore = 0;
            _match.BlueAllianceStation2.CoopertitionScore = 0;
            _match.BlueAllianceStation3.CoopertitionScore = 0;
            _match.RedAllianceStation1.CoopertitionScore = 0;
            _match.RedAllianceStation2.CoopertitionScore = 0;
            _match.RedAllianceStation3.CoopertitionScore = 0;
        }
        #endregion
    }
    #endregion

}
