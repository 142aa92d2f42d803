/*
 * Contract for adding, deleting and running tasks keyed by a string argKey, plus a handler that
 * takes a raw argument list.
 */
using System.Collections.Generic;

namespace RALVIDOR.Contract.Interfaces
{
    public interface IJumpTaskService
    {
        bool addTask(int orderPosition, string category, string title, string description, string argKey, JumpTaskCallback callbackParam);
        bool deleteTask(string argKey);
        bool runTask(string argKey, List<string> optionalAdditionalArgs = null);
        void jumpTaskHandler(List<string> args);
    }
}
