/*
 * Records user actions by first writing a low-priority debug log line and then passing the action
 * and its event id to the injected publish service. The overloads differ only in where the
 * application name comes from: an argument, the UserActionData, or the Application property.
 */
using System;
using RALVIDOR.Contract;
using Microsoft.Practices.Composite.Logging;

namespace RALVIDOR.Infrastructure.Services
{
  public class UserActionAuditService : IUserActionAuditService
  {
    private string _application = null;
    private IFMSPublishService _publishService = null;
    private ILoggerFacade _logger = null;

    public UserActionAuditService(ILoggerFacade logger, IFMSPublishService publish)
    {
      _publishService = publish;
      _logger = logger;
      // Application keeps this literal until a caller assigns it.
      _application = "TODO";
    }

    #region IUserActionAuditService Members

    public string Application
    {
      get
      {
        return _application;
      }

      set
      {
        _application = value;
      }
    }

    public void LogAction(int eventId, string application, string module, string action)
    {
      _logger.Log(string.Format("UserActionAuditService LogAction() EventId: {0} Application: {1} Module: {2} Action: {3}", eventId, application, module, action), Category.Debug, Priority.Low);
      _publishService.UserAction(eventId, new UserActionData(application,module,action));
    }

    /// <summary>
    /// action is dereferenced while building the log message, so a null action throws before
    /// anything is published.
    /// </summary>
    public void LogAction(int eventId, UserActionData action)
    {
      _logger.Log(string.Format("UserActionAuditService LogAction() EventId: {0} Application: {1} Module: {2} Action: {3}", eventId, action.Application, action.Module, action.UserAction), Category.Debug, Priority.Low);
      _publishService.UserAction(eventId, action);
    }

    /// <summary>
    /// Uses the current Application value, so what gets published depends on whether the property
    /// was set first. The log line here leaves the application out.
    /// </summary>
    public void LogAction(int eventId, string module, string action)
    {
      _logger.Log(string.Format("UserActionAuditService LogAction() EventId: {0} Module: {1} Action: {2}", eventId, module, action), Category.Debug, Priority.Low);
      UserActionData data = new UserActionData(Application, module, action);
      _publishService.UserAction(eventId, data);
    }

    #endregion
  }
}
