/*
 * Renders the default Index view with no model or view data.
 */
using System.Web.Mvc;

namespace VelmeDor.SPiDER.Web.Controllers
{
    public sealed class HomeController : Controller
    {
        public ActionResult Index()
        {
            return View();
        }
    }
}
