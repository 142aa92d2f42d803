/*
 * Implements the same audit interface without publishing anything. Each LogAction overload only
 * writes one fixed debug line to the injected logger and discards its arguments.
 */
using System;
using RALVIDOR.Contract;
using Microsoft.Practices.Composite.Logging;

namespace RALVIDOR.Infrastructure.Services
{
  public class UserActionAuditServiceMock : IUserActionAuditService
  {
    /// <summary>
    /// Application is stored and returned as set, but nothing in this class reads it.
    /// </summary>
    private string _application = null;
    private ILoggerFacade _logger;

    public UserActionAuditServiceMock(ILoggerFacade logger)
    {
      _logger = logger;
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
      _logger.Log(String.Format("UserActionAuditServiceMock LogAction Ignored"), Category.Debug, Priority.Low);
    }

    /// <summary>
    /// This overload takes no event id. Like the others, it logs the same fixed line and ignores
    /// module and action.
    /// </summary>
    public void LogAction(string module, string action)
    {
      _logger.Log(String.Format("UserActionAuditServiceMock LogAction Ignored"), Category.Debug, Priority.Low);
    }

    public void LogAction(int eventId, UserActionData action)
    {
      _logger.Log(String.Format("UserActionAuditServiceMock LogAction Ignored"), Category.Debug, Priority.Low);
    }

    public void LogAction(int eventId, string module, string action)
    {
      _logger.Log(String.Format("UserActionAuditServiceMock LogAction Ignored"), Category.Debug, Priority.Low);
    }

    #endregion
  }
}
