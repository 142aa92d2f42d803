/*
 * Gives the UI an exception-based front end to the event manager data service. Each method opens
 * its own EventManagerDataServiceProxy from an endpoint name in Settings.Default, makes one remote
 * call, and lets the using block dispose the proxy before the result is examined. Reads copy the
 * response collection into a new ObservableCollection. Writes copy the caller's
 * ObservableCollection into a List first. Most methods turn a ResponseCode other than Success into
 * an ApplicationException, but the backup and schedule reads, GetAwards and GetTeams hand back
 * what the service sent without looking at the code. The class has no fields, so calls share no
 * state and need no order.
 */
using RALVIDOR.Contract;
using RALVIDOR.Contract.Service;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace RALVIDOR.Infrastructure.Services
{
    /// <summary>
    /// This class is used to call EventManagerDataService methods. It also performs all of the
    /// error notification
    /// </summary>
    public class UIEventDataService : IUIEventDataService
    {

        /// <summary>
        /// Fetches every alliance for the event in one call, then keeps only the first count of
        /// them in service order. It throws ApplicationException if the service reports anything
        /// other than Success.
        /// </summary>
        public ObservableCollection<AllianceInfo> GetAlliances(int eventId, int count)
        {
            EventManagerResponse response = new EventManagerResponse();
            // The proxy is created and disposed within this one call, and the same pattern repeats
            // in every method here. Only the response outlives the using block, so all checks
            // below work on data already received.
            using (EventManagerDataServiceProxy dataServiceProxy = new EventManagerDataServiceProxy(Settings.Default.EndPointKey))
            {
                response = dataServiceProxy.GetAlliances(eventId);
            }

            // The code is checked before AllianceCollection is enumerated. A failed call therefore
            // never produces a partial result.
            if (response.ResponseCode != (int)ResponseCodeEnum.Success)
            {
                throw new ApplicationException("The was an error retreiving the alliances: " + response.ResponseMessage);
            }

            ObservableCollection<AllianceInfo> data = new ObservableCollection<AllianceInfo>();
            // i counts the next position to fill, starting at 1. With count = 2, the first
            // alliance is added and i becomes 2 (not above 2), then the second is added and i
            // becomes 3, which stops the loop with two items.
            int i = 1;
            foreach (AllianceInfo alliance in response.AllianceCollection)
            {
                data.Add(alliance);
                i++;
                // Because the test runs after the Add, a count of 0 or less still returns the
                // first alliance when there is one. A count larger than the collection simply
                // returns all of them.
                if (i > count)
                {
                    break;
                }
            }

            return data;
        }

        /// <summary>
        /// Copies the award list for the event into a bindable collection. ResponseCode is not
        /// examined here, so the result is whatever AwardCollection holds on return.
        /// </summary>
        public ObservableCollection<AwardInfo> GetAwards(int eventId)
        {
            EventManagerResponse response = new EventManagerResponse();
            using (EventManagerDataServiceProxy dataServiceProxy = new EventManagerDataServiceProxy(Settings.Default.EndPointKey))
            {
                response = dataServiceProxy.GetAwards(eventId);
            }

            ObservableCollection<AwardInfo> data = new ObservableCollection<AwardInfo>();
            foreach (AwardInfo team in response.AwardCollection)
            {
                data.Add(team);
            }

            return data;
        }

        /// <summary>
        /// Makes no service call. It builds a new TeamInfo carrying only the given id, so every
        /// other property keeps the default that TeamInfo's constructor gives it.
        /// </summary>
        public TeamInfo GetTeam(int teamId)
        {
            TeamInfo teamInfo = new TeamInfo(); ;
            teamInfo.TeamId = teamId;
            // MarkClean is called after TeamId is set, so the id assignment happens before
            // whatever state MarkClean sets.
            teamInfo.MarkClean();
            return teamInfo;
        }

        /// <summary>
        /// Returns the event's rankings as a bindable collection, in the order RankCollection
        /// supplies them. A non-Success code throws before any copy is made.
        /// </summary>
        public ObservableCollection<TeamRankingInfo> GetRanks(int eventId)
        {
            EventManagerResponse response = new EventManagerResponse();
            ObservableCollection<TeamRankingInfo> data = new ObservableCollection<TeamRankingInfo>();
            using (EventManagerDataServiceProxy dataServiceProxy = new EventManagerDataServiceProxy(Settings.Default.EndPointKey))
            {
                response = dataServiceProxy.GetRanks(eventId);
            }

            if (response.ResponseCode != (int)ResponseCodeEnum.Success)
            {
                throw new ApplicationException("The was an error retreiving the team ranks: " + response.ResponseMessage);
            }

            foreach (TeamRankingInfo rank in response.RankCollection)
            {
                data.Add(rank);
            }

            return data;
        }

        /// <summary>
        /// Takes the same path as GetRanks and also reads RankCollection. Only the remote operation
        /// differs, so any ordering by coopertition comes from the service, not from this code.
        /// </summary>
        public ObservableCollection<TeamRankingInfo> GetTeamsByCoopertition(int eventId)
        {
            EventManagerResponse response = new EventManagerResponse();
            ObservableCollection<TeamRankingInfo> data = new ObservableCollection<TeamRankingInfo>();
            using (EventManagerDataServiceProxy dataServiceProxy = new EventManagerDataServiceProxy(Settings.Default.EndPointKey))
            {
                response = dataServiceProxy.GetTeamsByCoopertition(eventId);
            }

            if (response.ResponseCode != (int)ResponseCodeEnum.Success)
            {
                throw new ApplicationException("The was an error retreiving the team by coopertition: " + response.ResponseMessage);
            }

            foreach (TeamRankingInfo coop in response.RankCollection)
            {
                data.Add(coop);
            }

            return data;
        }

        /// <summary>
        /// Sends the given events to the service in one save call. The method returns nothing on
        /// success and throws ApplicationException with the service message otherwise.
        /// </summary>
        public void SaveEvents(ObservableCollection<FIRSTEventInfo> events)
        {
            SaveResponse response = new SaveResponse();
            using (EventManagerDataServiceProxy dataServiceProxy = new EventManagerDataServiceProxy(Settings.Default.EndPointKey))
            {
                // The proxy's SaveEvents takes a List, so the observable collection is copied item
                // by item in enumeration order. A null events argument fails here with
                // NullReferenceException before any remote call.
                List<FIRSTEventInfo> list = new List<FIRSTEventInfo>();
                foreach (FIRSTEventInfo e in events)
                {
                    list.Add(e);
                }

                response = dataServiceProxy.SaveEvents(list);
            }

            if (response.ResponseCode != (int)ResponseCodeEnum.Success)
            {
                throw new ApplicationException("The was an error saving the events: " + response.ResponseMessage);
            }
        }

        /// <summary>
        /// Loads all events for the given year. Unlike GetSchedule, it passes the year from the
        /// caller rather than from Settings.
        /// </summary>
        public ObservableCollection<FIRSTEventInfo> GetEvents(int year)
        {
            EventManagerResponse response = new EventManagerResponse();
            ObservableCollection<FIRSTEventInfo> data = new ObservableCollection<FIRSTEventInfo>();
            using (EventManagerDataServiceProxy dataServiceProxy = new EventManagerDataServiceProxy(Settings.Default.EndPointKey))
            {
                response = dataServiceProxy.GetEvents(year);
            }

            if (response.ResponseCode != (int)ResponseCodeEnum.Success)
            {
                throw new ApplicationException("The was an error retreiving the events: " + response.ResponseMessage);
            }

            foreach (FIRSTEventInfo e in response.EventCollection)
            {
                data.Add(e);
            }

            return data;
        }

        /// <summary>
        /// Asks the service to purge the tournament data for one event. Success is the only code
        /// that returns quietly; anything else throws with the service message.
        /// </summary>
        public void PurgeTournamentData(int eventId)
        {
            EventManagerResponse response = new EventManagerResponse();
            using (EventManagerDataServiceProxy dataServiceProxy = new EventManagerDataServiceProxy(Settings.Default.EndPointKey))
            {
                response = dataServiceProxy.PurgeTournamentData(eventId);
            }

            if (response.ResponseCode != (int)ResponseCodeEnum.Success)
            {
                throw new ApplicationException("There was an error purging the tournament data: " + response.ResponseMessage);
            }
        }

        /// <summary>
        /// Like GetAwards, this copies TeamCollection without inspecting ResponseCode.
        /// </summary>
        public ObservableCollection<TeamInfo> GetTeams(int eventId)
        {
            EventManagerResponse response = new EventManagerResponse();
            using (EventManagerDataServiceProxy dataServiceProxy = new EventManagerDataServiceProxy(Settings.Default.EndPointKey))
            {
                response = dataServiceProxy.GetTeams(eventId);
            }

            ObservableCollection<TeamInfo> data = new ObservableCollection<TeamInfo>();
            foreach (TeamInfo team in response.TeamCollection)
            {
                data.Add(team);
            }

            return data;
        }

        /// <summary>
        /// Fetches the current teams with no event id. Errors are reported through a switch on
        /// specific codes instead of a single Success test.
        /// </summary>
        public ObservableCollection<TeamInfo> GetCurrentTeams()
        {
            EventManagerResponse response = new EventManagerResponse();
            ObservableCollection<TeamInfo> data = new ObservableCollection<TeamInfo>();
            using (EventManagerDataServiceProxy dataServiceProxy = new EventManagerDataServiceProxy(Settings.Default.EndPointKey))
            {
                response = dataServiceProxy.GetCurrentTeams();
            }

            // Three codes map to fixed messages. For DataAccessError and UnknownError the server's
            // ResponseMessage is dropped, while ValidationError throws with the server text alone.
            switch (response.ResponseCode)
            {
                case (int)ResponseCodeEnum.DataAccessError:
                    throw new ApplicationException("Error accessing the database");

                case (int)ResponseCodeEnum.UnknownError:
                    throw new ApplicationException("Unknown error");

                case (int)ResponseCodeEnum.ValidationError:
                    throw new ApplicationException(response.ResponseMessage);

                // The default branch covers Success and also any other code not listed above. In
                // every such case the teams are copied and returned.
                default:
                    foreach (TeamInfo team in response.TeamCollection)
                    {
                        data.Add(team);
                    }
                    break;
            }

            return data;
        }

        /// <summary>
        /// Saves the teams under the given event id. The observable collection is copied into a
        /// List first, the same way SaveEvents does it.
        /// </summary>
        public void SaveTeams(int eventId, ObservableCollection<TeamInfo> teams)
        {
            SaveResponse response = new SaveResponse();
            using (EventManagerDataServiceProxy dataServiceProxy = new EventManagerDataServiceProxy(Settings.Default.EndPointKey))
            {
                List<TeamInfo> list = new List<TeamInfo>();
                foreach (TeamInfo team in teams)
                {
                    list.Add(team);
                }

                response = dataServiceProxy.SaveTeams(eventId, list);
            }

            if (response.ResponseCode != (int)ResponseCodeEnum.Success)
            {
                throw new ApplicationException("There was an error saving the teams: " + response.ResponseMessage);
            }
        }

        /// <summary>
        /// Saves awards with no event id argument, so any event link must already be carried inside
        /// each AwardInfo sent.
        /// </summary>
        public void SaveAwards(ObservableCollection<AwardInfo> awards)
        {
            SaveResponse response = new SaveResponse();
            using (EventManagerDataServiceProxy dataServiceProxy = new EventManagerDataServiceProxy(Settings.Default.EndPointKey))
            {
                List<AwardInfo> list = new List<AwardInfo>();
                foreach (AwardInfo team in awards)
                {
                    list.Add(team);
                }

                response = dataServiceProxy.SaveAwards(list);
            }

            if (response.ResponseCode != (int)ResponseCodeEnum.Success)
            {
                throw new ApplicationException("There was an error saving the awards: " + response.ResponseMessage);
            }
        }

        /// <summary>
        /// Clears the awards for one event. It uses SaveResponse, so the same Success check applies
        /// as for the save calls.
        /// </summary>
        public void ClearAwards(int eventId)
        {
            SaveResponse response = new SaveResponse();
            using (EventManagerDataServiceProxy dataServiceProxy = new EventManagerDataServiceProxy(Settings.Default.EndPointKey))
            {
                response = dataServiceProxy.ClearAwards(eventId);
            }

            if (response.ResponseCode != (int)ResponseCodeEnum.Success)
            {
                throw new ApplicationException("There was an error clearing the awards: " + response.ResponseMessage);
            }
        }

        /// <summary>
        /// Returns the schedule for one event and tournament level, copied from ScheduleCollection
        /// without checking ResponseCode.
        /// </summary>
        public ObservableCollection<ScheduleDetailInfo> GetSchedule(int eventId, int tournamentLevel)
        {
            EventManagerResponse response = new EventManagerResponse();
            using (EventManagerDataServiceProxy dataServiceProxy = new EventManagerDataServiceProxy(Settings.Default.EndPointKey))
            {
                // The season year comes from Settings.Default.CurrentSeasonYear and is sent as a
                // string. Changing that setting changes which season's schedule is read, whatever
                // the eventId.
                response = dataServiceProxy.GetSchedule(eventId, tournamentLevel, Settings.Default.CurrentSeasonYear.ToString());
            }

            ObservableCollection<ScheduleDetailInfo> data = new ObservableCollection<ScheduleDetailInfo>();
            foreach (ScheduleDetailInfo schedule in response.ScheduleCollection)
            {
                data.Add(schedule);
            }

            return data;
        }

        /// <summary>
        /// Activates the schedule for an event and tournament level.
        /// </summary>
        public void ActivateSchedule(int eventId, int tournamentLevel)
        {
            SaveResponse response = new SaveResponse();
            using (EventManagerDataServiceProxy dataServiceProxy = new EventManagerDataServiceProxy(Settings.Default.EndPointKey))
            {
                response = dataServiceProxy.ActivateSchedule(eventId, tournamentLevel);
            }

            if (response.ResponseCode != (int)ResponseCodeEnum.Success)
            {
                // This message does not include response.ResponseMessage, so the server's
                // explanation is not passed on to the caller.
                throw new ApplicationException("The was an error while activating the schedule");
            }
        }

        /// <summary>
        /// Requests a full database backup into the directory named by
        /// Settings.Default.USBDatabaseBackupDirectory. The raw response is returned unchecked, so
        /// the caller must inspect its ResponseCode itself.
        /// </summary>
        public BackupDatabaseResponse BackupDatabase()
        {
            BackupDatabaseResponse response = new BackupDatabaseResponse();
            using (EventManagerDataServiceProxy dataServiceProxy = new EventManagerDataServiceProxy(Settings.Default.EndPointKey))
            {
                response = dataServiceProxy.BackupDatabase(Settings.Default.USBDatabaseBackupDirectory);
            }

            return response;
        }

        /// <summary>
        /// Same as BackupDatabase but calls the incremental operation. It targets the same settings
        /// directory and also returns the response unchecked.
        /// </summary>
        public BackupDatabaseResponse IncrementalBackupDatabase()
        {
            BackupDatabaseResponse response = new BackupDatabaseResponse();
            using (EventManagerDataServiceProxy dataServiceProxy = new EventManagerDataServiceProxy(Settings.Default.EndPointKey))
            {
                response = dataServiceProxy.IncrementalBackupDatabase(Settings.Default.USBDatabaseBackupDirectory);
            }

            return response;
        }

        /// <summary>
        /// Returns the single BracketInfo for the event. The elimination type comes from
        /// Settings.Default.EliminationType rather than from the caller.
        /// </summary>
        public BracketInfo GetBracket(int eventId)
        {
            EventManagerResponse response = new EventManagerResponse();
            using (EventManagerDataServiceProxy dataServiceProxy = new EventManagerDataServiceProxy(Settings.Default.EndPointKey))
            {
                response = dataServiceProxy.GetBracket(eventId, Settings.Default.EliminationType);
            }

            if (response.ResponseCode != (int)ResponseCodeEnum.Success)
            {
                throw new ApplicationException("The was an error retreiving the bracket: " + response.ResponseMessage);
            }

            return response.Bracket;
        }

        /// <summary>
        /// Saves the given schedule rows for an event and tournament level, after copying them into
        /// a List.
        /// </summary>
        public void SaveSchedule(int eventId, int tournamentLevel, ObservableCollection<ScheduleDetailInfo> schedule)
        {
            SaveResponse response = new SaveResponse();
            using (EventManagerDataServiceProxy dataServiceProxy = new EventManagerDataServiceProxy(Settings.Default.EndPointKey))
            {
                List<ScheduleDetailInfo> saveSchedule = new List<ScheduleDetailInfo>();
                foreach (ScheduleDetailInfo s in schedule)
                {
                    saveSchedule.Add(s);
                }

                response = dataServiceProxy.SaveSchedule(eventId, tournamentLevel, saveSchedule);
            }

            if (response.ResponseCode != (int)ResponseCodeEnum.Success)
            {
                throw new ApplicationException("The was an error saving the schedule: " + response.ResponseMessage);
            }
        }

        /// <summary>
        /// Deletes the schedule for an event and tournament level. Any non-Success code becomes an
        /// ApplicationException with the service message.
        /// </summary>
        public void DeleteSchedule(int eventId, int tournamentLevel)
        {
            SaveResponse response = new SaveResponse();
            using (EventManagerDataServiceProxy dataServiceProxy = new EventManagerDataServiceProxy(Settings.Default.EndPointKey))
            {
                response = dataServiceProxy.DeleteSchedule(eventId, tournamentLevel);
            }

            if (response.ResponseCode != (int)ResponseCodeEnum.Success)
            {
                throw new ApplicationException("There was an error deleting the schedule: " + response.ResponseMessage);
            }
        }

        /// <summary>
        /// Saves one match and passes the MatchInfo straight through with no copy. Compare
        /// SaveMatches for the batch form.
        /// </summary>
        public void SaveMatch(int eventId, int tournamentLevel, MatchInfo match)
        {
            SaveResponse response = new SaveResponse();
            using (EventManagerDataServiceProxy dataServiceProxy = new EventManagerDataServiceProxy(Settings.Default.EndPointKey))
            {
                response = dataServiceProxy.SaveMatch(eventId, tournamentLevel, match);
            }

            if (response.ResponseCode != (int)ResponseCodeEnum.Success)
            {
                throw new ApplicationException("There was an error saving the match: " + response.ResponseMessage);
            }
        }

        /// <summary>
        /// Removes the alliances for one event; the response is checked exactly as in the save
        /// methods.
        /// </summary>
        public void ClearAlliances(int eventId)
        {
            SaveResponse response = new SaveResponse();
            using (EventManagerDataServiceProxy dataServiceProxy = new EventManagerDataServiceProxy(Settings.Default.EndPointKey))
            {
                response = dataServiceProxy.ClearAlliances(eventId);
            }

            if (response.ResponseCode != (int)ResponseCodeEnum.Success)
            {
                throw new ApplicationException("There was an error clearing the alliances: " + response.ResponseMessage);
            }
        }

        /// <summary>
        /// Saves alliances for an event. Items are sent in the order the observable collection
        /// enumerates them.
        /// </summary>
        public void SaveAlliances(int eventId, ObservableCollection<AllianceInfo> alliances)
        {
            SaveResponse response = new SaveResponse();
            using (EventManagerDataServiceProxy dataServiceProxy = new EventManagerDataServiceProxy(Settings.Default.EndPointKey))
            {
                List<AllianceInfo> allianceSave = new List<AllianceInfo>();
                foreach (AllianceInfo a in alliances)
                {
                    allianceSave.Add(a);
                }

                response = dataServiceProxy.SaveAlliances(eventId, allianceSave);
            }

            if (response.ResponseCode != (int)ResponseCodeEnum.Success)
            {
                throw new ApplicationException("There was an error saving the alliances: " + response.ResponseMessage);
            }
        }

        /// <summary>
        /// Saves rankings for an event, using the same copy-then-call pattern as the other batch
        /// saves.
        /// </summary>
        public void SaveRanks(int eventId, ObservableCollection<TeamRankingInfo> ranks)
        {
            SaveResponse response = new SaveResponse();
            using (EventManagerDataServiceProxy dataServiceProxy = new EventManagerDataServiceProxy(Settings.Default.EndPointKey))
            {
                List<TeamRankingInfo> rankSave = new List<TeamRankingInfo>();
                foreach (TeamRankingInfo r in ranks)
                {
                    rankSave.Add(r);
                }

                response = dataServiceProxy.SaveRanks(eventId, rankSave);
            }

            if (response.ResponseCode != (int)ResponseCodeEnum.Success)
            {
                throw new ApplicationException("There was an error saving the ranks: " + response.ResponseMessage);
            }
        }

        /// <summary>
        /// Batch form of SaveMatch: copies every MatchInfo into a List and sends them in one call.
        /// </summary>
        public void SaveMatches(int eventId, int tournamentLevel, ObservableCollection<MatchInfo> matches)
        {
            SaveResponse response = new SaveResponse();
            using (EventManagerDataServiceProxy dataServiceProxy = new EventManagerDataServiceProxy(Settings.Default.EndPointKey))
            {
                List<MatchInfo> matchesSave = new List<MatchInfo>();
                foreach (MatchInfo m in matches)
                {
                    matchesSave.Add(m);
                }
                response = dataServiceProxy.SaveMatches(eventId, tournamentLevel, matchesSave);
            }

            if (response.ResponseCode != (int)ResponseCodeEnum.Success)
            {
                throw new ApplicationException("There was an error saving the matches: " + response.ResponseMessage);
            }
        }

        /// <summary>
        /// Shaped like GetSchedule, with the same season-year setting and no ResponseCode check. It
        /// differs only in the remote operation it calls.
        /// </summary>
        public ObservableCollection<ScheduleDetailInfo> GetScheduleByTeamId(int eventId, int tournamentLevel)
        {
            EventManagerResponse response = new EventManagerResponse();
            using (EventManagerDataServiceProxy dataServiceProxy = new EventManagerDataServiceProxy(Settings.Default.EndPointKey))
            {
                response = dataServiceProxy.GetScheduleByTeamId(eventId, tournamentLevel, Settings.Default.CurrentSeasonYear.ToString());
            }

            ObservableCollection<ScheduleDetailInfo> data = new ObservableCollection<ScheduleDetailInfo>();
            foreach (ScheduleDetailInfo schedule in response.ScheduleCollection)
            {
                data.Add(schedule);
            }

            return data;
        }

        /// <summary>
        /// Clears the rankings for one event.
        /// </summary>
        public void ClearRanks(int eventId)
        {
            SaveResponse response = new SaveResponse();
            using (EventManagerDataServiceProxy dataServiceProxy = new EventManagerDataServiceProxy(Settings.Default.EndPointKey))
            {
                response = dataServiceProxy.ClearRanks(eventId);
            }

            if (response.ResponseCode != (int)ResponseCodeEnum.Success)
            {
                throw new ApplicationException("There was an error clearing the ranks: " + response.ResponseMessage);
            }
        }

        /// <summary>
        /// The only method that builds its proxy from Settings.Default.EngServerEndPointKey, so the
        /// upload goes to a different configured endpoint than every other call here. The byte
        /// array is passed through unchanged along with the event id and code.
        /// </summary>
        public void UploadEventData(int eventId, string eventCode, byte[] data)
        {
            SaveResponse response = new SaveResponse();
            using (EventManagerDataServiceProxy dataServiceProxy = new EventManagerDataServiceProxy(Settings.Default.EngServerEndPointKey))
            {
                response = dataServiceProxy.UploadData(eventId, eventCode, data);
            }

            if (response.ResponseCode != (int)ResponseCodeEnum.Success)
            {
                throw new ApplicationException("There was an error uploading the event data: " + response.ResponseMessage);
            }
        }

        /// <summary>
        /// Returns the current event, with error codes mapped the same way as in GetCurrentTeams.
        /// </summary>
        public FIRSTEventInfo GetCurrentEvent()
        {
            EventManagerResponse response = new EventManagerResponse();
            ObservableCollection<TeamInfo> data = new ObservableCollection<TeamInfo>();
            using (EventManagerDataServiceProxy dataServiceProxy = new EventManagerDataServiceProxy(Settings.Default.EndPointKey))
            {
                response = dataServiceProxy.GetCurrentEvent();
            }

            switch (response.ResponseCode)
            {
                case (int)ResponseCodeEnum.DataAccessError:
                    throw new ApplicationException("Error accessing the database");

                case (int)ResponseCodeEnum.UnknownError:
                    throw new ApplicationException("Unknown error");

                case (int)ResponseCodeEnum.ValidationError:
                    throw new ApplicationException(response.ResponseMessage);
                default:
                    // Any code not listed, including Success, lands here. Only the first element
                    // of EventCollection is returned, and any further events are ignored.
                    return response.EventCollection[0];
            }
        }

        /// <summary>
        /// Forwards the caller's FileInfoRequest unchanged and returns the full FileInfoResponse,
        /// not just its payload.
        /// </summary>
        public FileInfoResponse GetBackupFile(FileInfoRequest request)
        {
            // No initial value is needed because the using block always assigns response or
            // throws.
            FileInfoResponse response;
            using (EventManagerDataServiceProxy dataServiceProxy = new EventManagerDataServiceProxy(Settings.Default.EndPointKey))
            {
                response = dataServiceProxy.GetBackupFile(request);
            }

            if (response.ResponseCode != (int)ResponseCodeEnum.Success)
            {
                throw new ApplicationException("There was an error getting the backupfile from the server: " + response.ResponseMessage);
            }

            return response;
        }
    }
}
