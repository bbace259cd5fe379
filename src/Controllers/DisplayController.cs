using System.Web.Mvc;
using DA_Web.XuLy;

namespace DA_Web.Controllers
{
    public class DisplayController : Controller
    {
        public ActionResult TrangChu() // Trang chủ: danh sách sản phẩm
        {
            return View(SanPham.Product_Full());
        }
    }
}
