/*
 * Holds a command queue but runs nothing: WriteCommand reports success without enqueuing, and
 * ExecuteCommand removes and discards at most one queued command, returning 1 if it did and 0 when
 * the queue is empty.
 */
using System.Collections.Generic;

namespace RALVIDOR.Match.Module.Services
{
    public class MockSCCService : ISCCInterface
    {
        private Queue<PLCCommand> _que = new Queue<PLCCommand>();

        #region SCCInterface Members

        public bool WriteCommand(PLCCommand command)
        {
            return true;                    
        }

        public Queue<PLCCommand> CommandQueue
        {
            get
            {
                return _que;
            }
            set
            {
                _que = value;
            }
        }

        public int ExecuteCommand()
        {
            if (_que.Count > 0)
            {
                _que.Dequeue();
                return 1;
            }

            return 0;
        }

        #endregion
    }
}
