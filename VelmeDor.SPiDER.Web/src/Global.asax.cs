/*
 * Registers the application's routes at startup and sends the first request of every new session
 * to a startup page, passing along the URL that was asked for. The routing table checks entries in
 * order: .axd handler requests are ignored first, then attribute routes apply, then the
 * conventional controller/action/id pattern.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace VelmeDor.SPiDER.Web
{
    public class Global :
        HttpApplication
    {
        public Global ()
        {
        }

        protected void Application_Start (Object sender, EventArgs e)
        {
            RouteTable.Routes.IgnoreRoute ("{resource}.axd/{*pathInfo}");

            // Attribute routes are added before "Default", so they are matched first when both
            // could fit a URL.
            RouteTable.Routes.MapMvcAttributeRoutes ();

            RouteTable.Routes.MapRoute
                (
                "Default",
                "{controller}/{action}/{id}",
                new { controller = "Home", action = "Index", id = UrlParameter.Optional }
            );
        }



        protected void Session_Start (Object sender, EventArgs e)
        {
            string redirectUrl = "/Startup.html";
            // ApplicationPath is "/" at the site root; under a virtual directory such as "/spider"
            // the target becomes "/spider/Startup.html".
            if (Request.ApplicationPath != "/")
            {
                redirectUrl = Request.ApplicationPath + "/Startup.html";
            }

            // Passing false keeps the request from being aborted mid-pipeline; the escaped RawUrl
            // turns "/Home/Index?id=1" into "%2FHome%2FIndex%3Fid%3D1" so it survives as one query
            // value.
            Response.Redirect (redirectUrl + "?returnUrl=" + Uri.EscapeDataString (Request.RawUrl), false);
        }

        protected void Application_BeginRequest (Object sender, EventArgs e)
        {

        }

        protected void Application_AuthenticateRequest (Object sender, EventArgs e)
        {

        }

        protected void Application_Error (Object sender, EventArgs e)
        {

        }

        protected void Session_End (Object sender, EventArgs e)
        {

        }

        protected void Application_End (Object sender, EventArgs e)
        {

        }
    }
}
