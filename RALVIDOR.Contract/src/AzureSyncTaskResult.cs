/*
 * Packages the outcome of a sync task as a data contract: a result type and, when built from a
 * RALVIDORSyncException, its status code, message and a flattened list of inner-exception
 * messages.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base;

namespace RALVIDOR.Contract {
    [DataContract]
    public class AzureSyncTaskResult {
        /// <summary>
        /// Walks the exception tree depth-first: an AggregateException adds nothing itself but
        /// recurses into each inner exception, while any other exception adds
        /// "FullTypeName:Message" and then follows its InnerException. Example: an aggregate
        /// holding an IOException whose inner is a SocketException yields two entries, the
        /// IOException first.
        /// </summary>
        private static void ProcessExceptionMessages(Exception currentExParam, List<string> messageListParam) {
            AggregateException aggEx = currentExParam as AggregateException;
            if (aggEx != null) {
                foreach (Exception ex in aggEx.InnerExceptions) {
                    ProcessExceptionMessages(ex, messageListParam);
                }
            }
            else {
                messageListParam.Add(currentExParam.GetType().FullName + ":" + currentExParam.Message);
                if (currentExParam.InnerException != null) {
                    ProcessExceptionMessages(currentExParam.InnerException, messageListParam);
                }
            }
        }
        public AzureSyncTaskResult(AzureSyncResultType syncResultParam) {
            this.SyncResult = syncResultParam;
        }
        /// <summary>
        /// The top-level message goes to Message, so only the inner chain feeds MessageDetails,
        /// which stays null when there is no inner exception; a null syncExceptionParam throws
        /// NullReferenceException.
        /// </summary>
        public AzureSyncTaskResult(AzureSyncResultType syncResultParam, RALVIDORSyncException syncExceptionParam) {
            this.SyncResult = syncResultParam;
            this.SyncStatusCode = syncExceptionParam.StatusCode;
            this.Message = syncExceptionParam.Message;
            if (syncExceptionParam.InnerException != null) {
                List<string> messageList = new List<string>();
                ProcessExceptionMessages(syncExceptionParam.InnerException, messageList);
                this.MessageDetails = messageList.ToArray();
            }
        }
        [DataMember]
        public AzureSyncResultType SyncResult { get; private set; }
        [DataMember]
        public int? SyncStatusCode { get; private set; }
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public string[] MessageDetails { get; private set; }
    }
}
