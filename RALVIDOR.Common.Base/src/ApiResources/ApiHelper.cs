/*
 * Shared static helpers for the API layer. They provide header-name constants, input checks that
 * raise RALVIDORApiException with BadParameterFormat, and parsing of the caller-identity and
 * modified-since request headers. They also convert row-version byte arrays to unsigned integers
 * and back, and build ready-made error results for unmatched or incomplete requests. The methods
 * keep no state, so they can be called in any order. The validation and throw helpers never return
 * normally on bad input, and the header parsers report every problem as that same exception type.
 */
using System;
using System.Linq;
using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.Common.Base.ApiResources
{
    public class ApiHelper {
        #region HTTP Headers
        public const string HTTPHeaderAppUsersName = "RALVIDOR-UsersRealName";
        public const string HTTPHeaderAppUsersDevice = "RALVIDOR-DeviceIdentification";
        public const string HTTPHeaderRevision = "RALVIDOR-RecordVersion";
        public const string HTTPHeaderOnlyShowModifiedSince = "RALVIDOR-OnlyModifiedSince";

        #endregion // END OF HTTP HEADERS

        #region Player Webcast Listings
        public const int TeamListingsPerPage = 65;
        #endregion

        #region Validation

        /// <summary>
        /// Checks value1 against its inclusive range and, when value2 is given, checks value2
        /// against its own range; any failure throws BadParameterFormat. If value2min or value2max
        /// is null, the lifted comparison is false, so that bound is not enforced. When both value2
        /// and minSeparation are given, value2 must exceed value1 by at least minSeparation, which
        /// is checked only when both are positive. A value2 of exactly 1 is rejected whenever
        /// minSeparation is set.
        /// </summary>
        public static void verifyIntValue(int value1, string value1name, int value1min, int value1max, int? value2 = default(int?), string value2name = "0", int? value2min = default(int?), int? value2max = default(int?), int? minSeparation = default(int?))
        {
            if(value1 < value1min || value1 > value1max)
            {
                throw new RALVIDORApiException(ResponseCodesType.BadParameterFormat, string.Format("The optional parameter `{0}` was malformed. Value must be a positive number between {1} and {2}, you provided `{3}`", value1name, value1min, value1max, value1), false);
            }
            if (value2.HasValue && ((value2 < value2min) || (value2 > value2max)))
            {
                throw new RALVIDORApiException(ResponseCodesType.BadParameterFormat, string.Format("The optional parameter `{0}` was malformed. Value must be a positive number between {1} and {2}, you provided `{3}`", value2name, value2min, value2max, value2), false);
            }
            if(value2.HasValue && minSeparation.HasValue)
            {
                // Example: value1 5, value2 6 and minSeparation 2 give 6 - 5 = 1, which is below
                // 2, so the call throws; value2 7 gives 2 and passes. With value1 0 the difference
                // test is skipped, so only value2 == 1 can fail here.
                if (((value2 == 1) || (value1 > 0 && value2 > 0 && (value2 - value1 < minSeparation))))
                {
                    throw new RALVIDORApiException(ResponseCodesType.BadParameterFormat, string.Format("The parameters that were specified conflicted. You cannot specify a value for `{0}` greater than a value for `{1}`, and the difference must be at least {2}", (object)value1name, (object)value2name, (object)minSeparation), false);
                }
            }
        }

        /// <summary>
        /// Maps a level name to a TournamentLevel, ignoring case. The string "0" stands for no
        /// level and yields null unless throwErrorOnNullLevel is set. Both "qual" and
        /// "qualification" map to Qualification. When allowPractice is false, "practice" falls
        /// through to the error whose message lists only qual and playoff.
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
                    throw new RALVIDORApiException(ResponseCodesType.BadParameterFormat, "The parameter `tournamentLevel` was malformed. Value must be `practice`, `qual` or `playoff`, you provided `" + tourneyLevelString + "`", false);
                }
                else
                {
                    throw new RALVIDORApiException(ResponseCodesType.BadParameterFormat, "The parameter `tournamentLevel` was malformed. Value must be `qual` or `playoff`, you provided `" + tourneyLevelString + "`", false);
                }

            }
            else if (throwErrorOnNullLevel)
            {
                throw new RALVIDORApiException(ResponseCodesType.BadParameterFormat, "The parameter `tournamentLevel` is required.", false);
            }
                return null;
        }
        #endregion // END OF validation

        #region Header String Parsing

        /// <summary>
        /// takes in an http request and parses its headers into a string of the format "{Header Name} ({Device})"
        /// </summary>
        /// <param name="request">HttpRequest</param>
        public static string parseHeadersToCreatedModifiedByString(Microsoft.AspNetCore.Http.HttpRequest request, string headerName, string headerDevice)
        {
            // Every failure inside this block ends in the catch, which reports one uniform
            // missing-or-empty header error. That includes the bare exceptions below and Single()
            // finding more than one value for a header.
            try
            {
                if (!request.Headers.ContainsKey(headerName) || !request.Headers.ContainsKey(headerDevice))
                {
                    throw new Exception();
                }

                var usersName = request.Headers[headerName].Single();
                var device = request.Headers[headerDevice].Single();

                if (string.IsNullOrEmpty(usersName) || string.IsNullOrEmpty(device))
                {
                    throw new Exception();
                }

                string combinedName = usersName + " (" + device + ")";

                // Caps the result at 50 characters. For example, a 45-character name with a
                // 10-character device gives 45 + 2 + 10 + 1 = 58 characters, which is cut to the
                // first 50. That keeps only the first 3 device characters and drops the closing
                // parenthesis.
                return combinedName.Length > 50 ? combinedName.Substring(0, 50) : combinedName;
            }
            catch
            {
                throw new RALVIDORApiException(ResponseCodesType.BadParameterFormat, "One or more required HTTP Headers were missing or empty: " + headerName + "/" + headerDevice, false);
            }
        }
        #endregion // END OF header string parsing

        #region Exception Throwing
        /// <summary>
        /// Always throws. NotActiveEvent reports BadEvent, NoteRevisionMismatch reports a revision
        /// miss, and NoteEventMismatch shares the default branch with any other value.
        /// </summary>
        public static void throwRevisionException(EventNoteRevisionResult result)
        {
            switch (result)
            {
                case EventNoteRevisionResult.NotActiveEvent:
                    throw new RALVIDORApiException(ResponseCodesType.BadEvent, "FTA - The noteId supplied does not belong to the currently active event.", false);
                case EventNoteRevisionResult.NoteRevisionMismatch:
                    throw new RALVIDORApiException(ResponseCodesType.BadParameterFormat, "FTA - The noteId and revision supplied could not be found in the currently active event.", false);
                case EventNoteRevisionResult.NoteEventMismatch:
                default:
                    throw new RALVIDORApiException(ResponseCodesType.BadParameterFormat, "FTA - The noteId supplied could not be found in the currently active event.", false);
            }
        }

        /// <summary>
        /// Always throws, putting the caught exception's message into a SerializationError
        /// response. The return type is void, so C# flow analysis does not know it never returns; a
        /// caller that must return a value still needs its own throw or return after it.
        /// </summary>
        public static void throwSerializationException(Exception ex)
        {
            throw new RALVIDORApiException(ResponseCodesType.SerializationError, "Could not deserialize the content. Check data format and make sure you've included all required Headers. Exception Message: " + ex.Message, false);
        }

        public static void throwSerializationException()
        {
            throw new RALVIDORApiException(ResponseCodesType.SerializationError, "Could not deserialize the content. Check data format and make sure you've included all required Headers. Exception Message: {0}", false);
        }
        #endregion

        #region byte[]-to-integer typecasting and back again
        /// <summary>
        /// On a little-endian host this reads the row version as a big-endian unsigned integer. For
        /// example, bytes 00 00 00 00 00 00 00 01 reverse to 01 00 00 00 00 00 00 00, which
        /// ToUInt64 reads as 1. Fewer than eight bytes throws; with more than eight, only the last
        /// eight of the input are used.
        /// </summary>
        public static ulong parseRowVersionToInt(byte[] bytes)
        {
            return BitConverter.ToUInt64(bytes.Reverse().ToArray(), 0);
        }

        /// <summary>
        /// Inverse of parseRowVersionToInt: 1 becomes eight bytes ending in 01, so a value
        /// round-trips through both methods.
        /// </summary>
        public static byte[] parseRowVersionToByte(ulong rowVersion)
        {
            return BitConverter.GetBytes(rowVersion).Reverse().ToArray();
        }
        #endregion // END OF integer - byte typecasting

        #region Empty Requests
        /// <summary>
        /// Builds the exception only to reuse its status code and message, returning them as a
        /// plain ContentResult instead of throwing. emptyRequest below does the same for
        /// ParameterMissing.
        /// </summary>
        public static Microsoft.AspNetCore.Mvc.IActionResult unknownRequest()
        {
            RALVIDORApiException ex = new RALVIDORApiException(ResponseCodesType.UnknownRequest, "Request Did Not Match Any Current API Pattern", false);

            var result = new Microsoft.AspNetCore.Mvc.ContentResult
            {
                StatusCode = ex.StatusCode,
                Content = ex.Message
            };

            return result;
        }

        public static Microsoft.AspNetCore.Mvc.IActionResult emptyRequest()
        {
            RALVIDORApiException ex = new RALVIDORApiException(ResponseCodesType.ParameterMissing, "One or more required parameters were missing", false);

            var result = new Microsoft.AspNetCore.Mvc.ContentResult
            {
                StatusCode = ex.StatusCode,
                Content = ex.Message
            };

            return result;
        }
        #endregion // END OF empty request catchalls

        #region Format DateTimes (given 3 possible times, return the highest)

        /// <summary>
        /// timeB is compared before timeA. With no current value, the later of timeA and timeB
        /// is used, and either may be null.
        /// </summary>
        public static DateTime? CompareReturnHigherTime(DateTime? currentValue, DateTime? timeA, DateTime? timeB)
        {
            // With a current value, timeB and then timeA replace it only when strictly later, so
            // the result is the latest of the non-null times.
            if (currentValue != null)
            {
                if (timeB != null && timeB > currentValue)
                {
                    currentValue = timeB;
                }
                if (timeA != null && timeA > currentValue)
                {
                    currentValue = timeA;
                }
            }
            else
            {
                // With no current value, timeA wins if it is later than timeB. On a tie, or when
                // timeA is null, timeB is taken, because a lifted comparison with null is false.
                // When timeB is null, timeA is returned, which may itself be null.
                if (timeB != null && !(timeA > timeB))
                {
                    currentValue = timeB;
                }
                else
                {
                    currentValue = timeA;
                }
            }

            return currentValue;
        }
        /// <summary>
        /// Reads two mutually exclusive filters: the standard If-Modified-Since header and the
        /// custom OnlyModifiedSince header. Both outputs are set to null first, so they stay
        /// assigned even when parsing fails. An unreadable header is ignored rather than reported,
        /// and sending two readable headers throws BadParameterFormat.
        /// </summary>
        public static void parseModifiedHeaders(out DateTime? onlyModifiedSince, out DateTime? ifModifiedSince, Microsoft.AspNetCore.Http.HttpRequest request)
        {
            ifModifiedSince = null;
            onlyModifiedSince = null;

            try
            {
                ifModifiedSince = new Microsoft.AspNetCore.Http.Headers.RequestHeaders(request.Headers).IfModifiedSince?.UtcDateTime;
            }
            catch
            {
            }

            try
            {
                var header = request.Headers[HTTPHeaderOnlyShowModifiedSince];

                if (header.Any())
                {
                    var rawDate = header.Single();
                    var parsedDate = DateTime.Parse(rawDate);
                    parsedDate = parsedDate.ToUniversalTime();
                    // The stored value is the parsed time converted to UTC and moved one second
                    // later. A header with several values makes Single() throw; the empty catch
                    // ignores that, leaving null.
                    onlyModifiedSince = parsedDate.AddSeconds(1);
                }
            }
            catch
            {
            }
            if (ifModifiedSince != null && onlyModifiedSince != null)
            {
                throw new RALVIDORApiException(ResponseCodesType.BadParameterFormat, "No more than one data filtering HTTP Header may be included per request.", false);
            }
        }
        #endregion



        /// <summary>
        /// Accepts the string only if MailAddress parses it and the parsed address equals the whole
        /// input, so input that carries a display name fails the comparison. Null, empty and
        /// malformed input land in the catch and return false.
        /// </summary>
        public static bool IsValidEmail(string email)
        {
            try
            {
                var addr = new System.Net.Mail.MailAddress(email);
                return addr.Address == email;
            }
            catch
            {
                return false;
            }
        }
    }
}
