/*
 * Static helpers that API controllers call to check query input and shape error replies, holding
 * no state beyond the header-name and page-size constants. Bad input leads to a
 * RALVIDORApiException that carries a ResponseCodesType and a readable message. Request data comes
 * in as parameters or an HttpRequest. The tournament-level parser's nullable result can feed
 * DetermineMatchResultsQueryType, and the header parsers read the named request headers. The
 * row-version pair converts between an eight-byte array and an unsigned 64-bit number.
 * unknownRequest and emptyRequest return a ContentResult built from an exception instead of
 * throwing it.
 */
using RALVIDOR.Base.Enums;
using System;
using System.Linq;
using System.Net.Mail;
using System.Runtime.InteropServices;
using System.ServiceModel.Syndication;
using System.Text.RegularExpressions;
using RALVIDOR.Base.ApiResources.Models;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.Base.ApiResources
{
    public class ApiHelper
    {

        public const string HTTPHeaderAppUsersName = "RALVIDOR-UsersRealName";
        public const string HTTPHeaderAppUsersDevice = "RALVIDOR-DeviceIdentification";
        public const string HTTPHeaderRevision = "RALVIDOR-RecordVersion";
        /// <summary>
        /// parseModifiedHeaders reads this header. A request may carry it or the standard
        /// If-Modified-Since header, but not both.
        /// </summary>
        public const string HTTPHeaderOnlyShowModifiedSince = "RALVIDOR-OnlyModifiedSince";
        public const int TeamListingsPerPage = 65;

        /// <summary>
        /// Checks value1 against its inclusive range and then, only when supplied, value2 against
        /// its own range. If minSeparation is also given, it then checks how far the two values are
        /// apart. Each failure throws BadParameterFormat with the offending name and value, so a
        /// caller gets the first broken rule only.
        /// </summary>
        public static void verifyIntValue(int value1, string value1name, int value1min, int value1max,
            int? value2 = null, string value2name = "0", int? value2min = null, int? value2max = null, int? minSeparation = null)
        {
            if (value1 < value1min || value1 > value1max)
            {
                throw new RALVIDORApiException(
                    ResponseCodesType.BadParameterFormat,
                    string.Format("The optional parameter `{0}` was malformed. Value must be a positive number between {1} and {2}, you provided `{3}`", value1name, value1min, value1max, value1)
                );
            }

            // When value2 is supplied, any null bound makes its lifted comparison false, so that
            // side of the range goes unchecked.
            if (value2 != null && (value2 < value2min || value2 > value2max))
            {
                throw new RALVIDORApiException(
                    ResponseCodesType.BadParameterFormat,
                    string.Format("The optional parameter `{0}` was malformed. Value must be a positive number between {1} and {2}, you provided `{3}`", value2name, value2min, value2max, value2)
                );
            }

            // A value2 of exactly 1 always conflicts. Otherwise the gap is checked only when both
            // values are positive. Example: value1 = 5, value2 = 8, minSeparation = 5 gives 8 - 5
            // = 3, which is below 5, so it throws. With value1 = 0 the gap is not checked.
            if (value2 != null && minSeparation != null &&
                (value2 == 1 || (value1 > 0 && value2 > 0 && (value2 - value1) < minSeparation)))
            {
                throw new RALVIDORApiException(
                    ResponseCodesType.BadParameterFormat,
                    string.Format("The parameters that were specified conflicted. You cannot specify a value for `{0}` greater than a value for `{1}`, and the difference must be at least {2}", value1name, value2name, minSeparation)
                );
            }
        }

        /// <summary>
        /// Maps the query text to a TournamentLevel, ignoring case. The string "0" counts as not
        /// supplied: it either returns null or, when throwErrorOnNullLevel is set, throws.
        /// "practice" is accepted only when allowPractice is true. Otherwise it falls through to
        /// the error branch, whose message lists practice only when practice is allowed.
        /// </summary>
        public static TournamentLevel? checkInboundTournamentLevel(string tourneyLevelString, bool allowPractice, bool throwErrorOnNullLevel)
        {
            if (tourneyLevelString != "0")
            {
                if (allowPractice && tourneyLevelString.ToLower() == "practice")
                {
                    return TournamentLevel.Practice;
                }
                else if (tourneyLevelString.ToLower() == "qual" || tourneyLevelString.ToLower() == "qualification")
                {
                    return TournamentLevel.Qualification;
                }
                else if (tourneyLevelString.ToLower() == "playoff")
                {
                    return TournamentLevel.Playoff;
                }
                else if (allowPractice)
                {
                    throw new RALVIDORApiException(ResponseCodesType.BadParameterFormat,
                        string.Format("The parameter `tournamentLevel` was malformed. Value must be `practice`, `qual` or `playoff`, you provided `{0}`", tourneyLevelString));
                }
                else
                {
                    throw new RALVIDORApiException(ResponseCodesType.BadParameterFormat,
                        string.Format("The parameter `tournamentLevel` was malformed. Value must be `qual` or `playoff`, you provided `{0}`", tourneyLevelString));
                }
            }
            else if (throwErrorOnNullLevel)
            {
                throw new RALVIDORApiException(ResponseCodesType.BadParameterFormat,
                    "The parameter `tournamentLevel` is required.");
            } 
            else {
                return null;
            }
        }

        /// <summary>
        /// Picks the query shape from which filters are present. Any combination not listed, such
        /// as a match number given with a team or without a level, falls back to AllMatches.
        /// </summary>
        public static QueryTypes DetermineMatchResultsQueryType(TournamentLevel? tourneyLevel, Guid? RALVIDORTeamId, int? matchNumber)
        {
            if (tourneyLevel == null && matchNumber == null && RALVIDORTeamId == null) 
            {
                return QueryTypes.AllMatches;
            }
            else if (tourneyLevel == null && matchNumber == null && RALVIDORTeamId != null)
            {
                return QueryTypes.AllMatchesOneTeam;
            }
             else if (tourneyLevel != null && matchNumber == null && RALVIDORTeamId != null)
            {
                return QueryTypes.AllMatchesOneTeamOneLevel;
            }
            else if (tourneyLevel != null && matchNumber == null && RALVIDORTeamId == null)
            {
                return QueryTypes.AllMatchesOneLevel;
            }
            else if (tourneyLevel != null && matchNumber != null && RALVIDORTeamId == null)
            {
                return QueryTypes.OneMatchOneLevel;
            }
            else
            {
                return QueryTypes.AllMatches;
            }
        }

        /// <summary>
        /// Builds an audit label in the form "name (device)" from two headers. A missing header, an
        /// empty value, or a header with zero or several values (Single throws) all end in the
        /// catch block. That block swaps every failure for one BadParameterFormat that names both
        /// headers.
        /// </summary>
        public static string parseHeadersToCreatedModifiedByString(HttpRequest request, string headerName, string headerDevice)
        {
            try
            {
                if (!request.Headers.ContainsKey(headerName) || !request.Headers.ContainsKey(headerDevice))
                {
                    throw new Exception();
                }
                var aName = request.Headers[headerName].Single();
                var aDevice = request.Headers[headerDevice].Single();

                if (string.IsNullOrEmpty(aName) || string.IsNullOrEmpty(aDevice))
                {
                    throw new Exception();
                }

                return aName + " (" + aDevice + ")";
            }
            catch
            {
                throw new RALVIDORApiException(ResponseCodesType.BadParameterFormat,
                    string.Format("One or more required HTTP Headers were missing or empty: {0}/{1}", headerName, headerDevice));
            }
        }

        /// <summary>
        /// Always throws, mapping each revision outcome to a response code. NoteEventMismatch and
        /// any value not listed share the default message, so a new enum member lands there unless
        /// it gets its own case.
        /// </summary>
        public static void throwRevisionException(EventNoteRevisionResult result)
        {
            switch (result)
            {
                case EventNoteRevisionResult.NotActiveEvent:
                    throw new RALVIDORApiException(ResponseCodesType.BadEvent,
                        "FTA - The noteId supplied does not belong to the currently active event.");
                case EventNoteRevisionResult.NoteRevisionMismatch:
                    throw new RALVIDORApiException(ResponseCodesType.BadParameterFormat,
                        "FTA - The noteId and revision supplied could not be found in the currently active event.");
                case EventNoteRevisionResult.NoteEventMismatch:
                default:
                    throw new RALVIDORApiException(ResponseCodesType.BadParameterFormat,
                        "FTA - The noteId supplied could not be found in the currently active event.");
            }
        }

        public static void throwSerializationException(Exception ex)
        {
            throw new RALVIDORApiException(ResponseCodesType.SerializationError,
                String.Format("Could not deserialize the content. Check data format and make sure you've included all required Headers. Exception Message: {0}",
                    ex.Message));
        }

        public static void throwSerializationException()
        {
            throw new RALVIDORApiException(ResponseCodesType.SerializationError,
                "Could not deserialize the content. Check data format and make sure you've included all required Headers. Exception Message: {0}");
        }

        /// <summary>
        /// Reverses the bytes before BitConverter reads them. On a little-endian host this reads
        /// the array as big-endian, so {0,0,0,0,0,0,0,1} becomes 1. BitConverter needs at least
        /// eight bytes. parseRowVersionToByte applies the same reversal, so the two round-trip.
        /// </summary>
        public static UInt64 parseRowVersionToInt(byte[] bytes)
        {
            return BitConverter.ToUInt64(bytes.Reverse().ToArray(), 0);
        }

        public static byte[] parseRowVersionToByte(UInt64 rowVersion)
        {
            return BitConverter.GetBytes(rowVersion).Reverse().ToArray();
        }

        /// <summary>
        /// The exception is created only to borrow the status code and message for the
        /// UnknownRequest code. It is returned as a ContentResult and never thrown.
        /// </summary>
        public static IActionResult unknownRequest()
        {
            var exception = new RALVIDORApiException(ResponseCodesType.UnknownRequest, "Request Did Not Match Any Current API Pattern");

            var response = new ContentResult()
            {
                StatusCode = exception.StatusCode,
                Content = exception.Message
            };

            return response;
        }

        public static IActionResult emptyRequest()
        {
            var exception = new RALVIDORApiException(ResponseCodesType.ParameterMissing, "One or more required parameters were missing");

            var response = new ContentResult()
            {
                StatusCode = exception.StatusCode,
                Content = exception.Message
            };

            return response;
        }

        /// <summary>
        /// Returns the latest of the three values; timeB is compared before timeA. With no current
        /// value, the later of timeA and timeB wins, and either may be null. A null timeA never
        /// replaces a set current value because lifted comparisons with null are false.
        /// </summary>
        public static DateTime? CompareReturnHigherTime(DateTime? currentValue, DateTime? timeA, DateTime? timeB)
        {
            if (currentValue != null)
            {
                // Example: current 10:00, timeA 11:00, timeB 10:30. timeB is later than current,
                // but timeA is later than timeB, so this branch is skipped. timeA is later than
                // current, so 11:00 is returned.
                if (timeB != null && timeB > currentValue && !(timeA > timeB))
                {
                    return timeB;
                }
                else if (timeA > currentValue)
                {
                    return timeA;
                }
            }
            else
            {
                if (timeB != null && !(timeA > timeB))
                {
                    return timeB;
                }
                else
                {
                    return timeA;
                }
            }
            // Reached when a current value exists and neither candidate is later than it.
            return currentValue;
        }

        /// <summary>
        /// Both outputs start as null, and a header that is absent or fails to parse is skipped
        /// without error. Only when both headers parse does the method throw.
        /// </summary>
        public static void parseModifiedHeaders(out DateTime? onlyModifiedSince, out DateTime? ifModifiedSince, HttpRequest request)
        {
            ifModifiedSince = null;
            onlyModifiedSince = null;
            try
            {
                ifModifiedSince = request.GetTypedHeaders().IfModifiedSince?.UtcDateTime;
            }
            catch { }
            try
            {
                var input = request.Headers[HTTPHeaderOnlyShowModifiedSince].Single();
                // A string with no zone parses as Unspecified, and ToUniversalTime treats that as
                // local time. The result is then moved one second later, so 12:00:00 local becomes
                // its UTC equivalent plus one second.
                var parsedTime = DateTime.Parse(input);
                parsedTime = parsedTime.ToUniversalTime();
                parsedTime = parsedTime.AddSeconds(1);
                onlyModifiedSince = parsedTime;
            }
            catch { }
            if (ifModifiedSince != null && onlyModifiedSince != null)
            {
                throw new RALVIDORApiException(ResponseCodesType.BadParameterFormat,
                    "No more than one data filtering HTTP Header may be included per request.");
            }
        }

        /// <summary>
        /// MailAddress also accepts forms such as a display name with an address in angle brackets.
        /// Requiring Address to equal the input rejects anything beyond a bare address. A null or
        /// malformed value throws inside the constructor and returns false.
        /// </summary>
        public static bool IsValidEmail(string email)
        {
            try
            {
                var mail = new MailAddress(email);
                return mail.Address == email;
            }
            catch
            {
                return false;
            }
        }
    }
}
