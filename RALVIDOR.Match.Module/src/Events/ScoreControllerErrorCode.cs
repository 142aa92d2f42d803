/*
 * Score controller error codes; None is 0, so a default value reads None.
 */
using System;
using RALVIDOR.Match.Module.Services;
using RALVIDOR.Contract;

namespace RALVIDOR.Match.Module.Events
{
    public enum ScoreControllerErrorCode
    {
        None = 0,
        TimeOut = 1,
        Exception = 2
    }
}
