/*
 * Declares the result summary of one match: its ids, event code and tournament level, scheduled
 * and actual start, description, match and play numbers, and three team numbers for each alliance.
 */
using System;

using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.Contract.Interfaces.Azure.ViewItems
{
    public interface IWebMatchViewItem
    {
        String EventCode { get; set; }
        Guid RALVIDORMatchId { get; set; }
        TournamentLevel TournamentLevel { get; set; }
        Guid RALVIDOREventId { get; set; }
        DateTime StartTime { get; set; }
        DateTime ActualStartTime { get; set; }
        String Description { get; set; }
        Int32 MatchNumber { get; set; }
        Int32 PlayNumber { get; set; }
        /// <summary>
        /// Team numbers are non-nullable Int32 values, so an empty slot cannot be represented as
        /// null.
        /// </summary>
        Int32 TeamNumberBlue1 { get; set; }
        Int32 TeamNumberBlue2 { get; set; }
        Int32 TeamNumberBlue3 { get; set; }
        Int32 TeamNumberRed1 { get; set; }
        Int32 TeamNumberRed2 { get; set; }
        Int32 TeamNumberRed3 { get; set; }
    }
}
