namespace RALVIDOR.Contract.Service {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class EventManagerDataServiceProxy : System.ServiceModel.ClientBase<RALVIDOR.Contract.Service.IEventManagerDataService>, RALVIDOR.Contract.Service.IEventManagerDataService {
        public EventManagerDataServiceProxy() {
        }
        
        public EventManagerDataServiceProxy(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public EventManagerDataServiceProxy(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public EventManagerDataServiceProxy(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public EventManagerDataServiceProxy(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public RALVIDOR.Contract.EventManagerResponse GetCurrentSchedule(int eventId, string scoreCode){
            return base.Channel.GetCurrentSchedule(eventId, scoreCode);
        }
        
        public RALVIDOR.Contract.EventManagerResponse GetSchedule(int eventId, int tournamentLevel, string scoreCode){
            return base.Channel.GetSchedule(eventId, tournamentLevel, scoreCode);
        }
        
        public RALVIDOR.Contract.EventManagerResponse GetEvents(int year){
            return base.Channel.GetEvents(year);
        }
        
        public RALVIDOR.Contract.SaveResponse SaveEvents(System.Collections.Generic.List<RALVIDOR.Contract.FIRSTEventInfo> events){
            return base.Channel.SaveEvents(events);
        }
        
        public RALVIDOR.Contract.EventManagerResponse PurgeTournamentData(int eventId){
            return base.Channel.PurgeTournamentData(eventId);
        }
        
        public RALVIDOR.Contract.EventManagerResponse GetTeams(int eventId){
            return base.Channel.GetTeams(eventId);
        }
        
        public RALVIDOR.Contract.SaveResponse SaveTeams(int eventId, System.Collections.Generic.List<RALVIDOR.Contract.TeamInfo> teams){
            return base.Channel.SaveTeams(eventId, teams);
        }
        
        public RALVIDOR.Contract.EventManagerResponse GetAwards(int eventId){
            return base.Channel.GetAwards(eventId);
        }
        
        public RALVIDOR.Contract.SaveResponse SaveAwards(System.Collections.Generic.List<RALVIDOR.Contract.AwardInfo> awards){
            return base.Channel.SaveAwards(awards);
        }
        
        public RALVIDOR.Contract.SaveResponse ClearAwards(int eventId){
            return base.Channel.ClearAwards(eventId);
        }
        
        public RALVIDOR.Contract.SaveResponse ActivateSchedule(int eventId, int tournamentLevel){
            return base.Channel.ActivateSchedule(eventId, tournamentLevel);
        }
        
        public RALVIDOR.Contract.BackupDatabaseResponse BackupDatabase(string secondaryBackupLocation){
            return base.Channel.BackupDatabase(secondaryBackupLocation);
        }
        
        public RALVIDOR.Contract.BackupDatabaseResponse IncrementalBackupDatabase(string secondaryBackupLocation){
            return base.Channel.IncrementalBackupDatabase(secondaryBackupLocation);
        }
        
        public RALVIDOR.Contract.EventManagerResponse GetBracket(int eventId, int eliminationType){
            return base.Channel.GetBracket(eventId, eliminationType);
        }
        
        public RALVIDOR.Contract.SaveResponse SaveSchedule(int eventId, int tournamentLevel, System.Collections.Generic.List<RALVIDOR.Contract.ScheduleDetailInfo> schedule){
            return base.Channel.SaveSchedule(eventId, tournamentLevel, schedule);
        }
        
        public RALVIDOR.Contract.SaveResponse DeleteSchedule(int eventId, int tournamentLevel){
            return base.Channel.DeleteSchedule(eventId, tournamentLevel);
        }
        
        public RALVIDOR.Contract.SaveResponse SaveMatch(int eventId, int trournamentLevel, RALVIDOR.Contract.MatchInfo match){
            return base.Channel.SaveMatch(eventId, trournamentLevel, match);
        }
        
        public RALVIDOR.Contract.SaveResponse SaveScheduleItem(int eventId, int trournamentLevel, System.Collections.Generic.List<RALVIDOR.Contract.ScheduleDetailInfo> schedule){
            return base.Channel.SaveScheduleItem(eventId, trournamentLevel, schedule);
        }
        
        public RALVIDOR.Contract.SaveResponse SaveRanks(int eventId, System.Collections.Generic.List<RALVIDOR.Contract.TeamRankingInfo> ranks){
            return base.Channel.SaveRanks(eventId, ranks);
        }
        
        public RALVIDOR.Contract.EventManagerResponse GetRanks(int eventId){
            return base.Channel.GetRanks(eventId);
        }
        
        public RALVIDOR.Contract.EventManagerResponse GetAlliances(int eventId){
            return base.Channel.GetAlliances(eventId);
        }
        
        public RALVIDOR.Contract.SaveResponse SaveAlliances(int eventId, System.Collections.Generic.List<RALVIDOR.Contract.AllianceInfo> alliances){
            return base.Channel.SaveAlliances(eventId, alliances);
        }
        
        public RALVIDOR.Contract.SaveResponse ClearAlliances(int eventId){
            return base.Channel.ClearAlliances(eventId);
        }
        
        public RALVIDOR.Contract.SaveResponse SaveMatches(int eventId, int trournamentLevel, System.Collections.Generic.List<RALVIDOR.Contract.MatchInfo> matches){
            return base.Channel.SaveMatches(eventId, trournamentLevel, matches);
        }
        
        public RALVIDOR.Contract.EventManagerResponse GetScheduleByTeamId(int eventId, int tournamentLevel, string scoreCode){
            return base.Channel.GetScheduleByTeamId(eventId, tournamentLevel, scoreCode);
        }
        
        public RALVIDOR.Contract.SaveResponse ClearRanks(int eventId){
            return base.Channel.ClearRanks(eventId);
        }
        
        public RALVIDOR.Contract.SaveResponse UploadData(int eventId, string eventCode, byte[] data){
            return base.Channel.UploadData(eventId, eventCode, data);
        }
        
        public RALVIDOR.Contract.EventManagerResponse GetCurrentTeams(){
            return base.Channel.GetCurrentTeams();
        }
        
        public RALVIDOR.Contract.EventManagerResponse GetCurrentEvent(){
            return base.Channel.GetCurrentEvent();
        }
        
        public RALVIDOR.Contract.EventManagerResponse GetTeamsByCoopertition(int eventId){
            return base.Channel.GetTeamsByCoopertition(eventId);
        }
        
        public RALVIDOR.Contract.FileInfoResponse GetBackupFile(RALVIDOR.Contract.FileInfoRequest file){
            return base.Channel.GetBackupFile(file);
        }
    }
}
