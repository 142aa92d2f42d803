/*
 * Renders event data (awards, match results, team rankings and the two match schedules) into HTML
 * files by filling text templates, then copies selected files to an FTP server under a folder
 * named for the event code. Each public Upload method follows the same path: it picks the event
 * code, calls the matching Export method, and then may call UploadFile. Each Export method reads a
 * row template once and fills a copy per list item. It joins the filled rows and splices them into
 * a document template. It then writes the result to a configured output path. Template paths,
 * output paths and FTP credentials are read from the shared application settings when the object
 * is built, and the FTP values can be replaced later through properties.
 */
using System;
using System.IO;
using Microsoft.Practices.Composite.Logging;
using System.Text;

using System.Net;

using RALVIDOR.Contract;
using System.Collections.Generic;
using System.Linq;

namespace RALVIDOR.Infrastructure.Services
{
    /// <summary>
    /// Holds no state between calls apart from the configured paths, credentials and the event id.
    /// Each Export or Upload call rereads its templates from disk, so template edits take effect on
    /// the next call without a restart.
    /// </summary>
    public class FIRSTUploadService : IFIRSTUploadService
    {
        /// <summary>
        /// Logger that every failure is reported to before it is rethrown as an
        /// ApplicationException.
        /// </summary>
        ILoggerFacade _logging;

        /// <summary>
        /// Only stored and returned through EventID; no other method here reads it.
        /// </summary>
        int _eventId;
        /// <summary>
        /// Award document template; its &amp;datahere&amp; token receives the filled award rows.
        /// </summary>
        string _templateDocPath = "";
        /// <summary>
        /// Row template for awards, filled once per award by ExportAwards.
        /// </summary>
        string _templateRowPath = "";
        /// <summary>
        /// Row template used by ExportAwards2, which also fills an &amp;eventid&amp; token.
        /// </summary>
        string _awardTemplateRowPath = "";
        string _matchTemplateDocPath = "";
        string _matchTemplateRowPath = "";
        string _matchElimTemplateRowPath = "";
        /// <summary>
        /// Output paths such as this one are taken from settings as they stand, without being
        /// combined with the application directory, so a relative value resolves against the
        /// process working directory when the file is written.
        /// </summary>
        string _matchOutPath = "";
        string _rankTemplateDocPath = "";
        string _rankTemplateRowPath = "";
        string _rankOutPath = "";
        string _qualScheduleTemplateDocPath = "";
        string _qualScheduleTemplateRowPath = "";
        string _qualScheduleOutPath = "";
        string _elimScheduleTemplateDocPath = "";
        string _elimScheduleTemplateRowPath = "";
        string _elimScheduleOutPath = "";
        string _ftpURL = "";
        string _ftpUser = "";
        string _ftpPassword = "";
        string _outPath = "";

        /// <summary>
        /// Takes all configuration from the shared settings object at construction, so a settings
        /// change made later is not seen by this instance unless the matching property is set.
        /// </summary>
        public FIRSTUploadService(ILoggerFacade logging)
        {
            _logging = logging;
            _ftpURL = RALVIDOR.Contract.Settings.Default.FirstFTPURL;
            _ftpUser = RALVIDOR.Contract.Settings.Default.FirstFTPUser;
            _ftpPassword = RALVIDOR.Contract.Settings.Default.FirstFTPPassword;
            // Path.Combine returns the second argument unchanged when it is already rooted, so an
            // absolute template path in settings is kept and a relative one is anchored at the
            // application base directory.
            _templateDocPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, RALVIDOR.Contract.Settings.Default.AwardDocTemplatePath);
            _templateRowPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, RALVIDOR.Contract.Settings.Default.AwardRowTemplatePath);
            _awardTemplateRowPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, RALVIDOR.Contract.Settings.Default.AwardExportRowTemplatePath);
            _outPath = RALVIDOR.Contract.Settings.Default.AwardExportPath;
            _matchTemplateDocPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, RALVIDOR.Contract.Settings.Default.MatchDocTemplatePath);
            _matchTemplateRowPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, RALVIDOR.Contract.Settings.Default.MatchRowTemplatePath);
            _matchElimTemplateRowPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, RALVIDOR.Contract.Settings.Default.MatchRowElimTemplatePath);
            _matchOutPath = RALVIDOR.Contract.Settings.Default.MatchExportPath;
            _rankTemplateDocPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, RALVIDOR.Contract.Settings.Default.RankDocTemplatePath);
            _rankTemplateRowPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, RALVIDOR.Contract.Settings.Default.RankRowTemplatePath);
            _rankOutPath = RALVIDOR.Contract.Settings.Default.RankExportPath;
            _qualScheduleTemplateDocPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, RALVIDOR.Contract.Settings.Default.QualScheduleDocTemplatePath);
            _qualScheduleTemplateRowPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, RALVIDOR.Contract.Settings.Default.QualScheduleRowTemplatePath);
            _qualScheduleOutPath = RALVIDOR.Contract.Settings.Default.QualScheduleExportPath;
            _elimScheduleTemplateDocPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, RALVIDOR.Contract.Settings.Default.ElimScheduleDocTemplatePath);
            _elimScheduleTemplateRowPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, RALVIDOR.Contract.Settings.Default.ElimScheduleRowTemplatePath);
            _elimScheduleOutPath = RALVIDOR.Contract.Settings.Default.ElimScheduleExportPath;

            // Base directory used again by the rooted checks below for template paths that are
            // still relative.
            var str = AppDomain.CurrentDomain.BaseDirectory;

            // Each template path gets the same check; the output paths and FTP settings are not
            // included in it.
            if (!Path.IsPathRooted(_templateDocPath))
            {
                _templateDocPath = Path.Combine(str, _templateDocPath);
            }
            if (!Path.IsPathRooted(_templateRowPath))
            {
                _templateRowPath = Path.Combine(str, _templateRowPath);
            }
            if (!Path.IsPathRooted(_awardTemplateRowPath))
            {
                _awardTemplateRowPath = Path.Combine(str, _awardTemplateRowPath);
            }
            if (!Path.IsPathRooted(_matchTemplateDocPath))
            {
                _matchTemplateDocPath = Path.Combine(str, _matchTemplateDocPath);
            }
            if (!Path.IsPathRooted(_matchTemplateRowPath))
            {
                _matchTemplateRowPath = Path.Combine(str, _matchTemplateRowPath);
            }
            if (!Path.IsPathRooted(_matchElimTemplateRowPath))
            {
                _matchElimTemplateRowPath = Path.Combine(str, _matchElimTemplateRowPath);
            }
            if (!Path.IsPathRooted(_rankTemplateDocPath))
            {
                _rankTemplateDocPath = Path.Combine(str, _rankTemplateDocPath);
            }
            if (!Path.IsPathRooted(_rankTemplateRowPath))
            {
                _rankTemplateRowPath = Path.Combine(str, _rankTemplateRowPath);
            }
            if (!Path.IsPathRooted(_qualScheduleTemplateDocPath))
            {
                _qualScheduleTemplateDocPath = Path.Combine(str, _qualScheduleTemplateDocPath);
            }
            if (!Path.IsPathRooted(_qualScheduleTemplateRowPath))
            {
                _qualScheduleTemplateRowPath = Path.Combine(str, _qualScheduleTemplateRowPath);
            }
            if (!Path.IsPathRooted(_elimScheduleTemplateDocPath))
            {
                _elimScheduleTemplateDocPath = Path.Combine(str, _elimScheduleTemplateDocPath);
            }
            if (!Path.IsPathRooted(_elimScheduleTemplateRowPath))
            {
                _elimScheduleTemplateRowPath = Path.Combine(str, _elimScheduleTemplateRowPath);
            }
            
        }


        /// <summary>
        /// The match paths, event id and FTP values can be overridden after construction; the rank,
        /// schedule and award paths are settable only through settings.
        /// </summary>
        public string MatchTemplateDocPath
        {
            get { return _matchTemplateDocPath; }
            set { _matchTemplateDocPath = value; }
        }
        public string MatchTemplateRowPath
        {
            get { return _matchTemplateRowPath; }
            set { _matchTemplateRowPath = value; }
        }
        public string MatchElimTemplateRowPath
        {
            get { return _matchElimTemplateRowPath; }
            set { _matchElimTemplateRowPath = value; }
        }
        public string MatchOutPath
        {
            get { return _matchOutPath; }
            set { _matchOutPath = value; }
        }
        public int EventID
        {
            get { return _eventId; }
            set { _eventId = value; }
        }
        public string FTPUrl
        {
            get { return _ftpURL; }
            set { _ftpURL = value; }
        }
        public string FTPUser
        {
            get { return _ftpUser; }
            set { _ftpUser = value; }
        }
        public string FTPPassword
        {
            get { return _ftpPassword; }
            set { _ftpPassword = value; }
        }

        /// <summary>
        /// Writes both award files, but only the full HTML page from _outPath is sent, as
        /// awards.html; the rows-only file from ExportAwards2 stays local.
        /// </summary>
        public void UploadAwards(FIRSTEventInfo eventInfo, List<AwardInfo> awards, List<TeamInfo> teams)
        {
            string code = eventInfo.EventCode;

            // An empty event code is logged at high priority; the method still continues to the
            // export and upload steps.
            if (code.Length == 0)
            {
                _logging.Log("Unable to upload Awards, Event code is not defined in the Database and is required for upload to the FIRST web site", Category.Exception, Priority.High);
            }
            // When the test-code setting is on, the caller's eventInfo object is changed to the
            // code TEST, so the change is still there after this method returns.
            if (RALVIDOR.Contract.Settings.Default.UseTestEventCode)
            {
                eventInfo.EventCode = "TEST";
                code = "TEST";
            }
            // ExportAwards runs first; if it throws, ExportAwards2 and the upload are skipped and
            // the ApplicationException reaches the caller.
            ExportAwards(eventInfo, awards, teams);
            ExportAwards2(eventInfo, awards, teams);

            // The file is sent when the event did not come from the UI, or when the code is TEST.
            // A UI-added event with a real code is exported to disk only.
            if (!eventInfo.WasAddedFromUI || eventInfo.EventCode == "TEST")
            {
                UploadFile(_outPath, code, "awards.html");
            }
        }
        /// <summary>
        /// Builds matchresults.html from qualification and elimination lists in one page and
        /// uploads it under the same conditions as awards.
        /// </summary>
        public void UploadMatches(FIRSTEventInfo eventInfo, List<ScheduleDetailInfo> qualMatches, List<ScheduleDetailInfo> elimMatches)
        {
            string code = eventInfo.EventCode;

            if (code.Length == 0)
            {
                _logging.Log("Unable to upload Matches, Event code is not defined in the Database and is required for upload to the FIRST web site", Category.Exception, Priority.High);
            }
            if (RALVIDOR.Contract.Settings.Default.UseTestEventCode)
            {
                eventInfo.EventCode = "TEST";
                code = "TEST";
            }
            // The export writes to _matchOutPath, which is the same path UploadFile then reads, so
            // both must name the same file.
            ExportMatches(eventInfo, qualMatches, elimMatches);
            
            if (!eventInfo.WasAddedFromUI || eventInfo.EventCode == "TEST")
            {
                UploadFile(_matchOutPath, code, "matchresults.html");
            }
        }

        /// <summary>
        /// Same sequence as the other uploads, for the team ranking page. ExportRanks does not
        /// apply the test code itself, so it relies on the override made here.
        /// </summary>
        public void UploadRanks(FIRSTEventInfo eventInfo, List<TeamRankingInfo> ranks)
        {
            string code = eventInfo.EventCode;

            if (code.Length == 0)
            {
                _logging.Log("Unable to upload Team Ranking, Event code is not defined in the Database and is required for upload to the FIRST web site", Category.Exception, Priority.High);
            }
            if (RALVIDOR.Contract.Settings.Default.UseTestEventCode)
            {
                eventInfo.EventCode = "TEST";
                code = "TEST";
            }
            ExportRanks(eventInfo, ranks);

            if (!eventInfo.WasAddedFromUI || eventInfo.EventCode == "TEST")
            {
                UploadFile(_rankOutPath, code, "rankings.html");
            }
        }
        /// <summary>
        /// Sends the elimination schedule as scheduleelim.html. ExportElimSchedule also relies on
        /// the test-code override applied here.
        /// </summary>
        public void UploadElimSchedule(FIRSTEventInfo eventInfo, List<ScheduleDetailInfo> schedule)
        {
            string code = eventInfo.EventCode;

            if (code.Length == 0)
            {
                _logging.Log("Unable to upload Elim Schedule, Event code is not defined in the Database and is required for upload to the FIRST web site", Category.Exception, Priority.High);
            }
            if (RALVIDOR.Contract.Settings.Default.UseTestEventCode)
            {
                eventInfo.EventCode = "TEST";
                code = "TEST";
            }
            ExportElimSchedule(eventInfo, schedule);

            if (!eventInfo.WasAddedFromUI || eventInfo.EventCode == "TEST")
            {
                UploadFile(_elimScheduleOutPath, code, "scheduleelim.html");
            }
        }
        /// <summary>
        /// Sends the qualification schedule as schedulequal.html; the template contains no scores.
        /// </summary>
        public void UploadQualSchedule(FIRSTEventInfo eventInfo, List<ScheduleDetailInfo> schedule)
        {
            string code = eventInfo.EventCode;

            if (code.Length == 0)
            {
                _logging.Log("Unable to upload Qual Schedule, Event code is not defined in the Database and is required for upload to the FIRST web site", Category.Exception, Priority.High);
            }
            if (RALVIDOR.Contract.Settings.Default.UseTestEventCode)
            {
                eventInfo.EventCode = "TEST";
                code = "TEST";
            }
            ExportQualSchedule(eventInfo, schedule);

            if (!eventInfo.WasAddedFromUI || eventInfo.EventCode == "TEST")
            {
                UploadFile(_qualScheduleOutPath, code, "schedulequal.html");
            }
        }

        /// <summary>
        /// Asks whether the server root lists an entry for the event code. Unlike the Upload
        /// methods, it uses TEST only in a local variable and leaves eventInfo unchanged.
        /// </summary>
        public bool UploadFolderExists(FIRSTEventInfo eventInfo)
        {
            string code = eventInfo.EventCode;
            if (code.Length == 0)
            {
                _logging.Log("Unable to test if the upload folder exists, Event code is not defined in the Database and is required for upload to the FIRST web site", Category.Exception, Priority.High);
            }
            if (RALVIDOR.Contract.Settings.Default.UseTestEventCode)
            {
                code = "TEST";
            }

            // Exceptions from the FTP listing pass through as ApplicationException rather than a
            // false result.
            return FolderExists(code);
        }
        /// <summary>
        /// Reports whether name resolution works by trying DNS lookups of well-known public hosts
        /// in order. It stops at the first lookup that succeeds.
        /// </summary>
        public bool TestInternetConnection()
        {
            string[] testSites = new string[]{"www.google.com","www.msn.com","www.yahoo.com"};
            // Stays false only if every lookup throws; a single success makes the result true.
            bool noError = false;
            foreach (string site in testSites)
            {
                try
                {
                    // Only resolves the name to addresses; no connection is opened, so a working
                    // DNS server with no other route out still gives true.
                    System.Net.Dns.GetHostEntry(site);
                    noError = true;
                }
                catch
                {
                    _logging.Log("The " + site + "site is inaccessable or down", Category.Warn, Priority.High);
                    continue;
                }
                // Reached only after a successful lookup, because the catch block continues to the
                // next host.
                break;
            }
            return noError;
        }

        /// <summary>
        /// Builds the full award page. Each award fills one copy of the row template, and the
        /// joined rows replace &amp;datahere&amp; in the document template. Any failure, including
        /// missing templates, is logged and rethrown as ApplicationException, so the true result
        /// only means success.
        /// </summary>
        public bool ExportAwards(FIRSTEventInfo firstEvent, List<AwardInfo> awards, List<TeamInfo> teams)
        {
            try
            {
                // Applies the test code again so direct callers get the same &eventcode& value as
                // UploadAwards.
                if (RALVIDOR.Contract.Settings.Default.UseTestEventCode)
                {
                    firstEvent.EventCode = "TEST";
                }
                // The row template is read whole into memory and reused for every award; each
                // Replace returns a new string, so htmlRow itself is never altered.
                StreamReader sr = File.OpenText(_templateRowPath);
                string htmlRow = sr.ReadToEnd();
                sr.Close();

                StringBuilder sbData = new StringBuilder();
                foreach (AwardInfo award in awards)
                {
                    string temp = "";
                    // Tokens are replaced by plain string substitution, so award text containing
                    // markup or another token name is inserted as is.
                    temp = htmlRow.Replace("&description&", award.Description);
                    // A TeamId of 0 marks an award with no team, so the id and location cells are
                    // left empty; for example, an award with TeamId 0 produces a row with blank
                    // team number and location.
                    if (award.TeamId == 0)
                    {
                        temp = temp.Replace("&teamid&", "");
                    }
                    else
                    {
                        temp = temp.Replace("&teamid&", award.TeamId.ToString());
                    }
                    temp = temp.Replace("&teamname&", award.TeamName);
                    if (award.TeamId != 0)
                    {
                        // SingleOrDefault yields null when no team matches, giving an empty
                        // location. It throws when two teams share the id, which ends the export
                        // through the catch block.
                        TeamInfo team = teams.Where(t => t.TeamId == award.TeamId).SingleOrDefault();
                        if (team != null)
                        {
                            temp = temp.Replace("&location&", team.Location);
                        }
                        else
                        {
                            temp = temp.Replace("&location&", "");
                        }
                    }
                    else
                    {
                        temp = temp.Replace("&location&", "");
                    }
                    sbData.Append(temp);

                }

                // The document template is read after all rows are built; the same reader variable
                // is reused because the first reader is already closed.
                sr = File.OpenText(_templateDocPath);
                string fileString = sr.ReadToEnd();
                sr.Close();

                string finalResult = fileString;

                // &year& comes from the start date only, so an event spanning a year boundary
                // shows the starting year.
                finalResult = finalResult.Replace("&year&", firstEvent.Start.Year.ToString());
                finalResult = finalResult.Replace("&eventdescription&", firstEvent.Description);
                // Both dates use the "d" short date pattern of the current culture, joined with "
                // - ", so the text varies with the machine's regional settings.
                finalResult = finalResult.Replace("&eventdates&", firstEvent.Start.ToString("d") + " - " + firstEvent.End.ToString("d"));
                finalResult = finalResult.Replace("&eventcode&", firstEvent.EventCode);
                // &datahere& is replaced last, so tokens that appear inside award text are not
                // filled by the event-level replacements above.
                finalResult = finalResult.Replace("&datahere&", sbData.ToString());

                //Output to file
                if (!Directory.Exists(Path.GetDirectoryName(_outPath)))
                {
                    // Creates any missing parent folders of the output file before writing;
                    // File.CreateText then overwrites an existing file.
                    Directory.CreateDirectory(Path.GetDirectoryName(_outPath));
                }

                StreamWriter sw = File.CreateText(_outPath);
                sw.Write(finalResult);
                sw.Flush();
                sw.Close();

            }
            catch (Exception ex)
            {
                // The original exception is logged and kept as the inner exception, so the cause
                // stays visible to the caller.
                _logging.Log("Error exporting the Award data", ex);
                throw new ApplicationException("Error exporting the Award data", ex);

            }

            // Returns true only on success; every failure path throws instead of returning false.
            return true;
        }
        /// <summary>
        /// Writes only the filled award rows, with no surrounding document, to the online export
        /// path. That path is read from settings on each call rather than from a field.
        /// </summary>
        public bool ExportAwards2(FIRSTEventInfo firstEvent, List<AwardInfo> awards, List<TeamInfo> teams)
        {
            try
            {
                if (RALVIDOR.Contract.Settings.Default.UseTestEventCode)
                {
                    firstEvent.EventCode = "TEST";
                }
                // Uses the separate export row template, which can also take the award's own event
                // id.
                StreamReader sr = File.OpenText(_awardTemplateRowPath);
                string htmlRow = sr.ReadToEnd();
                sr.Close();

                StringBuilder sbData = new StringBuilder();
                foreach (AwardInfo award in awards)
                {
                    string temp = "";
                    temp = htmlRow.Replace("&description&", award.Description);
                    if (award.TeamId == 0)
                    {
                        temp = temp.Replace("&teamid&", "");
                    }
                    else
                    {
                        temp = temp.Replace("&teamid&", award.TeamId.ToString());
                    }
                    temp = temp.Replace("&teamname&", award.TeamName);
                    // EventId comes from the award record itself, not from firstEvent.
                    temp = temp.Replace("&eventid&", award.EventId.ToString());
                    if (award.TeamId != 0)
                    {
                        TeamInfo team = teams.Where(t => t.TeamId == award.TeamId).SingleOrDefault();
                        if (team != null)
                        {
                            temp = temp.Replace("&location&", team.Location);
                        }
                        else
                        {
                            temp = temp.Replace("&location&", "");
                        }
                    }
                    else
                    {
                        temp = temp.Replace("&location&", "");
                    }
                    sbData.Append(temp);

                }

                //Output to file
                if (!Directory.Exists(Path.GetDirectoryName(RALVIDOR.Contract.Settings.Default.AwardOnlineExportPath)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(RALVIDOR.Contract.Settings.Default.AwardOnlineExportPath));
                }

                // Settings values are read at this point, so a change to the online export path
                // takes effect on the next call.
                StreamWriter sw = File.CreateText(RALVIDOR.Contract.Settings.Default.AwardOnlineExportPath);
                sw.Write(sbData.ToString());
                sw.Flush();
                sw.Close();
            }
            catch (Exception ex)
            {
                _logging.Log("Error exporting the Award data for FIRST online", ex);
                throw new ApplicationException("Error exporting the Award data for FIRST online", ex);
            }

            return true;
        }
        /// <summary>
        /// Builds one page from two lists: qualification rows use the plain match row template,
        /// elimination rows use the elimination row template, which also takes a
        /// &amp;description&amp; token. Entries without a match and canceled matches are left out
        /// of both sections.
        /// </summary>
        public bool ExportMatches(FIRSTEventInfo firstEvent, List<ScheduleDetailInfo> qualMatches, List<ScheduleDetailInfo> elimMatches)
        {
            try
            {
                if (RALVIDOR.Contract.Settings.Default.UseTestEventCode)
                {
                    firstEvent.EventCode = "TEST";
                }
                // The qualification row template is read first; htmlRow is later reloaded with the
                // elimination template.
                StreamReader sr = File.OpenText(_matchTemplateRowPath);
                string htmlRow = sr.ReadToEnd();
                sr.Close();

                StringBuilder sbQualData = new StringBuilder();
                foreach (ScheduleDetailInfo quals in qualMatches)
                {
                    // A null Match is skipped before any of its members are read, and "Canceled"
                    // must match exactly, including case.
                    if (quals.Match != null && quals.Match.MatchStatus != "Canceled")
                    {
                        string temp = "";
                        temp = htmlRow;
                        // Start time uses the current culture's "t" short time pattern.
                        temp = temp.Replace("&time&", quals.StartTime.ToString("t"));
                        temp = temp.Replace("&match&", quals.Match.MatchNumber.ToString());
                        // Each of the six alliance stations is read directly, so every station
                        // must be non-null for a listed match.
                        temp = temp.Replace("&r1&", quals.Match.RedAllianceStation1.TeamId.ToString());
                        temp = temp.Replace("&r2&", quals.Match.RedAllianceStation2.TeamId.ToString());
                        temp = temp.Replace("&r3&", quals.Match.RedAllianceStation3.TeamId.ToString());
                        temp = temp.Replace("&b1&", quals.Match.BlueAllianceStation1.TeamId.ToString());
                        temp = temp.Replace("&b2&", quals.Match.BlueAllianceStation2.TeamId.ToString());
                        temp = temp.Replace("&b3&", quals.Match.BlueAllianceStation3.TeamId.ToString());
                        // Scores are filled only when the trimmed status is exactly "Complete";
                        // any other status gives empty score cells, so scheduled matches show
                        // blank scores.
                        if (quals.Match.MatchStatus.Trim() == "Complete")
                        {
                            // Score is cast to ScoreInfo; a score of another type makes the cast
                            // throw and ends the export through the catch block.
                            temp = temp.Replace("&redscore&", ((ScoreInfo)quals.Match.Score).RedFinalScore.ToString());
                            temp = temp.Replace("&bluescore&", ((ScoreInfo)quals.Match.Score).BlueFinalScore.ToString());
                        }
                        else
                        {
                            temp = temp.Replace("&redscore&", "");
                            temp = temp.Replace("&bluescore&", "");
                        }
                        sbQualData.Append(temp);
                    }
                }

                // Reloaded here so the elimination rows use their own template; the qualification
                // rows are already stored in sbQualData.
                sr = File.OpenText(_matchElimTemplateRowPath);
                htmlRow = sr.ReadToEnd();
                sr.Close();

                StringBuilder sbElimData = new StringBuilder();
                foreach (ScheduleDetailInfo elims in elimMatches)
                {
                    if (elims.Match != null && elims.Match.MatchStatus != "Canceled")
                    {
                        string temp = "";
                        temp = htmlRow;
                        temp = temp.Replace("&time&", elims.StartTime.ToString("t"));
                        temp = temp.Replace("&match&", elims.Match.MatchNumber.ToString());
                        // Only elimination rows fill &description&, which comes from the schedule
                        // entry rather than the match.
                        temp = temp.Replace("&description&", elims.Description);
                        temp = temp.Replace("&r1&", elims.Match.RedAllianceStation1.TeamId.ToString());
                        temp = temp.Replace("&r2&", elims.Match.RedAllianceStation2.TeamId.ToString());
                        temp = temp.Replace("&r3&", elims.Match.RedAllianceStation3.TeamId.ToString());
                        temp = temp.Replace("&b1&", elims.Match.BlueAllianceStation1.TeamId.ToString());
                        temp = temp.Replace("&b2&", elims.Match.BlueAllianceStation2.TeamId.ToString());
                        temp = temp.Replace("&b3&", elims.Match.BlueAllianceStation3.TeamId.ToString());
                        if (elims.Match.MatchStatus.Trim() == "Complete")
                        {
                            temp = temp.Replace("&redscore&", ((ScoreInfo)elims.Match.Score).RedFinalScore.ToString());
                            temp = temp.Replace("&bluescore&", ((ScoreInfo)elims.Match.Score).BlueFinalScore.ToString());
                        }
                        else
                        {
                            temp = temp.Replace("&redscore&", "");
                            temp = temp.Replace("&bluescore&", "");
                        }
                        sbElimData.Append(temp);
                    }
                }

                // The document template receives both row blocks: &qualificationshere& and
                // &eliminationshere&.
                sr = File.OpenText(_matchTemplateDocPath);
                string fileString = sr.ReadToEnd();
                sr.Close();

                string finalResult = fileString;

                finalResult = finalResult.Replace("&year&", firstEvent.Start.Year.ToString());
                finalResult = finalResult.Replace("&eventdescription&", firstEvent.Description);
                finalResult = finalResult.Replace("&eventdates&", firstEvent.Start.ToString("d") + " - " + firstEvent.End.ToString("d"));
                finalResult = finalResult.Replace("&eventcode&", firstEvent.EventCode);
                // An empty list, or one where every match is filtered out, replaces the token with
                // an empty string, so the section appears with no rows.
                finalResult = finalResult.Replace("&qualificationshere&", sbQualData.ToString());
                finalResult = finalResult.Replace("&eliminationshere&", sbElimData.ToString());

                //Output to file
                if (!Directory.Exists(Path.GetDirectoryName(_matchOutPath)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(_matchOutPath));
                }

                // Writes to _matchOutPath, the same path UploadMatches sends, so a change through
                // MatchOutPath affects both steps.
                StreamWriter sw = File.CreateText(_matchOutPath);
                sw.Write(finalResult);
                sw.Flush();
                sw.Close();

            }
            catch (Exception ex)
            {
                _logging.Log("Error exporting the Match data", ex);
                throw new ApplicationException("Error exporting the Match data", ex);

            }

            return true;
        }

        /// <summary>
        /// Fills one rank row per entry in list order; no sorting is done here, so the caller's
        /// order is the printed order. It does not set the test event code itself.
        /// </summary>
        public bool ExportRanks(FIRSTEventInfo firstEvent, List<TeamRankingInfo> ranks)
        {
            try
            {
                StreamReader sr = File.OpenText(_rankTemplateRowPath);
                string htmlRow = sr.ReadToEnd();
                sr.Close();

                StringBuilder sbData = new StringBuilder();
                foreach (TeamRankingInfo rank in ranks)
                {
                    string temp = "";
                    temp = htmlRow;
                    // Each numeric field is written with ToString in the current culture, so
                    // decimal seeding scores use the machine's decimal separator.
                    temp = temp.Replace("&rank&", rank.Ranking.ToString());
                    temp = temp.Replace("&teamid&", rank.TeamId.ToString());
                    temp = temp.Replace("&played&", rank.MatchesPlayed.ToString());
                    temp = temp.Replace("&seedingscore&", rank.SeedingScore.ToString());
                    temp = temp.Replace("&coopertition&", rank.CoopertitionScore.ToString());
                    temp = temp.Replace("&hanging&", rank.HangingPoints.ToString());
                    sbData.Append(temp);

                }

                // The rank document template takes the same event tokens as the other pages plus
                // &datahere& for the rows.
                sr = File.OpenText(_rankTemplateDocPath);
                string fileString = sr.ReadToEnd();
                sr.Close();

                string finalResult = fileString;

                finalResult = finalResult.Replace("&year&", firstEvent.Start.Year.ToString());
                finalResult = finalResult.Replace("&eventdescription&", firstEvent.Description);
                finalResult = finalResult.Replace("&eventdates&", firstEvent.Start.ToString("d") + " - " + firstEvent.End.ToString("d"));
                finalResult = finalResult.Replace("&eventcode&", firstEvent.EventCode);
                finalResult = finalResult.Replace("&datahere&", sbData.ToString());

                //Output to file
                if (!Directory.Exists(Path.GetDirectoryName(_rankOutPath)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(_rankOutPath));
                }

                StreamWriter sw = File.CreateText(_rankOutPath);
                sw.Write(finalResult);
                sw.Flush();
                sw.Close();

            }
            catch (Exception ex)
            {
                _logging.Log("Error exporting the Ranking data", ex);
                throw new ApplicationException("Error exporting the Ranking data", ex);
            }

            return true;
        }

        /// <summary>
        /// Lists every qualification match that has a Match object, including canceled ones, with
        /// time, number and the six team ids but no scores.
        /// </summary>
        public bool ExportQualSchedule(FIRSTEventInfo firstEvent, List<ScheduleDetailInfo> matches)
        {
            try
            {
                StreamReader sr = File.OpenText(_qualScheduleTemplateRowPath);
                string htmlRow = sr.ReadToEnd();
                sr.Close();

                StringBuilder sbData = new StringBuilder();
                foreach (ScheduleDetailInfo match in matches)
                {

                    // Only a null Match is filtered here; the status is not checked, unlike the
                    // match results and elimination schedule.
                    if (match.Match != null)
                    {
                        string temp = "";
                        temp = htmlRow;
                        temp = temp.Replace("&time&", match.StartTime.ToString("t"));
                        temp = temp.Replace("&match&", match.Match.MatchNumber.ToString());
                        temp = temp.Replace("&r1&", match.Match.RedAllianceStation1.TeamId.ToString());
                        temp = temp.Replace("&r2&", match.Match.RedAllianceStation2.TeamId.ToString());
                        temp = temp.Replace("&r3&", match.Match.RedAllianceStation3.TeamId.ToString());
                        temp = temp.Replace("&b1&", match.Match.BlueAllianceStation1.TeamId.ToString());
                        temp = temp.Replace("&b2&", match.Match.BlueAllianceStation2.TeamId.ToString());
                        temp = temp.Replace("&b3&", match.Match.BlueAllianceStation3.TeamId.ToString());
                        sbData.Append(temp);
                    }

                }

                sr = File.OpenText(_qualScheduleTemplateDocPath);
                string fileString = sr.ReadToEnd();
                sr.Close();

                string finalResult = fileString;

                finalResult = finalResult.Replace("&year&", firstEvent.Start.Year.ToString());
                finalResult = finalResult.Replace("&eventdescription&", firstEvent.Description);
                finalResult = finalResult.Replace("&eventdates&", firstEvent.Start.ToString("d") + " - " + firstEvent.End.ToString("d"));
                finalResult = finalResult.Replace("&eventcode&", firstEvent.EventCode);
                // The rows go into &qualificationshere&, the same token name the match results
                // page uses.
                finalResult = finalResult.Replace("&qualificationshere&", sbData.ToString());

                //Output to file
                if (!Directory.Exists(Path.GetDirectoryName(_qualScheduleOutPath)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(_qualScheduleOutPath));
                }

                StreamWriter sw = File.CreateText(_qualScheduleOutPath);
                sw.Write(finalResult);
                sw.Flush();
                sw.Close();

            }
            catch (Exception ex)
            {
                _logging.Log("Error exporting the Qual Schedule data", ex);
                throw new ApplicationException("Error exporting the Qual Schedule data", ex);

            }

            return true;
        }

        /// <summary>
        /// Lists elimination matches, leaving out entries with no Match and those whose status is
        /// exactly "Canceled", with the schedule description for each row.
        /// </summary>
        public bool ExportElimSchedule(FIRSTEventInfo firstEvent, List<ScheduleDetailInfo> matches)
        {
            try
            {
                StreamReader sr = File.OpenText(_elimScheduleTemplateRowPath);
                string htmlRow = sr.ReadToEnd();
                sr.Close();

                StringBuilder sbData = new StringBuilder();
                foreach (ScheduleDetailInfo match in matches)
                {

                    // The canceled check compares the untrimmed status, while the match export's
                    // score check trims it.
                    if (match.Match != null && match.Match.MatchStatus != "Canceled")
                    {
                        string temp = "";
                        temp = htmlRow;
                        temp = temp.Replace("&time&", match.StartTime.ToString("t"));
                        temp = temp.Replace("&description&", match.Description);
                        temp = temp.Replace("&match&", match.Match.MatchNumber.ToString());
                        temp = temp.Replace("&r1&", match.Match.RedAllianceStation1.TeamId.ToString());
                        temp = temp.Replace("&r2&", match.Match.RedAllianceStation2.TeamId.ToString());
                        temp = temp.Replace("&r3&", match.Match.RedAllianceStation3.TeamId.ToString());
                        temp = temp.Replace("&b1&", match.Match.BlueAllianceStation1.TeamId.ToString());
                        temp = temp.Replace("&b2&", match.Match.BlueAllianceStation2.TeamId.ToString());
                        temp = temp.Replace("&b3&", match.Match.BlueAllianceStation3.TeamId.ToString());
                        sbData.Append(temp);
                    }

                }

                sr = File.OpenText(_elimScheduleTemplateDocPath);
                string fileString = sr.ReadToEnd();
                sr.Close();

                string finalResult = fileString;

                finalResult = finalResult.Replace("&year&", firstEvent.Start.Year.ToString());
                finalResult = finalResult.Replace("&eventdescription&", firstEvent.Description);
                finalResult = finalResult.Replace("&eventdates&", firstEvent.Start.ToString("d") + " - " + firstEvent.End.ToString("d"));
                finalResult = finalResult.Replace("&eventcode&", firstEvent.EventCode);
                // Rows are placed at &eliminationshere&; event tokens are replaced first, so row
                // text is not rescanned for them.
                finalResult = finalResult.Replace("&eliminationshere&", sbData.ToString());

                //Output to file
                if (!Directory.Exists(Path.GetDirectoryName(_elimScheduleOutPath)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(_elimScheduleOutPath));
                }

                StreamWriter sw = File.CreateText(_elimScheduleOutPath);
                sw.Write(finalResult);
                sw.Flush();
                sw.Close();

            }
            catch (Exception ex)
            {
                _logging.Log("Error exporting the Elim Schedule data", ex);
                throw new ApplicationException("Error exporting the Elim Schedule data", ex);
            }

            return true;
        }

        public void UploadFile(string filename, string code, string targetFilename)
        {
            // FileInfo.Length is read below, so a missing file throws before any network request
            // is made.
            FileInfo fileInf = new FileInfo(filename);

            string uri = "ftp://" + _ftpURL + "/" + code + "/" + targetFilename;

            FtpWebRequest reqFTP;
            // Create FtpWebRequest object 
            reqFTP = (FtpWebRequest)FtpWebRequest.Create(new Uri(uri));

            // Credentials are sent with each request; they are read from the fields at call time.
            reqFTP.Credentials = new NetworkCredential(_ftpUser, _ftpPassword);

            // Specify the command to be executed.
            reqFTP.Method = WebRequestMethods.Ftp.UploadFile;

            // Specify the data transfer type.
            reqFTP.UseBinary = false;

            // Notify the server about the size of the uploaded file
            reqFTP.ContentLength = fileInf.Length;

            // The buffer size is set to 2kb
            int buffLength = 2048;
            // The buffer is reused for every block; contentLen holds how many bytes of it are
            // valid after each read.
            byte[] buff = new byte[buffLength];
            int contentLen;

            // Opens a file stream (System.IO.FileStream) to read the file to be uploaded
            System.IO.FileStream fs = fileInf.OpenRead();

            // The file stream is opened before the try block, so an open failure is not logged
            // here and propagates as the original exception.
            try
            {

                // Stream to which the file to be upload is written
                Stream strm = reqFTP.GetRequestStream();

                // Read from the file stream 2kb at a time
                contentLen = fs.Read(buff, 0, buffLength);

                // Till Stream content ends
                while (contentLen != 0)
                {
                    // Write Content from the file stream to the FTP Upload Stream
                    strm.Write(buff, 0, contentLen);
                    // Read returns 0 only at end of file, which ends the loop; a short read just
                    // writes fewer bytes.
                    contentLen = fs.Read(buff, 0, buffLength);
                }

                // Close the file stream and the Request Stream
                strm.Close();
                // The request stream is closed before the file stream, which completes the upload.
                // The method does not call GetResponse to read the server's reply afterwards.
                fs.Close();

            }
            catch (Exception ex)
            {
                _logging.Log("Error uploading the file " + filename + " to the FIRST FTP Site ", ex);
                throw new ApplicationException("Error uploading the file " + filename + " to the FIRST FTP Site ", ex);
            }
            finally
            {
                // Runs on success and on failure, so the local file handle is released even when
                // the transfer throws.
                fs.Close();
            }
        }

        /// <summary>
        /// Lists the names in the FTP root and returns true when any line of the listing contains
        /// the code as a substring. Network or login failures are logged and rethrown.
        /// </summary>
        public bool FolderExists(string code)
        {
            // Lists the server root rather than the code folder, so the check looks only one level
            // deep.
            string url = "ftp://" + _ftpURL;
            // Get the object used to communicate with the server.
            FtpWebRequest listRequest = (FtpWebRequest)FtpWebRequest.Create(new Uri(url));

            listRequest.Credentials = new NetworkCredential(_ftpUser, _ftpPassword);
            // KeepAlive is off so the control connection closes once the listing is read.
            listRequest.KeepAlive = false;
            listRequest.Method = WebRequestMethods.Ftp.ListDirectory;

            try
            {
                // ListDirectory returns bare names, one per line, without the details that the
                // listing parsers below handle.
                FtpWebResponse response = listRequest.GetResponse() as FtpWebResponse;

                // The listing is decoded as ASCII, so names with non-ASCII characters appear as
                // replacement characters.
                StreamReader stmReader = new StreamReader(response.GetResponseStream(), Encoding.ASCII);

                string dataString = stmReader.ReadToEnd();

                response.Close();

                // Lines are split on '\n' only, so each name can keep a trailing '\r'; the
                // Contains test below is not affected by it.
                string[] dataRecords = dataString.Split('\n');
                bool folderExists = false;
                for (int i = 0; i < dataRecords.Length; i++)
                {
                    string stringData = dataRecords[i];
                    // Matching is by Contains and case-sensitive, so the code must appear in the
                    // listing with the same case.
                    if (stringData.Contains(code))
                    {
                        folderExists = true;
                        break;
                    }
                }


                return folderExists;
            }
            catch (Exception ex)
            {
                _logging.Log("Error trying to look for the directory on the FIRST FTP Site ", ex);
                throw new ApplicationException("Error trying to look for the directory on the FIRST FTP Site ", ex);
            }
        }
        public bool CreateFolder(string code)
        {
            // The folder is made directly under the server root, the same level FolderExists
            // lists.
            string url = "ftp://" + _ftpURL + "/" + code;
            // Get the object used to communicate with the server.
            FtpWebRequest listRequest = (FtpWebRequest)FtpWebRequest.Create(new Uri(url));

            listRequest.Credentials = new NetworkCredential(_ftpUser, _ftpPassword);
            listRequest.KeepAlive = false;
            // MakeDirectory creates one level only, so code should not contain nested path
            // segments.
            listRequest.Method = WebRequestMethods.Ftp.MakeDirectory;

            try
            {
                FtpWebResponse response = listRequest.GetResponse() as FtpWebResponse;

                // The response stream is requested and dropped; closing the response ends the
                // exchange.
                response.GetResponseStream();
                response.Close();
            }
            catch (Exception ex)
            {
                _logging.Log("Error trying to look for the directory on the FIRST FTP Site ", ex);
                throw new ApplicationException("Error trying to look for the directory on the FIRST FTP Site ", ex);
            }

            return true;

        }

        #region *** FTP directory listing parsing ***

        /// <summary>
        /// Turns a detailed FTP listing into FileStruct entries. The style is guessed once from the
        /// records and then used to parse every non-empty line, and "." and ".." entries are
        /// dropped. When no style is recognised, the result is an empty array.
        /// </summary>
        private FileStruct[] GetList(string datastring)
        {
            List<FileStruct> myListArray = new List<FileStruct>();
            // Records are split on '\n', so a '\r' left at the end of a line becomes part of the
            // last parsed field, usually the name.
            string[] dataRecords = datastring.Split('\n');
            // The whole listing is assumed to share one style; the first recognisable record
            // decides it.
            FileListStyle _directoryListStyle = GuessFileListStyle(dataRecords);
            foreach (string s in dataRecords)
            {
                // Empty strings, including the one after a trailing newline, are skipped so the
                // parsers never get an empty record.
                if (_directoryListStyle != FileListStyle.Unknown && s != "")
                {
                    FileStruct f = new FileStruct();
                    // The placeholder name ".." means a record not handled by either case below
                    // would be dropped by the name filter.
                    f.Name = "..";

                    switch (_directoryListStyle)
                    {
                        case FileListStyle.UnixStyle:
                            f = ParseFileStructFromUnixStyleRecord(s);
                            break;
                        case FileListStyle.WindowsStyle:
                            f = ParseFileStructFromWindowsStyleRecord(s);
                            break;
                    }
                    // The current and parent directory entries are left out of the result.
                    if (!(f.Name == "." || f.Name == ".."))
                    {
                        myListArray.Add(f);
                    }
                }
            }
            return myListArray.ToArray();
        }
        /// <summary>
        /// Parses a DOS-style listing line by fixed widths: 8 characters of date, then 7 of time.
        /// The rest is either &lt;DIR&gt; and a name, or a size and a name. With the sample below:
        /// date "02-03-04", time "07:46PM", then "&lt;DIR&gt;" marks a directory named "Append".
        /// </summary>
        private FileStruct ParseFileStructFromWindowsStyleRecord(string Record)
        {
            /*
             Assuming the record style as
             02-03-04  07:46PM       <DIR>          Append
             */
            FileStruct f = new FileStruct();
            // Leading and trailing spaces are removed so the date starts at index 0.
            string processstr = Record.Trim();
            // The date must be exactly 8 characters wide; a shorter record makes Substring throw.
            string dateStr = processstr.Substring(0, 8);
            processstr = (processstr.Substring(8, processstr.Length - 8)).Trim();
            // The time must be exactly 7 characters, such as "07:46PM". DateTime.Parse then reads
            // date and time in the current culture, so the day and month order depends on the
            // machine.
            string timeStr = processstr.Substring(0, 7);
            processstr = (processstr.Substring(7, processstr.Length - 7)).Trim();
            f.CreateTime = DateTime.Parse(dateStr + " " + timeStr);
            // Substring(0, 5) throws if fewer than five characters remain after the time.
            if (processstr.Substring(0, 5) == "<DIR>")
            {
                f.IsDirectory = true;
                processstr = (processstr.Substring(5, processstr.Length - 5)).Trim();
            }
            else
            {
                // For a file the rest looks like "1803128 name", so splitting on single spaces
                // puts the size at index 0 and the name at index 1.
                string[] strs = processstr.Split(new char[] { ' ' });
                processstr = strs[1];
                f.IsDirectory = false;
            }
            f.Name = processstr;
            return f;
        }
        /// <summary>
        /// Picks the listing style from the first record that fits one: Unix when the first 10
        /// characters look like a permission string, Windows when the first 8 look like a date. For
        /// example, "drwxr-xr-x ..." gives UnixStyle and "02-03-04  07:46PM ..." gives
        /// WindowsStyle. Unknown is returned only when no record fits.
        /// </summary>
        public FileListStyle GuessFileListStyle(string[] recordList)
        {
            foreach (string s in recordList)
            {
                // The length test comes first so Substring never runs on a short record; a record
                // of exactly 10 characters fails this test and falls to the date check.
                if (s.Length > 10
                && System.Text.RegularExpressions.Regex.IsMatch(s.Substring(0, 10), "(-|d)(-|r)(-|w)(-|x)(-|r)(-|w)(-|x)(-|r)(-|w)(-|x)"))
                {
                    return FileListStyle.UnixStyle;
                }
                else if (s.Length > 8
                && System.Text.RegularExpressions.Regex.IsMatch(s.Substring(0, 8), "[0-9][0-9]-[0-9][0-9]-[0-9][0-9]"))
                {
                    // The date pattern checks digits and dashes only, so any nn-nn-nn start is
                    // taken as Windows style.
                    return FileListStyle.WindowsStyle;
                }
            }
            return FileListStyle.Unknown;
        }

        /// <summary>
        /// Parses a Unix-style listing line by cutting off space-separated fields from the front.
        /// Flags come first, then a skipped field, owner, group, another skipped field, a date cut
        /// from the next 8 or more characters, and the rest as the name. It uses the sample records
        /// below as the expected layout.
        /// </summary>
        private FileStruct ParseFileStructFromUnixStyleRecord(string Record)
        {
            /*
             Assuming record style as
             dr-xr-xr-x   1 owner    group               0 May 21  2003 eng
             or
             -rw-r--r--   1 owner    group            1803128 Jul 10 10:18 ls-lR.Z 
             */
            FileStruct f = new FileStruct();
            // The record is trimmed so the flags begin at index 0.
            string processstr = Record.Trim();
            // Only the first 9 characters are stored as flags; the directory test needs just the
            // first one.
            f.Flags = processstr.Substring(0, 9);
            f.IsDirectory = (f.Flags[0] == 'd');
            // Skips the 10-character permission block plus one more character, then trims, so
            // "dr-xr-xr-x   1 owner ..." becomes "1 owner ...".
            processstr = (processstr.Substring(11)).Trim();
            // Removes the field after the flags ("1" in the samples) without keeping it.
            _cutSubstringFromStringWithTrim(ref processstr, ' ', 0);   //skip one part
            f.Owner = _cutSubstringFromStringWithTrim(ref processstr, ' ', 0);
            f.Group = _cutSubstringFromStringWithTrim(ref processstr, ' ', 0);
            _cutSubstringFromStringWithTrim(ref processstr, ' ', 0);   //skip one part
            // Starting the space search at index 8 keeps the inner spaces of the date. In "May 21
            // 2003 eng" the first space at or after 8 is at 12, giving "May 21  2003". In "Jul 10
            // 10:18 ls-lR.Z" it is also at 12, giving "Jul 10 10:18". Either string then goes to
            // DateTime.Parse.
            f.CreateTime = DateTime.Parse(_cutSubstringFromStringWithTrim(ref processstr, ' ', 8));
            // The name is everything left, so names with spaces stay whole, apart from the trim
            // done by the last cut.
            f.Name = processstr;   //Rest of the part is name
            return f;
        }
        /// <summary>
        /// Splits s at the first c found at or after startIndex. It returns the part before that
        /// point and leaves s holding the rest with surrounding whitespace trimmed. The caller's
        /// string is changed through ref, which is how the Unix parser walks field by field.
        /// </summary>
        private string _cutSubstringFromStringWithTrim(ref string s, char c, int startIndex)
        {
            // IndexOf returns -1 when no separator is found, and the Substring below then throws
            // ArgumentOutOfRangeException, so each cut needs a space at or after startIndex.
            int pos1 = s.IndexOf(c, startIndex);
            string retString = s.Substring(0, pos1);
            // The separator itself stays in the remainder until Trim removes it, along with any
            // run of extra spaces between columns.
            s = (s.Substring(pos1)).Trim();
            return retString;
        }
        #endregion
    }
}
