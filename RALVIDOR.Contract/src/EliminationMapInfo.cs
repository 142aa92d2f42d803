/*
 * Describes one entry of an elimination map as a WCF data contract: a round and number, three
 * source match numbers, a destination match number, a destination alliance string and a
 * description. Every setter skips equal values. Otherwise it calls SendPropertyChanging, passes
 * the previous value and property name to SaveOriginalValue, writes the field and calls
 * SendPropertyChanged with the same name. Nothing here checks that the match numbers agree with
 * each other or with Round.
 */
using System.ServiceModel;
using System.Windows;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RALVIDOR.Contract
{
    #region Contract
    /// <summary>
    /// Contract Class:  EliminationMap
    /// </summary>
    [DataContract]
    public class EliminationMapInfo : Info
    {
        public EliminationMapInfo()
        {
        }

#region Attributes
        private int _eliminationId;
        /// <summary>
        /// The field _decsription backs the Description property. Serialization, saved originals
        /// and change notifications all use the property name Description, not the field's name.
        /// </summary>
        private string _decsription;
        /// <summary>
        /// The three source match number fields sit side by side; one that is not set stays 0,
        /// which the code cannot tell apart from a real match number 0.
        /// </summary>
        private int _fromMatchNumber1;
        private int _fromMatchNumber2;
        private int _fromMatchNumber3;
        private int _toMatchNumber;
        private int _round;
        private int _number;
        /// <summary>
        /// ToAlliance is free text with no fixed set of values. String != is ordinal and
        /// case-sensitive, so changing only the letter case counts as a change.
        /// </summary>
        private string _toAlliance;
#endregion

#region Properties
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
        public string Description
        {
            get { return _decsription; }
            set
            {
                if (_decsription != value)
                {
                    SendPropertyChanging();
                    // The old description is saved before the next line replaces it; a null or
                    // empty string is recorded like any other value.
                    SaveOriginalValue("Description", _decsription);
                    _decsription = value;

                    SendPropertyChanged("Description");
                }
            }
        }
        [DataMember]
        	public int FromMatchNumber1
		{
			get { return _fromMatchNumber1; }
			set 
			{
                if (_fromMatchNumber1 != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("FromMatchNumber1", _fromMatchNumber1);
                    _fromMatchNumber1 = value;

                    SendPropertyChanged("FromMatchNumber1");
                }
			}
		}
        [DataMember]
        	public int FromMatchNumber2
		{
			get { return _fromMatchNumber2; }
			set 
			{
                if (_fromMatchNumber2 != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("FromMatchNumber2", _fromMatchNumber2);
                    _fromMatchNumber2 = value;

                    SendPropertyChanged("FromMatchNumber2");
                }
			}
		}
        [DataMember]
        	public int FromMatchNumber3
		{
			get { return _fromMatchNumber3; }
			set 
			{
                if (_fromMatchNumber3 != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("FromMatchNumber3", _fromMatchNumber3);
                    _fromMatchNumber3 = value;

                    SendPropertyChanged("FromMatchNumber3");
                }
			}
		}
        [DataMember]
        	public int ToMatchNumber
		{
			get { return _toMatchNumber; }
			set 
			{
                if (_toMatchNumber != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("ToMatchNumber", _toMatchNumber);
                    _toMatchNumber = value;

                    SendPropertyChanged("ToMatchNumber");
                }
			}
		}
        /// <summary>
        /// Round and Number are independent ints. Round 2 with Number 3 is just two stored values,
        /// and no pair is checked for uniqueness.
        /// </summary>
        [DataMember]
        	public int Round
		{
			get { return _round; }
			set 
			{
                if (_round != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Round", _round);
                    _round = value;

                    SendPropertyChanged("Round");
                }
			}
		}
        [DataMember]
        	public int Number
		{
			get { return _number; }
			set 
			{
                if (_number != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Number", _number);
                    _number = value;

                    SendPropertyChanged("Number");
                }
			}
		}
        [DataMember]
        	public string ToAlliance
		{
			get { return _toAlliance; }
			set 
			{
                if (_toAlliance != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("ToAlliance", _toAlliance);
                    _toAlliance = value;

                    SendPropertyChanged("ToAlliance");
                }
			}
		}
#endregion

#region Methods

#endregion


    }
    #endregion
}
