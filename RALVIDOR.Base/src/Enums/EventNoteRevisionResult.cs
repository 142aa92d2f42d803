/*
 * Results of checking a note's revision and event; Match, at 0, means both agree.
 */
namespace RALVIDOR.Base.Enums
{
	public enum EventNoteRevisionResult
	{
		Match = 0,
		NotActiveEvent = 1,
		NoteRevisionMismatch = 2,
		NoteEventMismatch = 3
	}
}
