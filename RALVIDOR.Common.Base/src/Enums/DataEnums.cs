using System;

namespace RALVIDOR.Common.Base.Enums
{
    /// <summary>FTC Event DB Search Category</summary>
    [Flags]
    public enum FTCEventDbCategoryType
    {
        /// <summary>Get Qualifying Results set</summary>
        QualifyingResults = 0b_0001,
        /// <summary>Get Playoff Results set</summary>
        PlayoffResults = 0b_0010,
        /// <summary>Get Awards Results set</summary>
        AwardsResults = 0b_0100
    }

    /// <summary>FTC Event DB Processing Status</summary>
    public enum FTCEventDbProcessingStatusType
    {
        // Not set or unknown status
        Unknown = 0,
        // Rejected for upload due to invalid venue or season
        Rejected = 1,
        // Event venue and season verified, and is ready to be uploaded
        Ready = 2,
        // Upload has been queued for processing
        Queued = 3,
        // Upload of event has begun
        Processing = 4,
        // Event has been completed processed and processing errors are set if any
        Processed = 5,
        // Event upload has been completed updated for validator download
        Uploaded = 6
    }
}
