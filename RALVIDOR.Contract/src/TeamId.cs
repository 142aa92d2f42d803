/*
 * Names a station slot by alliance and station enums and raises PropertyChanged when either
 * changes. Its setters skip SendPropertyChanging and SaveOriginalValue, and the class carries no
 * DataContract attributes.
 */
using RALVIDOR.Common.Base.Enums;
namespace RALVIDOR.Contract
{
    public class TeamId : Info
    {
        private AllianceType _alliance;
        private StationType _station;

        /// <summary>
        /// Leaves both enums at their zero value.
        /// </summary>
        public TeamId()
            : base()
        {
        }

        public TeamId(AllianceType alliance, StationType station)
            : base()
        {
            _alliance = alliance;
            _station = station;
        }

        public AllianceType Alliance
        {
            get
            {
                return _alliance;
            }
            set
            {
                if (_alliance != value)
                {
                    _alliance = value;
                    SendPropertyChanged("Alliance");
                }
            }
        }

        public StationType Station
        {
            get
            {
                return _station;
            }
            set
            {
                if (_station != value)
                {
                    _station = value;
                    SendPropertyChanged("Station");
                }
            }
        }
    }
}
