/*
 * Abstract base for results that carry an integer result code and an optional exception; both are
 * plain stored values with no checks, so 0 and null are their defaults.
 */
using System;

namespace RALVIDOR.Infrastructure.Views
{
    public abstract class DataResult
    {
        private int _resultCode;
        public int ResultCode
        {
            get
            {
                return _resultCode;
            }
            set
            {
                _resultCode = value;
            }
        }

        private Exception _exception;
        public Exception Exception
        {
            get
            {
                return _exception;
            }
            set
            {
                _exception = value;
            }
        }
    }
}
