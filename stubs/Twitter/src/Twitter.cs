// Stand-in for the Yedda-style Twitter client class (global namespace, as RALVIDOR.Match.Module's TwitterService
// uses it without a using): UpdateAsJSON posted a status with basic authentication to the old Twitter REST API,
// which no longer exists. Nothing is posted: the call fails with NotSupportedException, which the caller
// catches and logs.
using System;

public class Twitter
{
    public string UpdateAsJSON(string userName, string password, string status)
    {
        throw new NotSupportedException("Not posted: the basic-authentication Twitter API no longer exists.");
    }
}
