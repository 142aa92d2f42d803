/*
 * Match states, each paired with display text through a Description attribute from
 * System.ComponentModel.
 */
using System;
using System.ComponentModel;

namespace RALVIDOR.Base.Enums
{
	public enum MatchStatusTypes
	{
		[Description("")] NotStarted = 0,
		[Description("In Progress")] InProgress = 1,
		[Description("Cancelled")] Cancelled = 2,
		[Description("Aborted")] Aborted = 3,
		[Description("Played")] Played = 4
	}
}
