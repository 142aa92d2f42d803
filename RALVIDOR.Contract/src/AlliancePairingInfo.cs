/*
 * Pairs a collection of alliances with a collection of team ranking entries exposed as available
 * teams, both observable so bound views update. Each setter tracks only replacement of a whole
 * collection, compared by reference, and the original saved is the old collection object. Adding
 * or removing items inside a collection goes through its own CollectionChanged events and does not
 * mark this record dirty or save an original.
 */
using System.Collections.ObjectModel;

namespace RALVIDOR.Contract
{
    public class AlliancePairingInfo : Info
    {
        private ObservableCollection<AllianceInfo> _allianceCollection = new ObservableCollection<AllianceInfo>();
        private ObservableCollection<TeamRankingInfo> _availableTeams = new ObservableCollection<TeamRankingInfo>();

        public ObservableCollection<TeamRankingInfo> AvailableTeamCollection
        {
            get => _availableTeams;
            set
            {
                if (_availableTeams != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("AvailableTeamCollection", _availableTeams);
                    _availableTeams = value;
                    SendPropertyChanged("AvailableTeamCollection");
                }
            }
        }

        public ObservableCollection<AllianceInfo> AllianceCollection
        { get => _allianceCollection;
            set
            {
                if (_allianceCollection != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("AllianceCollection", _allianceCollection);
                    _allianceCollection = value;
                    SendPropertyChanged("AllianceCollection");
                }
            }
        }
    }
}
