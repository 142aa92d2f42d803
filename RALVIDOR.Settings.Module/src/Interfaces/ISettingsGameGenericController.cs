/*
 * Declares one operation that updates qualification rankings for a schedule detail identified by
 * Guid.
 */
using System;

namespace RALVIDOR.Settings.Module.Interfaces
{
    public interface ISettingsGameGenericController
    {
        void UpdateQualificationRankings(Guid scheduleDetailParam);
    }
}
