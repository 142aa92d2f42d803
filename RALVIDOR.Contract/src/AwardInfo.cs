/*
 * Records one award within an event: the team it went to, both by id and by name, its description,
 * a grouping and two separate order numbers. It uses the same tracked-setter sequence as the other
 * Info records. Each change is compared first, the first old value per property is kept for
 * Restore, and the record is marked dirty with Modified set to local time.
 */
using System.Runtime.Serialization;

namespace RALVIDOR.Contract
{
    [DataContract]
    public class AwardInfo : Info
    {
        /// <summary>
        /// Seeded with a generated comb id string per instance, so a new award has an id before
        /// anything is saved.
        /// </summary>
        private string _awardId = NewId();
        private int _eventId;
        private int _orderNumber;
        /// <summary>
        /// TeamId and TeamName are stored independently; setting one does not update the other, so
        /// callers must keep them consistent.
        /// </summary>
        private int _teamId;
        private string _teamName;
        private string _description;

        private string _grouping;
        private int _onlineOrderNumber;

        [DataMember]
        public string AwardId 
        {
            get => _awardId;
            set
            {
                if (_awardId != value)
                {
                    SendPropertyChanging();
                    // Saved under the exact property name, as every setter here does, because
                    // Info.Restore matches keys against reflected property names.
                    SaveOriginalValue("AwardId", _awardId);
                    _awardId = value;
                    SendPropertyChanged("AwardId");
                }
            }
        }

        [DataMember]
        public int EventId
        {
            get => _eventId;
            set
            {
                if (_eventId != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("EventId", _eventId);
                    _eventId = value;
                    SendPropertyChanged("EventId");
                }
            }
        }

        [DataMember]
        public int OrderNumber 
        {
            get => _orderNumber;
            set
            {
                if (_orderNumber != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("OrderNumber", _orderNumber);
                    _orderNumber = value;
                    SendPropertyChanged("OrderNumber");
                }
            }
        }

        [DataMember]
        public int TeamId 
        {
            get => _teamId;
            set
            {
                if (_teamId != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("TeamId", _teamId);
                    _teamId = value;
                    SendPropertyChanged("TeamId");
                }
            }
        }

        [DataMember]
        public string TeamName
        {
            get => _teamName;
            set
            {
                if (_teamName != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("TeamName", _teamName);
                    _teamName = value;
                    SendPropertyChanged("TeamName");
                }
            }
        }

        [DataMember]
        public string Description 
        {
            get => _description;
            set
            {
                if (_description != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Description", _description);
                    _description = value;
                    SendPropertyChanged("Description");
                }
            }
        }

        [DataMember]
        public string Grouping 
        {
            get => _grouping;
            set
            {
                if (_grouping != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Grouping", _grouping);
                    _grouping = value;
                    SendPropertyChanged("Grouping");
                }
            }
        }

        [DataMember]
        public int OnlineOrderNumber 
        {
            get => _onlineOrderNumber;
            set
            {
                if (_onlineOrderNumber != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("OnlineOrderNumber", _onlineOrderNumber);
                    _onlineOrderNumber = value;
                    SendPropertyChanged("OnlineOrderNumber");
                }
            }
        }
    }
}
