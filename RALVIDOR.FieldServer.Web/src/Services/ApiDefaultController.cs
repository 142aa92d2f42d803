/*
 * Answers api requests that no other route takes: bare api returns the empty-request result, and
 * any deeper path returns the unknown-request result.
 */
using RALVIDOR.Common.Base.ApiResources;
using Microsoft.AspNetCore.Mvc;

namespace RALVIDOR.FieldServer.Web.Services;
public class ApiDefaultController : Controller
{
    [Route("api")]
    public IActionResult Get()
    {
        return ApiHelper.emptyRequest();
    }

    [Route("api/{*uri}")]
    public IActionResult Get(string uri)
    {
        return ApiHelper.unknownRequest();
    }
}
