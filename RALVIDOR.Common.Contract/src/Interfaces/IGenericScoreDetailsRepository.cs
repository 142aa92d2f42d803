using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.Models;
using System;
using System.Collections.Generic;

namespace RALVIDOR.Common.Contract.Interfaces
{
    /// <summary>
    /// Interface that defines the api for getting score details.  This uses generic json
    /// model because the type of json depends on what year you are in.
    /// </summary>
    public interface IGenericScoreDetailsRepository
    {
        /// <summary>
        /// Gets the API for score details.  Input parameters are optional
        /// The database context is determined based on the season
        /// </summary>
        /// <param name="lastModified">Last date Score Details were last modified</param>
        /// <param name="ifModifiedSince">Return results only if data has changed since supplied date</param>
        /// <param name="onlyModifiedSince">Return an empty result set if the data hasnt changed but don't return not modified result</param>
        /// <param name="season">Season of zero or greater</param>
        /// <param name="RALVIDOREventId">The event Id of the result</param>
        /// <param name="tourneyLevel">The type of match (playoff, qual, practice)</param>
        /// <param name="RALVIDORTeamId">The team</param>
        /// <param name="matchNumber">The match number</param>
        /// <param name="start">The amount of records to skip starting at zero</param>
        /// <param name="end">The amount of records to return</param>
        /// <returns>Either a not modified result, created by date, or the resultset of a score detail per match</returns>
        List<GenericScoreDetailModel> GetScoreDetailsApi(out DateTime? lastModified, DateTime? ifModifiedSince, DateTime? onlyModifiedSince,
                                        int season, Guid RALVIDOREventId, TournamentLevel tourneyLevel,
                                        Guid? RALVIDORTeamId, int? matchNumber,
                                        int? start, int? end);

        /// <summary>
        /// Gets score details required by the webpage
        /// </summary>
        /// <param name="season">The season of the competition</param>
        /// <param name="RALVIDOREventId">The event Id of the result</param>
        /// <param name="tourneyLevel">The tournament level (qual, practice, playoff)</param>
        /// <param name="matchNumber">The match number</param>
        /// <returns>The score detail json object (BLOB)</returns>
        GenericScoreDetailModel GetScoreDetailWeb(int season, Guid RALVIDOREventId, TournamentLevel tourneyLevel, int matchNumber);
    }
}
