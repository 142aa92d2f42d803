/*
 * Routes the composite framework's logging calls to the Enterprise Library static Logger.
 */
namespace RALVIDOR.Infrastructure
{
	using Microsoft.Practices.Composite.Logging;
	using Microsoft.Practices.EnterpriseLibrary.Logging;
	using Category = Microsoft.Practices.Composite.Logging.Category;

	public class EntLibLoggerAdapter : ILoggerFacade
	{

        #region ILoggerFacade Members

        public void Log(string message, Category category, Priority priority)
        {
            // The category enum's name becomes the category string, and the priority enum is
            // passed as its integer value.
            Logger.Write(message, category.ToString(), (int)priority);
        }

        public void Log(string message, string category)
        {
            Logger.Write(message, category, 0);
        }

        #endregion
    }
}
