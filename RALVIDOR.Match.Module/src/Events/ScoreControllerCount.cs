/*
 * Holds one score controller's reading (two parsed counts, a third count, a flag, a commit bit and
 * a team id) together with its alliance and station, and parses the controller's serial text into
 * that form. Alliance and station have no setters: each constructor that takes a controller
 * number, and the ControllerNumber setter, passes the number through
 * ScoreController.SetAllianceAndStationType so the pair follows the number. ScoreHasChanged lets
 * callers detect a new reading, and ScoreControllerCountChanged publishes instances.
 */
using Microsoft.Practices.Composite.Wpf.Events;
using RALVIDOR.Contract;

namespace RALVIDOR.Match.Module.Events
{
    public class ScoreControllerCount
    {
        /// <summary>
        /// Meaningful values are 1 to 6; any other number leaves _alliance and _station as they
        /// were, which for a fresh instance is the enum value zero.
        /// </summary>
        private int _controllerNumber;
        private AllianceType _alliance;
        private StationType _station;
        private int _teamId;  
        private int _count1;
        private int _count2;
        private int _count3;
        private bool _flag;
        private bool _commitScore;

        /// <summary>
        /// Leaves the controller number at 0, so alliance and station keep their zero enum values
        /// until ControllerNumber is set.
        /// </summary>
        public ScoreControllerCount() { }

        public ScoreControllerCount(int controller)
        {
            _controllerNumber = controller;
            ScoreController.SetAllianceAndStationType(controller, ref _alliance, ref _station);
        }

        public ScoreControllerCount(int controller, int teamId, int count1, int count2, int count3, bool flag, bool commitScore)
        {
            _controllerNumber = controller;
            ScoreController.SetAllianceAndStationType(controller, ref _alliance, ref _station);
            _count1 = count1;
            _count2 = count2;
            _count3 = count3;
            _teamId = teamId;
            _flag = flag;
            _commitScore = commitScore;
        }

        public int ControllerNumber
        {
            get
            {
                return _controllerNumber;
            }
            set
            {
                _controllerNumber = value;
                // Re-derives alliance and station, e.g. 5 gives Blue and Station2, while 0 or 7
                // keeps the previous pair.
                ScoreController.SetAllianceAndStationType(_controllerNumber, ref _alliance, ref _station);
            }
        }

        public int Count1
        {
            get
            {
                return _count1;
            }
            set
            {
                _count1 = value;
            }
        }

        public int Count2
        {
            get
            {
                return _count2;
            }
            set
            {
                _count2 = value;
            }
        }
      
        public int Count3
        {
            get
            {
                return _count3;
            }
            set
            {
                _count3 = value;
            }
        }

        public bool Flag
        {
            get
            {
                return _flag;
            }
            set
            {
                _flag = value;
            }
        }

        public bool CommitScore
        {
            get
            {
                return _commitScore;
            }
            set
            {
                _commitScore = value;
            }
        }

        /// <summary>
        /// Compares counts, flag, commit bit and team id but not the controller number; a null
        /// argument throws NullReferenceException.
        /// </summary>
        public bool ScoreHasChanged(ScoreControllerCount compare)
        {
            if (this.Count1 != compare.Count1 || this.Count2 != compare.Count2 || this.Count3 != compare.Count3 ||
                this.Flag != compare.Flag || this.CommitScore != compare.CommitScore || this.TeamId != compare.TeamId)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public AllianceType Alliance
        {
            get { return _alliance; }
        }

        public int TeamId
        {
            get { return _teamId; }
            set { _teamId = value; }
        }

        public StationType Station
        {
            get { return _station; }
        }
        
        /// <summary>
        /// Creates a score controller count based off of a serial input
        /// </summary>
        /// <param name="data">Data as a string</param>
        /// <param name="controllerNumber">Controller Number</param>
        /// <returns>Score Controller Count or null</returns>
        public static ScoreControllerCount CreateScoreControllerCount(string data, int controllerNumber)
        {
            ScoreControllerCount countController = null;

            // Requires a leading '*' and a second '*' after it, e.g. "*S,12,3,1,0,1234*"; text
            // after the second '*' is ignored, and null data throws.
            if (data.Length > 2 && data.StartsWith("*") && (data.IndexOf("*", 1) > 0))
            {
                string breakdown = data.Substring(1, data.IndexOf("*", 1) - 1);
                string[] parts = breakdown.Split(',');


                // The framed text must have exactly six comma-separated fields, and the first must
                // be the literal S.
                if (parts.Length == 6 && parts[0] == "S")
                {
                    int count1 = 0, count2 = 0, teamId = 0;
                    bool flag = false;
                    bool commitScore = false;

                    // Fields 1, 2 and 5 must parse as int and fields 3 and 4 must be one character
                    // long; otherwise null is returned.
                    if (int.TryParse(parts[1], out count1) &&
                        int.TryParse(parts[2], out count2) &&
                        int.TryParse(parts[5], out teamId) &&
                        parts[3].Length == 1 &&
                        parts[4].Length == 1
                        )
                    {
                        // Only "1" sets a bit; "0" or any other single character leaves it false.
                        if (parts[3] == "1") { flag = true; }
                        if (parts[4] == "1") { commitScore = true; }

                        // Tracing the example gives count1 12, count2 3, flag true, commit false
                        // and team 1234; this parser always sets Count3 to 0.
                        countController = new ScoreControllerCount(controllerNumber, teamId, count1, count2, 0, flag, commitScore);
                    }
                }
            }

            return countController;
        }
    }

    public class ScoreControllerCountChanged : CompositeWpfEvent<ScoreControllerCount> { }
}
