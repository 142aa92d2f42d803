/*
 * Bundles a list of announcer schedule rows with a tournament level into one DataResult subtype.
 */
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.ViewModels.Reports;
using RALVIDOR.Infrastructure.Views;
using System.Collections.Generic;

namespace RALVIDOR.Reports.Module.Controllers
{
    internal class AnnouncerDataResult : DataResult
    {
        public AnnouncerDataResult()
        {
            // The list starts empty rather than null, so readers can enumerate it before any rows
            // are added.
            AnnouncerSchedule = new List<AnnouncerScheduleViewModel>();
        }

        public List<AnnouncerScheduleViewModel> AnnouncerSchedule { get; set; }
        /// <summary>
        /// Auto-property, so it keeps the enum's default value until a caller sets it.
        /// </summary>
        public TournamentLevel tourneyLevel { get; set; }
    }
}
