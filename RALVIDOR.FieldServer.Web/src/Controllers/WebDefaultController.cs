using System.Web.Mvc;

namespace RALVIDOR.FieldServer.Web.Controllers
{
    /// <summary>
    /// Web Controller for Web Pages
    /// </summary>
    public class WebDefaultController : Controller
    {
        /// <summary>
        /// Serves the default page; the view is resolved by name from Index.
        /// </summary>
        public ActionResult Index()
        {
            return View();
        }
    }
}
