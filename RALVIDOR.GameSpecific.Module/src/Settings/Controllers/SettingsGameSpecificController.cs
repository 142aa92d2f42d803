using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Contract.Interfaces;
using RALVIDOR.GameSpecific.S2022.Interfaces;
using RALVIDOR.Settings.Module.Interfaces;
using System;

namespace RALVIDOR.GameSpecific.Module.Settings.Controllers
{
    /// <summary>
    /// The settings module's game-specific part: qualification rankings through the season's data
    /// service, for this field's type and the primary field's address.
    /// </summary>
    public class SettingsGameSpecificController : ISettingsGameGenericController
    {
        private readonly Func<FieldTypes, Uri, IMatchGameSpecificDataService> dataServiceGameSpecific;
        private readonly ISettingsDataService settingsService;

        public SettingsGameSpecificController(Func<FieldTypes, Uri, IMatchGameSpecificDataService> dataServiceGameSpecificParam, ISettingsWithNotifyDataService settingsServiceParam)
        {
            dataServiceGameSpecific = dataServiceGameSpecificParam;
            settingsService = settingsServiceParam;
        }

        public void UpdateQualificationRankings(Guid scheduleDetailParam)
        {
            dataServiceGameSpecific(settingsService.FieldType, new Uri("http://" + settingsService.PrimaryFieldConnectionString))
                .UpdateQualificationRankings(scheduleDetailParam);
        }
    }
}
