/*
 * Reports one blob event's type, a free-text progress string and a size in bytes.
 */
using RALVIDOR.Base.Enums;
using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.Contract {
	public class AzureBlobEventStatus {
		public AzureBlobEventTypes EventType { get; set; }	
		public string EventProgress { get; set; }
        public long EventSizeBytes { get; set; }
	}
}
