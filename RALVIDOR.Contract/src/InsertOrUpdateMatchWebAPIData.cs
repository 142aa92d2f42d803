/*
 * Bundles driver station configurations with field configuration and score details, the latter two
 * carried as raw byte arrays.
 */
using RALVIDOR.Base;
using RALVIDOR.DataModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RALVIDOR.Contract
{
    public class InsertOrUpdateMatchWebAPIData
    {
        public DriverStationConfig[] DSConfig { get; set; }

        public byte[] FieldConfigurationDetails { get; set; }

        public byte[] ScoreDetails { get; set; }
    }
}
