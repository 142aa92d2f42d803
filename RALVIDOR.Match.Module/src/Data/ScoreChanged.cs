/*
 * Describes one score change: the score type, the alliance and station it applies to, and an Up
 * flag.
 */
using RALVIDOR.Contract;

namespace RALVIDOR.Match.Module.Data
{
    public class ScoreChanged
    {
        private AllianceType _alliance = 0;
        private StationType _station = 0;
        private ScoreType _scoreType;
        private bool _up = false;

        public ScoreChanged() { }

        /// <summary>
        /// Sets score type, alliance and Up but not Station, which stays at its default 0 unless
        /// set through the property.
        /// </summary>
        public ScoreChanged(ScoreType type, AllianceType alliance, bool up)
        {
            _scoreType = type;
            _alliance = alliance;
            _up = up;         
        }

        public AllianceType Alliance
        {
            get { return _alliance; }
            set { _alliance = value; }
        }

        public StationType Station
        {
            get { return _station; }
            set { _station = value; }
        }

        public ScoreType ScoreType
        {
            get { return _scoreType; }
            set { _scoreType = value; }
        }

        public bool Up
        {
            get { return _up; }
            set { _up =  value; }
        }
    }
}
