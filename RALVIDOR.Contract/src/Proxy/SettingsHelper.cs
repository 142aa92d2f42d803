/*
 * Keeps a fixed list of seven service endpoints, each with a key and a description, and tracks
 * which one is selected. The constructor selects the endpoint whose key equals the saved
 * EndPointKey setting. SelectedKey reads and changes that selection only in memory and never
 * writes the setting back.
 */
using RALVIDOR.Contract.Properties;
using System.Collections.Generic;

namespace RALVIDOR.Contract.Proxy
{
    public class EndPointConfigCollection
    {

        private EndPointConfig _selectedConfig;

        private List<EndPointConfig> _endpoints = new List<EndPointConfig>(); 

        public EndPointConfigCollection()
        {
            _endpoints.Add(new EndPointConfig("Local_Dev", "Local_Dev"));
            _endpoints.Add(new EndPointConfig("RALVIDOR_Server_DataService_Dev", "RALVIDOR Dev"));
            _endpoints.Add(new EndPointConfig("RALVIDOR_Server_DataService_PreProd", "RALVIDOR Pre-Prod"));
            _endpoints.Add(new EndPointConfig("RALVIDOR_Server_DataService_Prod", "RALVIDOR Prod"));
            _endpoints.Add(new EndPointConfig("Eng_Server_DataService_Dev", "Eng Server Dev"));
            _endpoints.Add(new EndPointConfig("Eng_Server_DataService_PreProd", "Eng Server Pre-Prod"));
            _endpoints.Add(new EndPointConfig("Eng_Server_DataService_Prod", "End Server Prod"));

            // The loop does not stop at a match, so with duplicate keys the last one would win.
            // When no key matches, the selection stays null and SelectedKey returns an empty
            // string.
            foreach (EndPointConfig config in _endpoints)
            {
                if (config.Key == Settings.Default.EndPointKey)
                {
                    _selectedConfig = config;
                }
            }
        
            
        }

        public string SelectedKey 
        {
            get 
            {
                if (_selectedConfig == null)
                    return "";
                return _selectedConfig.Key; 
            }
            // An unknown key leaves the previous selection as it was. No endpoint's IsSelected
            // flag is changed.
            set 
            {
                foreach (EndPointConfig config in _endpoints)
                {
                    if (config.Key == value)
                    {
                        _selectedConfig = config;
                    }
                }
            }
        }

    }

    public class EndPointConfig
    {

        private string _key;

        private string _description;

        private bool _isSelected;



        public EndPointConfig()
        {

        }

        public EndPointConfig(string key, string description, bool isSelected)
        {
            _key = key;
            _description = description;
            _isSelected = isSelected;
        }
        /// <summary>
        /// Leaves IsSelected false. All seven built-in endpoints use this constructor.
        /// </summary>
        public EndPointConfig(string key, string description)
        {
            _key = key;
            _description = description;
            
        }   
        public string Key { get { return _key; } set { _key = value; } }

        public string Description { get { return _description; } set { _description = value; } }

        public bool IsSelected { get { return _isSelected; } set { _isSelected = value; } }

    }
}
