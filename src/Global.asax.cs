using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace DA_Web
{
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            // Areas are registered first, so Admin URLs reach the Admin route before the catch-all
            // Default route.
            AreaRegistration.RegisterAllAreas();
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Display", action = "TrangChu", id = UrlParameter.Optional });
        }
    }
}
