/*
 * Info type pairing an integer id with a text description. Both setters skip unchanged values and
 * call SendPropertyChanging and PropertyChanged, but save no original value.
 */
using System.Runtime.Serialization;

namespace RALVIDOR.Contract
{
    //intentionally dumb, we just use these for sorting 
    [DataContract]
    public class TimeIncrementInfo : Info
    {
        private int _id;
        private string _description;

        [DataMember]
        public int Id
        {
            get { return _id; }
            set
            {
                // Any int is accepted, and nothing checks that ids are unique across instances.
                if (_id != value)
                {
                    SendPropertyChanging();
                    _id = value;
                    SendPropertyChanged("Id");
                }
            }
        }

        [DataMember]
        public string Description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    SendPropertyChanging();
                    _description = value;
                    SendPropertyChanged("Description");
                }
            }
        }


    }
}
