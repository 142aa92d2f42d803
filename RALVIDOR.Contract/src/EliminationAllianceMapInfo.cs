/*
 * Links an elimination entry to a red and a blue alliance number as a WCF data contract. Each
 * setter ignores equal values. Otherwise it calls SendPropertyChanging, passes the old value to
 * SaveOriginalValue under the property name, writes the field, and calls SendPropertyChanged.
 */
using System.ServiceModel;
using System.Windows;
using System.Runtime.Serialization;

namespace RALVIDOR.Contract
{
    #region Contract
    /// <summary>
    /// Contract Class:  EliminationAllianceMap
    /// </summary>
    [DataContract]
    public class EliminationAllianceMapInfo : Info
    {
        public EliminationAllianceMapInfo()
        {
        }

#region Attributes
        /// <summary>
        /// All four fields are plain ints that default to 0. Nothing checks that the red and blue
        /// numbers differ, or that EliminationId refers to an existing entry.
        /// </summary>
        private int _eliminationAllianceId;
        private int _eliminationId;
        private int _redAllianceNumber;
        private int _blueAllianceNumber;
#endregion

#region Properties
        [DataMember]
        public int EliminationAllianceId
        {
            get { return _eliminationAllianceId; }
            set
            {
                if (_eliminationAllianceId != value)
                {
                    SendPropertyChanging();
                    // SaveOriginalValue has to run before the write on the next line so it
                    // receives the value being replaced.
                    SaveOriginalValue("EliminationAllianceId", _eliminationAllianceId);
                    _eliminationAllianceId = value;

                    SendPropertyChanged("EliminationAllianceId");
                }
            }
        }
        [DataMember]
        	public int EliminationId
		{
			get { return _eliminationId; }
			set 
			{
                if (_eliminationId != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("EliminationId", _eliminationId);
                    _eliminationId = value;

                    SendPropertyChanged("EliminationId");
                }
			}
		}
        [DataMember]
        	public int RedAllianceNumber
		{
			get { return _redAllianceNumber; }
			set 
			{
                if (_redAllianceNumber != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("RedAllianceNumber", _redAllianceNumber);
                    _redAllianceNumber = value;

                    SendPropertyChanged("RedAllianceNumber");
                }
			}
		}
        [DataMember]
        	public int BlueAllianceNumber
		{
			get { return _blueAllianceNumber; }
			set 
			{
                if (_blueAllianceNumber != value)
                {
                    SendPropertyChanging();
                    // The key given to SaveOriginalValue is the property name, the same string
                    // later sent with SendPropertyChanged.
                    SaveOriginalValue("BlueAllianceNumber", _blueAllianceNumber);
                    _blueAllianceNumber = value;

                    SendPropertyChanged("BlueAllianceNumber");
                }
			}
		}
#endregion

#region Methods

#endregion


    }
    #endregion
}
