/*
 * Renders the home, about and error pages. The home page asks an event data service for the status
 * of the practice, qualification and playoff levels and shows each as text. That service is built
 * per request from the field type, the primary field URI and the current HttpRequest.
 */
using RALVIDOR.Common.Contract;
using RALVIDOR.Contract.Interfaces;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System;

using RALVIDOR.Common.Base.Enums;
using RALVIDOR.Common.Contract.ViewModels;
using RALVIDOR.FieldServer.Web.Configuration;

namespace RALVIDOR.FieldServer.Web.Controllers
{
  public class HomeController : Controller
  {

    private readonly ILogger logger;
    protected readonly IOptions<AppSettings> appSettings;
    protected readonly ISettingsDataService settingsService;
    private readonly Func<FieldTypes, Uri, HttpRequest, IEventBaseDataService> eventBaseDataServiceFactory;

    protected readonly FieldTypes fieldType;
    protected readonly Uri primaryFieldUri;

    public HomeController( 
      Func<FieldTypes, Uri, HttpRequest, IEventBaseDataService> eventBaseDataServiceFactoryParam,
      ISettingsWithNotifyDataService settingsServiceParam,
      IOptions<AppSettings> appSettingsParam,
      ILogger<HomeController> loggerParam)
    {
      logger = loggerParam;
      appSettings = appSettingsParam;
      settingsService = settingsServiceParam;
      eventBaseDataServiceFactory = eventBaseDataServiceFactoryParam;
      
      fieldType = settingsService.FieldType;
      primaryFieldUri = new Uri(@"http://" + settingsService.PrimaryFieldConnectionString!);
      
    }

    [Route("~/", Order = 0)]
    [Route("Home", Order = 1)]
    [Route("Home/Index", Order = 2)]
    public ActionResult Index()
    {
      // The factory needs Request, so the provider is built inside the action rather than in the
      // constructor, where Request is not yet available.
      var provider = eventBaseDataServiceFactory(fieldType, primaryFieldUri, this.Request);

      // Each level is queried separately and converted to text with ToString before it reaches the
      // view.
      var viewModel = new HomeViewModel
      {
        PracticeStatus = provider.GetTournamentLevelStatus(RALVIDOR.Common.Base.Enums.TournamentLevel.Practice).ToString(),
        QualificationStatus = provider.GetTournamentLevelStatus(RALVIDOR.Common.Base.Enums.TournamentLevel.Qualification).ToString(),
        PlayoffStatus = provider.GetTournamentLevelStatus(RALVIDOR.Common.Base.Enums.TournamentLevel.Playoff).ToString()
      };

      return View(viewModel);
    }

    [Route("About")]
    public ActionResult About()
    {
      return View();
    }

    [Route("Home/Error")]
    public ActionResult Error()
    {
      return View();
    }

  }
}
