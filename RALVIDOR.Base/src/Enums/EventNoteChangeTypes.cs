/*
 * Kinds of change numbered from 1, leaving the default 0 unnamed.
 */
namespace RALVIDOR.Base.Enums
{
    public enum EventNoteChangeTypes
    {
        Create = 1,
        Update = 2,
        Delete = 3
    }
}
