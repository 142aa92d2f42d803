/*
 * Declares ranking updates for qualification and playoff schedule details, playoff advancement
 * checks by alliance number and full recalculations. It also holds an ASP.NET Core HttpRequest in
 * a settable property.
 */
using System;
using Microsoft.AspNetCore.Http;

using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.Contract.Interfaces
{
    public interface IMatchGameGenericDataService
    {
        HttpRequest Request { get; set; }
        void UpdateQualificationRankings(Guid scheduleDetailParam);
        void UpdatePlayoffRankings(PlayoffSublevel sublevelParam, Guid scheduleDetailParam);
        void CheckPlayoffAdvancement(PlayoffSublevel sublevelParam, Int32 allianceNumber);
        void RecalcAllQualificationRankings();
        void RecalcAllPlayoffRankings(PlayoffSublevel subLevel);
    }
}
