/*
 * Backs the lights-and-signs test view with bindable display strings and commands, and runs a
 * custom countdown. Starting checks the entered seconds, puts the team sign service into Test
 * mode, then initializes and starts the match timer. Stopping puts the sign service back into
 * Match mode, stops the timer and clears the entered time. Each service is resolved from a fresh
 * child scope of the injected scope, and that child scope is disposed as soon as the call
 * finishes. The arena stack, team sign and team light commands have empty handlers.
 */
using Autofac;
using RALVIDOR.Base.Enums;
using RALVIDOR.Contract.Interfaces;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Mvvm;
using System.Windows;
using System.Windows.Input;

namespace RALVIDOR.FieldTest.Module.ViewModels;

public class FieldLightsAndSignsViewModel : BindableBase
{
    private string ArenaStackTest_Color;
    private string ArenaStackTest_Color_Text;

    private string teamSignsTest_Text;

    private string TeamLightsTest_Color;
    private string TeamLightsTest_Color_Text;

    private int arenaStackTestInt;
    private int teamSignsTestInt;
    private int teamLightsTestInt;

    private int customTimerCountdownTime;
    private string customTimerCountdownTimeText;

    private IMessageBoxService messageBox;
    private ILifetimeScope parentScope;
    private ILogger logger;

    public FieldLightsAndSignsViewModel(
        IMessageBoxService messageBoxParam,
        ILifetimeScope parentScopeParam,
        ILogger<FieldLightsAndSignsViewModel> loggerParam)
    {
        messageBox = messageBoxParam;
        parentScope = parentScopeParam;
        logger = loggerParam;

        // Starting display state: the arena stack is "Black" with "[Off]", the signs show "[Off]",
        // and the team lights are "Black" with "[Default]". Assigning through the properties
        // raises change notifications.
        ArenaStackTest_Display = "Black";
        ArenaStackTest_Display_Text = "[Off]";

        TeamSignsTest_Display_Text = "[Off]";

        TeamLightsTest_Display = "Black";
        TeamLightsTest_Display_Text = "[Default]";

        arenaStackTestInt = 0;
        teamSignsTestInt = 0;
        teamLightsTestInt = 0;

        OnTeamSign = new DelegateCommand(onTeamSign);
        OnArenaStackLight = new DelegateCommand(onArenaStackLight);
        OnTeamLight = new DelegateCommand(onTeamLight);

        OnCustomCountdown = new DelegateCommand(onCustomCountdown);
        OnCustomCountdownStop = new DelegateCommand(onCustomCountdownStop);
    }

    public ICommand OnTeamSign { get; private set; }
    public ICommand OnArenaStackLight { get; private set; }
    public ICommand OnTeamLight { get; private set; }

    public ICommand OnCustomCountdown { get; private set; }

    public ICommand OnCustomCountdownStop { get; private set; }

    /// <summary>
    /// The *_Display properties hold a colour name such as "Black", and the *_Display_Text
    /// properties hold a bracketed status label.
    /// </summary>
    public string ArenaStackTest_Display { get => ArenaStackTest_Color; set => SetProperty(ref ArenaStackTest_Color, value); }
    public string ArenaStackTest_Display_Text { get => ArenaStackTest_Color_Text; set => SetProperty(ref ArenaStackTest_Color_Text, value); }
    public string TeamLightsTest_Display { get => TeamLightsTest_Color; set => SetProperty(ref TeamLightsTest_Color, value); }
    public string TeamLightsTest_Display_Text { get => TeamLightsTest_Color_Text; set => SetProperty(ref TeamLightsTest_Color_Text, value); }
    public string TeamSignsTest_Display_Text { get => teamSignsTest_Text; set => SetProperty(ref teamSignsTest_Text, value); }

    private void onArenaStackLight()
    {
    }

    private void onTeamSign()
    {
    }

    private void onTeamLight()
    {
    }

    /// <summary>
    /// The number of seconds for the custom countdown. onCustomCountdown checks it, and
    /// onCustomCountdownStop sets it back to 0.
    /// </summary>
    public int CustomTimerCountdownTime { get => customTimerCountdownTime; set => SetProperty(ref customTimerCountdownTime, value); }


    private void onCustomCountdown()
    {
        // Only 1 through 900 seconds (15 minutes) is accepted. For example, 0 or 901 shows the
        // message and changes nothing. The upper bound also keeps the ushort cast below lossless.
        if(CustomTimerCountdownTime <= 0 || CustomTimerCountdownTime > 900)
        {
            messageBox.ShowMessage("Invalid", "Please enter a positive number of seconds up to 15 minutes to run the timer.", MessageBoxButton.OK);
            return;
        }

        TeamSignsTest_Display_Text = "[Timing]";
        teamSignsTestInt = 0;

        // The sign mode is switched before the timer starts, so the signs are already in Test mode
        // when the countdown begins.
        using (ILifetimeScope scope = parentScope.BeginLifetimeScope())
        {
            var teamSignsService = scope.Resolve<ITeamSignService>();
            teamSignsService.Mode = TeamSignModeType.Test;
        }

        using (ILifetimeScope scope = parentScope.BeginLifetimeScope())
        {
            var matchTimerService = scope.Resolve<IMatchTimerService>();
            // The seconds are passed as a ushort. The range check above guarantees the value fits,
            // so 900 stays 900.
            matchTimerService.Initialize((ushort)CustomTimerCountdownTime, null, null, null);
            matchTimerService.Start();
        }

        return;
    }

    /// <summary>
    /// Stopping reverses the start steps: the sign mode goes back to Match, then the timer stops.
    /// It runs the same way whether or not a countdown was started.
    /// </summary>
    private void onCustomCountdownStop()
    {
        TeamSignsTest_Display_Text = "[Off]";
        teamSignsTestInt = 0;

        using (ILifetimeScope scope = parentScope.BeginLifetimeScope())
        {
            var teamSignsService = scope.Resolve<ITeamSignService>();
            teamSignsService.Mode = TeamSignModeType.Match;
        }

        using (ILifetimeScope scope = parentScope.BeginLifetimeScope())
        {
            var matchTimer = scope.Resolve<IMatchTimerService>();
            matchTimer.Stop();
            // Because the time is reset to 0, pressing start again without entering a new value
            // fails the range check and shows the message.
            CustomTimerCountdownTime = 0;
        }
    }
}
