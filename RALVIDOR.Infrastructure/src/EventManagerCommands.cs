/*
 * Holds one process-wide CompositeCommand for each screen-opening action and also exposes the same
 * instances through an instance class. Modules register their own commands with these shared
 * composites. Executing a composite runs every registered child, and the proxy returns the very
 * same static objects, so registration through either route reaches the same command.
 */
using Microsoft.Practices.Composite.Wpf.Commands;

namespace RALVIDOR.Infrastructure
{
  public static class EventManagerCommands
  {
    /// <summary>
    /// Each field is created once, when the class is first used, and is then shared by every caller
    /// in the process.
    /// </summary>
    public static CompositeCommand OpenWizardCommand = new CompositeCommand();
    public static CompositeCommand OpenMatchPlayCommand = new CompositeCommand();
    public static CompositeCommand OpenMatchTestCommand = new CompositeCommand();
    public static CompositeCommand OpenMatchReviewCommand = new CompositeCommand();
    public static CompositeCommand OpenReportMenuCommand = new CompositeCommand();
    public static CompositeCommand OpenReadinessCommand = new CompositeCommand();
    public static CompositeCommand OpenAboutCommand = new CompositeCommand();
  }

  /// <summary>
  /// Every getter is virtual, so a subclass can return other commands while callers depend only on
  /// this type.
  /// </summary>
  public class EventManagerCommandProxy
  {
    public virtual CompositeCommand OpenWizardCommand
    {
      get { return EventManagerCommands.OpenWizardCommand; }
    }

    public virtual CompositeCommand OpenMatchPlayCommand
    {
      get { return EventManagerCommands.OpenMatchPlayCommand; }
    }

    public virtual CompositeCommand OpenMatchTestCommand
    {
      get { return EventManagerCommands.OpenMatchTestCommand; }
    }

    public virtual CompositeCommand OpenMatchReviewCommand
    {
      get { return EventManagerCommands.OpenMatchReviewCommand; }
    }

    public virtual CompositeCommand OpenReportMenuCommand
    {
      get { return EventManagerCommands.OpenReportMenuCommand; }
    }

    public virtual CompositeCommand OpenReadinessCommand
    {
      get { return EventManagerCommands.OpenReadinessCommand; }
    }

    public virtual CompositeCommand OpenAboutCommand
    {
      get { return EventManagerCommands.OpenAboutCommand; }
    }
  }
}
