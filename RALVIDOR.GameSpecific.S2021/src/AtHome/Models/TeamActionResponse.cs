/*
 * Result of a team action: a success flag, a payload of any type, an HTTP status code and an error
 * message, with lowercase underscore property names.
 */
using RALVIDOR.GameSpecific.S2021.AtHome.Enums;
using Microsoft.AspNetCore.Mvc;
using System.Net;

namespace RALVIDOR.GameSpecific.S2021.AtHome.Models
{
    public class TeamActionResponse
    {
        public bool ok { get; set; }

        public object data { get; set; }

        public HttpStatusCode status_code { get; set; }

        public string error_message { get; set; }
    }
}
