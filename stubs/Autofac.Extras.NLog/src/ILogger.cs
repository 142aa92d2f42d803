// Stand-in for Autofac.Extras.NLog.ILogger (the NLog logger Autofac injects): the two calls the 2017 game hub makes.
// Nothing in the tree implements or registers it.
using System;

namespace Autofac.Extras.NLog
{
    public interface ILogger
    {
        void Trace(string message, params object[] args);

        void Error(string message, Exception exception);
    }
}
