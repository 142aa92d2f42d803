/*
 * Pairs an integer Id with a description for one elimination type, calling SendPropertyChanging
 * and SendPropertyChanged around each real change. It has no DataContract or DataMember attributes
 * and saves no original values, unlike the other contracts here.
 */
using System.ServiceModel;
using System.Windows;
using System.ComponentModel;

namespace RALVIDOR.Contract
{
    #region Contract
    /// <summary>
    /// Contract Class:  EliminationType
    /// </summary>
    public class EliminationTypeInfo : Info
    {
        public EliminationTypeInfo()
        {
        }

        #region Attributes
        private int _id;
        private string _description;
        #endregion

        #region Properties
        public int Id
        {
            get { return _id; }
            set
            {
                // An equal Id, or description text equal to the stored text, is ignored, so
                // repeated assignments raise nothing.
                if (_id != value)
                {
                    SendPropertyChanging();
                    _id = value;

                    SendPropertyChanged("Id");
                }
            }
        }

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
        #endregion
    }
    #endregion
}
