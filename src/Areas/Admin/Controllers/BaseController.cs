using System.Web.Mvc;

namespace DA_Web.Areas.Admin.Controllers
{
    /// <summary>
    /// Adds no members to Controller.
    /// </summary>
    public class BaseController : Controller
    {
    }
}
