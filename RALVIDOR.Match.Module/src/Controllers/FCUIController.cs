/*
 * Drives a panel of five LCDs and six buttons from a table of screens, where each button may carry
 * a command and a next screen number. A press either moves to the next screen, pushing the one
 * being left onto a stack, or becomes an FCUICommand. MenuBack runs side effects on the match for
 * the screen being left and pops the stack; other commands are published, and navigation waits for
 * an FCUICommandResponse. Every change ends in UpdateFCUIScreen, which fills in match values,
 * sends each LCD line and button state, and publishes FCUIScreenChanged so the view redraws.
 */
using System;
using System.Collections.Generic;
using RALVIDOR.Match.Module.Data;
using RALVIDOR.Match.Module.Events;
using RALVIDOR.Match.Module.Services;
using RALVIDOR.Match.Module.Views;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Logging;
using Microsoft.Practices.Composite.Wpf.Events;
using RALVIDOR.Infrastructure.Services;
using RALVIDOR.Infrastructure.Models;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Service;
using System.Threading;

namespace RALVIDOR.Match.Module.Controllers
{
    /// <summary>
    /// Controller that will show a predefined screen
    /// </summary>
    public class FCUIController : IFCUIController
    {
        //  View designed to show the message.
        private IFCUIView _view;
        private ILoggerFacade _logger;
        private IEventAggregator _eventAggregator;
        /// <summary>
        /// Screen table loaded by Initialize; every GetFCUIScreen lookup reads it, so Initialize
        /// must run before any button, command or update event is handled.
        /// </summary>
        private UIScreenConfiguration _uiScreenDataSet;
        private IMessageBoxService _messageBoxService;
        private IFCUIService _fcuiService;
        private EventManagerPresentationModel _eventManagerModel;
        private int _scoreAdjust;
        private String _message;
        private IFMSSubscribeService _subscriptionService;
        private IFMSPublishService _publishService;
        /// <summary>
        /// Screen being shown; this placeholder is replaced by the loaded screen 1 in Initialize.
        /// Every path that changes it also copies its number into the model's CurrentFCUIScreen.
        /// </summary>
        private FCUIScreen _currentFCUIScreen = new FCUIScreen(1);
        /// <summary>
        /// Screen numbers to return to on MenuBack. Each button or command-response navigation
        /// pushes one and each MenuBack pops one, while screens reached through the
        /// UpdateFCUIScreenEvent overload push nothing, so MenuBack from them returns to the last
        /// pushed screen.
        /// </summary>
        private Stack<int> _screenStack = new Stack<int>();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="view">The presenter view</param>
        public FCUIController(IFCUIView view, ILoggerFacade logger, IEventAggregator eventAggregator, IFCUIService fcuiService, IMessageBoxService messageBoxService, IFMSSubscribeService subscribe, IFMSPublishService publish, EventManagerPresentationModel eventManagerModel)
        {
            _view = view;
            // Gives the view a back-reference so it can call into this controller.
            _view.Controller = this;
            _logger = logger;
            _eventAggregator = eventAggregator;
            _fcuiService = fcuiService;
            _messageBoxService = messageBoxService;
            _eventManagerModel = eventManagerModel;
            _subscriptionService = subscribe;
            _publishService = publish;
        }

        /// <summary>
        /// The presenter view
        /// </summary>
        public IFCUIView View
        {
            get
            {
                return _view;
            }
            // Unlike the constructor, the setter does not set the new view's Controller.
            set
            {
                _view = value;
            }
        }

        /// <summary>
        /// Method to close the module
        /// </summary>
        public void Close()
        {
        }

        /// <summary>
        /// Subscribes before loading and showing screen 1, so the FCUIScreenChanged published at
        /// the end of the first UpdateFCUIScreen already reaches RefreshFCUIData. All four handlers
        /// run on the UI thread. The first update reads the model's CurrentMatch, so that must
        /// already be set.
        /// </summary>
        public void Initialize()
        {
            //Subscribe to the channels that we'll be listening to
            _eventAggregator.GetEvent<FCUIScreenChanged>().Subscribe(RefreshFCUIData, ThreadOption.UIThread);
            _eventAggregator.GetEvent<FCUIButtonPressed>().Subscribe(ButtonAction, ThreadOption.UIThread);
            _eventAggregator.GetEvent<UpdateFCUIScreenEvent>().Subscribe(UpdateFCUIScreen, ThreadOption.UIThread);
            _eventAggregator.GetEvent<FCUICommandResponse>().Subscribe(OnFCUICommandResponse, ThreadOption.UIThread);

            _uiScreenDataSet = UIScreenConfiguration.LoadData();
            _currentFCUIScreen = FCUIScreen.GetFCUIScreen(_uiScreenDataSet, 1);
            _eventManagerModel.CurrentFCUIScreen = _currentFCUIScreen.ScreenNumber;
            UpdateFCUIScreen();

            
        }

        /// <summary>
        /// Handles a press of panel button 1 to 6; other numbers leave both the command and the
        /// next screen empty and so change nothing. Presses are dropped while the model is not
        /// ready for match play or the message box service reports busy.
        /// </summary>
        public void ButtonAction(int button)
        {
            //Means no one is connected to the score display, so 
            //don't allow people to change any data
            if (!_eventManagerModel.MatchPlayReady)
            {
                _logger.Log("RALVIDOR is not in Match Play or Match Test so ignore all FCUI button actions", Category.Info, Priority.High);
                return;
            }

            //If the RALVIDOR is busy doing things then don't touch anything
            if (_messageBoxService.IsBusy())
            {
                _logger.Log("RALVIDOR is not ready to accept FCUI input so ignore all FCUI button actions", Category.Info, Priority.High);
                return;
            }

            int nextScreenNumber = 0;
            string command = "";
            FCUICommand message;


            // Buttons 1 to 6 map in order to top-left, top-right, middle-left, middle-right,
            // bottom-left and bottom-right, the same numbering UpdateFCUIScreen uses when sending
            // button states.
            switch (button)
            {
                case 1: 
                    command = _currentFCUIScreen.TopLeftCommand;
                    nextScreenNumber = _currentFCUIScreen.TopLeftScreenNumber;
                    break;
                case 2: 
                    command = _currentFCUIScreen.TopRightCommand;
                    nextScreenNumber = _currentFCUIScreen.TopRightScreenNumber;
                    break;
                case 3:
                    command = _currentFCUIScreen.MiddleLeftCommand;
                    nextScreenNumber = _currentFCUIScreen.MiddleLeftScreenNumber;
                    break;
                case 4:
                    command = _currentFCUIScreen.MiddleRightCommand;
                    nextScreenNumber = _currentFCUIScreen.MiddleRightScreenNumber;
                    break;
                case 5:
                    command = _currentFCUIScreen.BottomLeftCommand;
                    nextScreenNumber = _currentFCUIScreen.BottomLeftScreenNumber;
                    break;
                case 6:
                    command = _currentFCUIScreen.BottomRightCommand;
                    nextScreenNumber = _currentFCUIScreen.BottomRightScreenNumber;
                    break;
                case 7: // START SEQUENCE BUTTON
                    break;
                case 8: // FAULT BUTTON
                    break;
                case 9: // E-STOP BUTTON
                    break;
                case 99: //PULSE E-STOP
                    break;                
                default: //Invalid button
                    break;
            }

            //If it's a command, execute the command
            if (command.Length > 0)
            {
                // A command takes precedence over navigation: the target screen travels inside the
                // FCUICommand, is ignored for MenuBack, which pops the stack instead, and is
                // otherwise used by OnFCUICommandResponse.
                message = new FCUICommand(_currentFCUIScreen.ScreenNumber, nextScreenNumber, command);
                ExecuteCommand(message);
            }
            else //If its not a command publish the change
            {
                // A button with neither a command nor a next screen (number 0) does nothing. For
                // example, on screen 1 a middle-left button with no command and next screen 2
                // pushes 1 and shows 2, and a later MenuBack on 2 pops back to 1.
                if (nextScreenNumber != 0)
                {
                    _screenStack.Push(_currentFCUIScreen.ScreenNumber);
                    _currentFCUIScreen = FCUIScreen.GetFCUIScreen(_uiScreenDataSet, nextScreenNumber);
                    _eventManagerModel.CurrentFCUIScreen = _currentFCUIScreen.ScreenNumber;
                    UpdateFCUIScreen();
                }
            }
        }

        /// <summary>
        /// Hands screens published as FCUIScreenChanged, including this controller's own, to the
        /// view.
        /// </summary>
        private void RefreshFCUIData(FCUIScreen data)
        {
            View.RefreshFCUIData(data);
        }

        /// <summary>
        /// Handler for UpdateFCUIScreenEvent: shows the given screen without pushing the current
        /// one onto the back stack, then always resends the panel.
        /// </summary>
        private void UpdateFCUIScreen(int screenNumber)
        {
            switch (screenNumber)
            {
                // Screen 15 also sets the text for the ~message token, which stays in _message for
                // later screens, and rewrites both middle buttons' next screen to 1 on the loaded
                // screen.
                case 15:
                   _message = "REPLAY MATCH?";
                   _currentFCUIScreen = FCUIScreen.GetFCUIScreen(_uiScreenDataSet, 15);
                   _eventManagerModel.CurrentFCUIScreen = _currentFCUIScreen.ScreenNumber;
                    //Skip the scoring
                   _currentFCUIScreen.MiddleLeftScreenNumber = 1;
                   _currentFCUIScreen.MiddleRightScreenNumber = 1;
                    break;
                // Zero keeps the current screen, but the panel is still resent below.
                case 0: //user selected no replay so don't send since last screen is current
                    break;
                default:
                    _currentFCUIScreen = FCUIScreen.GetFCUIScreen(_uiScreenDataSet, screenNumber);
                    _eventManagerModel.CurrentFCUIScreen = _currentFCUIScreen.ScreenNumber;
                    break;
            }
            UpdateFCUIScreen();
        }

        /// <summary>
        /// Sends information over the serial port to be displayed on the FCUI
        /// </summary>
        private void UpdateFCUIScreen()
        {

            //If we're showing the Final Score screen we need to set the button states
            if(_currentFCUIScreen.ScreenNumber == 3)
            {
                //If blue wins, right button is blinking and left button is on.
                if(_eventManagerModel.CurrentMatch.Score.AutoWinner == "Blue")
                {
                    // On the final score screen the middle and bottom-left button states follow
                    // AutoWinner: for Blue middle-left blinks, for Red middle-right blinks, for
                    // Tie bottom-left blinks, with the other two on. Any other value keeps the
                    // states from the screen table.
                    _currentFCUIScreen.MiddleLeftButtonState = ButtonState.Blink;
                    _currentFCUIScreen.MiddleRightButtonState = ButtonState.On;
                    _currentFCUIScreen.BottomLeftButtonState = ButtonState.On;

                }else if (_eventManagerModel.CurrentMatch.Score.AutoWinner == "Red")
                {
                    _currentFCUIScreen.MiddleRightButtonState = ButtonState.Blink;
                    _currentFCUIScreen.MiddleLeftButtonState = ButtonState.On;
                    _currentFCUIScreen.BottomLeftButtonState = ButtonState.On;
                }else if (_eventManagerModel.CurrentMatch.Score.AutoWinner == "Tie")
                {
                    _currentFCUIScreen.MiddleLeftButtonState = ButtonState.On;
                    _currentFCUIScreen.MiddleRightButtonState = ButtonState.On;
                    _currentFCUIScreen.BottomLeftButtonState = ButtonState.Blink;
                }
            }

            //Refresh the screen
            _currentFCUIScreen.ReplaceTokens(new string[] { "~matchid", "~bluescore", "~redscore", "~timer", "~mult", "~redpenalty", "~bluepenalty", "~message", "~redbonus", "~bluebonus" },
                new string[] { _eventManagerModel.CurrentMatch.MatchNumber.ToString(),
                               _eventManagerModel.CurrentMatch.Score.BlueScore.ToString(),
                               _eventManagerModel.CurrentMatch.Score.RedScore.ToString(),
                               _eventManagerModel.CurrentMatch.TimeLeft.ToString(),
                               _eventManagerModel.ScoreAdjust.ToString(),
                               _eventManagerModel.CurrentMatch.Score.RedPenalty.ToString(),
                               _eventManagerModel.CurrentMatch.Score.BluePenalty.ToString(),
                               _message,
                               _eventManagerModel.CurrentMatch.Score.RedBonusScore.ToString(),
                               _eventManagerModel.CurrentMatch.Score.BlueBonusScore.ToString()
                });

            // The token and value arrays above are paired by index, so a new token needs its value
            // at the same position. ~mult is filled from the model's ScoreAdjust, and ~message
            // from _message, which only screen 15 sets.
            try
            {
                //Send the LCD strings over
                _fcuiService.SendLCDData(_currentFCUIScreen.TopLCD.LCDNumber, _currentFCUIScreen.TopLCD.GetFormattedText());
                // Each send is followed by a 20 ms pause. The eleven sends and ten pauses block
                // the calling thread, the UI thread for subscribed handlers, for at least 200 ms.
                Thread.Sleep(20);
                _fcuiService.SendLCDData(_currentFCUIScreen.BottomLeftLCD.LCDNumber, _currentFCUIScreen.BottomLeftLCD.GetFormattedText());
                Thread.Sleep(20);
                _fcuiService.SendLCDData(_currentFCUIScreen.BottomRightLCD.LCDNumber, _currentFCUIScreen.BottomRightLCD.GetFormattedText());
                Thread.Sleep(20);
                _fcuiService.SendLCDData(_currentFCUIScreen.MiddleLeftLCD.LCDNumber, _currentFCUIScreen.MiddleLeftLCD.GetFormattedText());
                Thread.Sleep(20);
                _fcuiService.SendLCDData(_currentFCUIScreen.MiddleRightLCD.LCDNumber, _currentFCUIScreen.MiddleRightLCD.GetFormattedText());

                Thread.Sleep(20);
                _fcuiService.SendButtonData(1, _currentFCUIScreen.TopLeftButtonState);
                Thread.Sleep(20);
                _fcuiService.SendButtonData(2, _currentFCUIScreen.TopRightButtonState);
                Thread.Sleep(20);
                _fcuiService.SendButtonData(3, _currentFCUIScreen.MiddleLeftButtonState);
                Thread.Sleep(20);
                _fcuiService.SendButtonData(4, _currentFCUIScreen.MiddleRightButtonState);
                Thread.Sleep(20);
                _fcuiService.SendButtonData(5, _currentFCUIScreen.BottomLeftButtonState);
                Thread.Sleep(20);
                _fcuiService.SendButtonData(6, _currentFCUIScreen.BottomRightButtonState);
            }
            catch (ApplicationException ae)
            {
                // Send failures are only logged. A failure skips the remaining sends, but
                // FCUIScreenChanged is still published, so the view shows the screen even if the
                // panel did not update.
                _logger.Log("Error trying to send data to the Arena Control Box: " + ae.Message, Category.Exception, Priority.High);
            }
            catch (Exception e)
            {
                _logger.Log("Error trying to send data to the Arena Control Box: " + e.Message, Category.Exception, Priority.High);
            }

            _eventAggregator.GetEvent<FCUIScreenChanged>().Publish(_currentFCUIScreen);
        }

        /// <summary>
        /// Completes navigation for a published command once its response arrives. It pushes the
        /// screen the command was issued from, which need not be the screen shown now, and a
        /// response with next screen 0 leaves everything unchanged.
        /// </summary>
        private void OnFCUICommandResponse(FCUICommand command)
        {
            if (command.NextScreenNumber != 0)
            {
                _screenStack.Push(command.CurrentScreenNumber);
                _currentFCUIScreen = FCUIScreen.GetFCUIScreen(_uiScreenDataSet, command.NextScreenNumber);
                _eventManagerModel.CurrentFCUIScreen = _currentFCUIScreen.ScreenNumber;
                UpdateFCUIScreen();
            }            
        }

        /// <summary>
        /// MenuBack is handled here; every other command is published unchanged as
        /// FCUICommandChanged.
        /// </summary>
        private void ExecuteCommand(FCUICommand command)
        {
            if (command.Command == "MenuBack")
            {
                // Side effects depend on the screen being left: 5, 10 and 16 recompute and publish
                // the score, 6 publishes the match, 17 resets the match times, 18 and 19 allow
                // team number changes, and any other screen has none.
                switch (command.CurrentScreenNumber)
                {
                    case 5: //Got to the final score screen for refereed scoring
                        if (_eventManagerModel.CurrentMatch.Auto)
                        {
                           // The final score is computed before the winner; automatic matches use
                           // CalculateAutoWinner, others CalculateWinner.
                           _eventManagerModel.CurrentMatch.Score.CalculateFinalScore();
                           _eventManagerModel.CurrentMatch.Score.CalculateAutoWinner();
                        }
                        else
                        {
                           _eventManagerModel.CurrentMatch.Score.CalculateFinalScore();
                           _eventManagerModel.CurrentMatch.Score.CalculateWinner();
                        }
                        _publishService.ScoreChanged(_eventManagerModel.CurrentEvent.EventId, _eventManagerModel.CurrentMatch.Score);
                        break;
                    case 6: //Refereed score commit
                        _publishService.MatchChanged(_eventManagerModel.CurrentEvent, _eventManagerModel.CurrentMatch);
                        break;
                    case 10: //U got to the sanity check screen
                        if (_eventManagerModel.CurrentMatch.Auto)
                        {
                            _eventManagerModel.CurrentMatch.Score.CalculateFinalScore();
                            _eventManagerModel.CurrentMatch.Score.CalculateAutoWinner();
                        }
                        else
                        {
                            _eventManagerModel.CurrentMatch.Score.CalculateFinalScore();
                            _eventManagerModel.CurrentMatch.Score.CalculateWinner();
                        }
                        _publishService.ScoreChanged(_eventManagerModel.CurrentEvent.EventId, _eventManagerModel.CurrentMatch.Score);
                        break;
                    case 16: //Swapped the blue 3 robot
                        if (_eventManagerModel.CurrentMatch.Auto)
                        {
                            _eventManagerModel.CurrentMatch.Score.CalculateFinalScore();
                            _eventManagerModel.CurrentMatch.Score.CalculateAutoWinner();
                        }
                        else
                        {
                            _eventManagerModel.CurrentMatch.Score.CalculateFinalScore();
                            _eventManagerModel.CurrentMatch.Score.CalculateWinner();
                        }
                        _publishService.ScoreChanged(_eventManagerModel.CurrentEvent.EventId, _eventManagerModel.CurrentMatch.Score);
                        break;
                    case 17: //Extend match
                        // Resets the match and restores both start times and the time left from
                        // the current settings. It then publishes the match and the timer and
                        // raises TimerInititalized locally with the automatic start time.
                        _eventManagerModel.CurrentMatch.ResetMatch();
                        _eventManagerModel.CurrentMatch.AutoStartTime = Settings.Default.AutoTime;
                        _eventManagerModel.CurrentMatch.ManualStartTime = Settings.Default.ManualTime;
                        _eventManagerModel.CurrentMatch.TimeLeft = Settings.Default.AutoTime;
                        _publishService.MatchChanged(_eventManagerModel.CurrentEvent, _eventManagerModel.CurrentMatch);
                        _publishService.TimerChanged(_eventManagerModel.CurrentEvent.EventId, _eventManagerModel.CurrentMatch.AutoStartTime);
                        _eventAggregator.GetEvent<TimerInititalized>().Publish(_eventManagerModel.CurrentMatch.AutoStartTime);
                        break;
                    case 18: //We're in forfeit mode
                        _eventManagerModel.SetCanChangeTeamNumbers(true);
                        break;
                    case 19: //We're in DQ mode
                        _eventManagerModel.SetCanChangeTeamNumbers(true);
                        break;
                    case 1: //We're back on the first screen
                        break;
                    case 2: //We're on the referee screen
                        break;
                    case 3: //We're on the final score screen
                        break;
                    case 4: //We're at the RALVIDOR override screen
                        break;
                }
                // Returns to the screen pushed by the last navigation. The stack must not be
                // empty, since Stack.Pop throws InvalidOperationException if MenuBack arrives
                // before any screen has been pushed.
                _currentFCUIScreen = FCUIScreen.GetFCUIScreen(_uiScreenDataSet, _screenStack.Pop());
                _eventManagerModel.CurrentFCUIScreen = _currentFCUIScreen.ScreenNumber;
                UpdateFCUIScreen();
            }
            else
            {
                _eventAggregator.GetEvent<FCUICommandChanged>().Publish(command);
            }
        }
    }
}
