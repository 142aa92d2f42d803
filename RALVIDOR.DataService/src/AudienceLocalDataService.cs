using Autofac;
using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Interfaces;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

namespace RALVIDOR.DataService
{
    /// <summary>
    /// Local audience data service; the audience queries are answered by the repository as they
    /// are.
    /// </summary>
    public class AudienceLocalDataService : EventBaseLocalDataService, IAudienceDataService
    {
        private IAudienceRepository repository;

        public AudienceLocalDataService(ISystemBaseRepository systemRepositoryParam, IAudienceRepository repositoryParam, ILifetimeScope parentScopeParam, ILogger<AudienceLocalDataService> loggerParam) :
            base(systemRepositoryParam, repositoryParam, parentScopeParam, loggerParam)
        {
            repository = repositoryParam;
        }

        /// <summary>
        /// The file version of this build, which the audience displays compare with their own.
        /// </summary>
        public string GetRALVIDORVersion()
        {
            return FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
        }

        /// <summary>
        /// The web server hands out the installer itself (RALVIDORInstallersController).
        /// </summary>
        public void GetAudienceDisplayInstaller(string downloadLocationParam)
        {
            throw new NotSupportedException();
        }

        public MatchStatusInfo GetMatchStatusInfo(FieldTypes? fieldTypeParam)
        {
            return repository.GetMatchStatusInfo(fieldTypeParam);
        }

        public List<AudienceAlliance> GetAlliances()
        {
            return repository.GetAlliances();
        }

        public AudienceAwardInfo GetAwardInfo(Guid RALVIDORAwardId, int series)
        {
            return repository.GetAwardInfo(RALVIDORAwardId, series);
        }

        public List<AllianceSelectionRankingEventWizard> GetQualRankings()
        {
            return repository.GetQualRankings();
        }

        public List<AllianceRoundRobinRanking> GetPlayoffRoundRobinRankings()
        {
            return repository.GetPlayoffRoundRobinRankings();
        }

        public AudienceBracket GetBracket()
        {
            return repository.GetBracket();
        }

        public AudienceBaseData GetBase(FieldTypes? fieldTypeParam, TournamentLevel tourneyLevelParam, int matchNumberParam)
        {
            return repository.GetBase(fieldTypeParam, tourneyLevelParam, matchNumberParam);
        }
    }
}
