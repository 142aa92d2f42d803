// Stand-in for Microsoft.Practices.Composite.Logging (Composite Application Library): the logger interface and
// its category and priority enums.
namespace Microsoft.Practices.Composite.Logging
{
    public enum Category { Debug, Exception, Info, Warn }

    public enum Priority { None, High, Medium, Low }

    public interface ILoggerFacade
    {
        void Log(string message, Category category, Priority priority);
    }
}
