/*
 * Sends commands to the SCC and PLC in order through a FIFO queue. WriteCommand gives each command
 * the injected PLC service and drops a ReadInputs command when the queue is long and already holds
 * one. It then enqueues the command and runs one ExecuteCommand step. ExecuteCommand takes the
 * oldest command, initializes the PLC whenever it is not yet initialized, runs the command, and
 * publishes PLCCommandError or PLCCommandUpdate through the event aggregator. A 250 ms timer,
 * created disabled, drains the queue in its handler and then rearms itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Composite.Logging;
using Microsoft.Practices.Composite.Events;
using RALVIDOR.Match.Module.Events;
using System.Timers;
namespace RALVIDOR.Match.Module.Services
{
    public class SCCService: ISCCInterface
    {
        IEventAggregator eventAggregator;
        ILoggerFacade logger;

        IPLCService _plcService;
        /// <summary>
        /// Unity fills this through property injection after construction. WriteCommand and
        /// ExecuteCommand both use it, so it must be set before the first command arrives.
        /// </summary>
        [Microsoft.Practices.Unity.Dependency]
        public IPLCService PLCService
        {
            set {
                this._plcService = value;
            }
        }

        /// <summary>
        /// Unity injects this as well, replacing the aggregator that was passed to the constructor.
        /// </summary>
        [Microsoft.Practices.Unity.Dependency]
        public IEventAggregator EventAggregator
        {
            set
            {
                this.eventAggregator = value;
            }
        }
        /// <summary>
        /// WriteCommand, ExecuteCommand, the timer handler and the CommandQueue property all read
        /// and change this same queue.
        /// </summary>
        private Queue<PLCCommand> _commands = new Queue<PLCCommand>();
        /// <summary>
        /// The constructor leaves this timer disabled, and the Elapsed handler stops it while
        /// draining the queue.
        /// </summary>
        private System.Timers.Timer _commandExecuteTimer = new System.Timers.Timer(250);

        public SCCService(ILoggerFacade logger, IEventAggregator eventAggregator)
        {
            this.logger = logger;
            this.eventAggregator = eventAggregator;
            _commandExecuteTimer.Elapsed +=new ElapsedEventHandler(_commandExecuteTimer_Elapsed);
            _commandExecuteTimer.Enabled = false;
        }
        /// <summary>
        /// This is the primary method to interface with the SCC unit such as the scoreboard
        /// and all associated PLC I/O
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        public bool WriteCommand(PLCCommand command)
        {
            // This overwrites any interface the command was built with, so Execute always talks to
            // this service's PLC.
            command.PLCInterface = this._plcService;
            //Don't enqueue ReadInput commands if there is another already
            //in they queue because it causes redundancy and lag
            if (this._commands.Count > 5)
            {
                if (command.CommandType == PLCCommandType.ReadInputs)
                {
                    foreach (PLCCommand _command in this._commands)
                    {
                        if (_command.CommandType == PLCCommandType.ReadInputs)
                        {
                            logger.Log(String.Format("The SCC already has the command {0} in the queue so another one is not being submitted", _command.CommandType), Category.Debug, Priority.Low);
                            return false;
                        }
                    }
                }
             }
            this._commands.Enqueue(command);
            // One step runs per write, and that step dequeues the oldest command. The command just
            // added may therefore stay queued behind earlier ones.
            this.ExecuteCommand();
            return true;
        }

        public Queue<PLCCommand> CommandQueue
        {
            get { return _commands; }
            set { _commands = value; }
        }

        public int ExecuteCommand()
        {
            // 0 means the queue was empty, 1 means the command executed, and 2 means
            // initialization or the command failed.
            int Result = 0;
            if (this._commands.Count > 0)
            {
                PLCCommand command = this._commands.Dequeue();
                // The thresholds are checked on the count left after the dequeue, highest first.
                // For example, 12 left logs a Warn, and 25 left logs only the Exception-level
                // message.
                if (this._commands.Count > 20)
                {
                    logger.Log(String.Format("The SCC Command count is very HIGH at {0}", this._commands.Count), Category.Exception, Priority.High);
                }
                else if (this._commands.Count > 10)
                {
                    logger.Log(String.Format("The SCC Command count is getting HIGH at {0}", this._commands.Count), Category.Warn, Priority.Medium);
                }
                else if (this._commands.Count > 5)
                {
                    logger.Log(String.Format("The SCC Command count is growing at {0}", this._commands.Count), Category.Info, Priority.Low);
                }

                bool Success = false;
                // Are we initialized?
                if (!this._plcService.Initialized)
                {
                    // No - Let's initialize
                    Success = this._plcService.Initialize();
                    if (!Success)
                    {
                        // A failed initialization drops every pending command. The dequeued
                        // command carries the PLC service's error message in the published error
                        // event, and it is never executed.
                        this._commands.Clear();
                        Result = 2;
                        command.ErrorMessage = this._plcService.ErrorMessage;
                        eventAggregator.GetEvent<PLCCommandError>().Publish(command);
                    }
                    else
                    {
                        Result = 1;
                    }
                }
                // After a successful initialization Result is 1, so the same call goes on to
                // execute the command.
                if (Result != 2)
                {
                    // Yes - Let's communicate
                    Success = command.Execute();
                    if (Success)
                    {
                        Result = 1;
                    }
                    else
                    {
                        Result = 2;
                        logger.Log(String.Format("Error with PLC Command {0} error: {1}", command.CommandType, command.ErrorMessage), Category.Exception, Priority.High);
                        eventAggregator.GetEvent<PLCCommandError>().Publish(command);
                    }
                    // Do we need to publish this command?
                    if ((command.SendNotification) && (Result == 1))
                    {
                        eventAggregator.GetEvent<PLCCommandUpdate>().Publish(command);
                    }
                }

            }
            return Result;
        }

        private void _commandExecuteTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Stopping first keeps this timer from raising Elapsed again while the drain loop is
            // running.
            _commandExecuteTimer.Stop();
            _commandExecuteTimer.Enabled = false;
            try
            {
                int state = -1;
                int counter = 0;
                // The loop ends only when ExecuteCommand returns 0, meaning the queue is empty. A
                // result of 2 does not stop it, so later commands still run after a failed one.
                while (state != 0)
                {
                    state = this.ExecuteCommand();
                    counter++;
                    //State 0 = All Done
                    //State 1 = Item processed
                    //State 2 = PLC Failure
                }
            }
            catch (Exception ex)
            {
                logger.Log(String.Format("Error executing PLC command: {0}", ex.Message), Category.Exception, Priority.High);
                // The exception is logged and rethrown, so the lines below do not run and the
                // timer stays stopped.
                throw ex;
            }
            // The timer is rearmed at 250 ms only after the queue has been emptied without an
            // exception.
            _commandExecuteTimer.Enabled = true;
            _commandExecuteTimer.Interval = 250;
            _commandExecuteTimer.Start();
        }


    }
}
