/*
 * Answers GET /TestConnection with an empty 200 OK, without authentication, as a liveness check.
 */
using RALVIDOR.Common.Base.Enums;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace RALVIDOR.FieldServer.Web.Controllers
{
  public class HealthMonitorController : Controller
  {
    [Route("~/TestConnection")]
    [AllowAnonymous]
    [HttpGet]
    public ActionResult HealthMonitorResponse()
    {
      return Ok();
    }
  }
}
