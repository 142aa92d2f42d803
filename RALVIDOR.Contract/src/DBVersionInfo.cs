/*
 * Carries one database version record over a WCF data contract: an identifier, audit time, script
 * text, four version number parts, a script type, latest and error flags, and an error message.
 * Every property uses the same setter steps. It does nothing when the new value equals the stored
 * one. Otherwise it calls SendPropertyChanging, passes the old value to SaveOriginalValue under
 * the property's own name, writes the field, and calls SendPropertyChanged with that same name.
 * Each property is a DataMember, so DataContractSerializer fills it through these setters, and
 * deserializing runs the change calls for every value that differs from the field default.
 */
using System;
using System.ServiceModel;
using System.Windows;
using System.Runtime.Serialization;

namespace RALVIDOR.Contract
{
    #region Contract
    /// <summary>
    /// Contract Class:  DBVersion
    /// </summary>
    [DataContract]
    public class DBVersionInfo : Info
    {
        public DBVersionInfo()
        {
        }

#region Attributes
        /// <summary>
        /// Backing fields start at their type defaults (0, false, null, DateTime.MinValue), and
        /// only the property setters below change them.
        /// </summary>
        private int _versionId;
        private DateTime _auditTimeStamp;
        private string _script;
        private bool _isLatest;
        private bool _causedErrors;
        private int _major;
        private int _minor;
        private int _build;
        private int _revision;
        private int _scriptType;
        private string _errorMessage;
#endregion

#region Properties
        [DataMember]
        	public int VersionId
		{
			get { return _versionId; }
			set 
			{
                // The equality guard stops a repeated assignment of the same value from raising
                // notifications or saving a second original value.
                if (_versionId != value)
                {
                    SendPropertyChanging();
                    // The old value must be read before the next line overwrites the field;
                    // swapping the two steps would record the new value as the original. The key
                    // is the property name, the same string later passed to SendPropertyChanged.
                    SaveOriginalValue("VersionId", _versionId);
                    _versionId = value;

                    SendPropertyChanged("VersionId");
                }
			}
		}
        [DataMember]
        	public DateTime AuditTimeStamp
		{
			get { return _auditTimeStamp; }
			set 
			{
                // DateTime's != compares ticks only, so a time with the same ticks but a different
                // Kind counts as equal and the assignment is skipped.
                if (_auditTimeStamp != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("AuditTimeStamp", _auditTimeStamp);
                    _auditTimeStamp = value;

                    SendPropertyChanged("AuditTimeStamp");
                }
			}
		}

        [DataMember]
        public string Script
        {
            get { return _script; }
            set
            {
                // String != compares text, not references, so assigning an equal script held in a
                // different string instance changes nothing; null and an empty string count as
                // different values here.
                if (_script != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Script", _script);
                    _script = value;

                    SendPropertyChanged("Script");
                }
            }
        }
        [DataMember]
        	public bool IsLatest
		{
			get { return _isLatest; }
			set 
			{
                if (_isLatest != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("IsLatest", _isLatest);
                    _isLatest = value;

                    SendPropertyChanged("IsLatest");
                }
			}
		}
        [DataMember]
        	public bool CausedErrors
		{
			get { return _causedErrors; }
			set 
			{
                if (_causedErrors != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("CausedErrors", _causedErrors);
                    _causedErrors = value;

                    SendPropertyChanged("CausedErrors");
                }
			}
		}
        /// <summary>
        /// Major, Minor, Build and Revision are independent ints with no range check; 2, 1, 0, 5 is
        /// simply four stored numbers. The declaration order (Revision before Minor and Build) has
        /// no effect, because without an Order setting the serializer sorts data members by name.
        /// </summary>
        [DataMember]
        	public int Major
		{
			get { return _major; }
			set 
			{
                if (_major != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Major", _major);
                    _major = value;

                    SendPropertyChanged("Major");
                }
			}
		}
        [DataMember]
        	public int Revision
		{
			get { return _revision; }
			set 
			{
                if (_revision != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Revision", _revision);
                    _revision = value;

                    SendPropertyChanged("Revision");
                }
			}
		}
        [DataMember]
        	public int Minor
		{
			get { return _minor; }
			set 
			{
                if (_minor != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Minor", _minor);
                    _minor = value;

                    SendPropertyChanged("Minor");
                }
			}
		}
        [DataMember]
        	public int Build
		{
			get { return _build; }
			set 
			{
                if (_build != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("Build", _build);
                    _build = value;

                    SendPropertyChanged("Build");
                }
			}
		}
        [DataMember]
        	public int ScriptType
		{
			get { return _scriptType; }
			set 
			{
                if (_scriptType != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("ScriptType", _scriptType);
                    _scriptType = value;

                    SendPropertyChanged("ScriptType");
                }
			}
		}
        /// <summary>
        /// ErrorMessage is stored separately from CausedErrors; setting one leaves the other
        /// unchanged.
        /// </summary>
        [DataMember]
        	public string ErrorMessage
		{
			get { return _errorMessage; }
			set 
			{
                if (_errorMessage != value)
                {
                    SendPropertyChanging();
                    SaveOriginalValue("ErrorMessage", _errorMessage);
                    _errorMessage = value;

                    SendPropertyChanged("ErrorMessage");
                }
			}
		}
#endregion

#region Methods

#endregion


    }
    #endregion
}
