/*
 * Handles customer accounts for the shop: login, registration, logout and a partial view of the
 * signed-in customer. Registration hashes the password before it inserts a KHACHHANG row. Login
 * finds the row by account name and checks the typed password against that stored hash. A
 * successful login puts the customer entity in Session["User"], which ttDangNhappart reads back
 * and DangXuat clears. Failed checks are reported through ViewData "Loi" markers and ViewBag
 * messages on the redisplayed view.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Helpers;
using System.Data.Linq.SqlClient;
using DA_Web.Models;
using System.Globalization;
using System.Web.Mvc;

namespace DA_Web.Controllers
{
    public class NguoiDungController : Controller
    {
        // GET: NguoiDung
        dbQL_TRANGSUCDataContext db = new dbQL_TRANGSUCDataContext();
        public ActionResult Index()  //Giới thiệu cửa hàng
        {
            return View();
        }

        public ActionResult DangNhap() // Hiển thị trang đăng nhập
        {
            return View();
        }

        [HttpPost]
        public ActionResult DangNhap(FormCollection collection)
        {
            var tendn = collection["TenDN"];
            var matkhau = collection["MatKhau"];
            // Checks stop at the first problem: an empty account name hides any password error, so
            // only one message is shown.
            if (String.IsNullOrEmpty(tendn))
            {
                ViewData["Loi1"] = "*";
                ViewBag.Mess = string.Format("Tên đăng nhập không được rỗng");
            }
            else
            {
                if (String.IsNullOrEmpty(matkhau))
                {
                    ViewData["Loi2"] = "*";
                    ViewBag.Mess = "Mật khẩu không được rỗng";
                }
                else
                {
                    // The account name filter runs in SQL, then AsEnumerable moves the work into
                    // memory because the hash check cannot be translated to SQL. Each matching
                    // row's stored hash is verified against the typed password, and
                    // SingleOrDefault gives null when none verifies.
                    KHACHHANG kh = db.KHACHHANGs.Where(m => m.TAIKHOAN == tendn).AsEnumerable().SingleOrDefault(m => Crypto.VerifyHashedPassword(m.MATKHAU, matkhau));
                    if (kh != null)
                    {
                        ViewBag.Mess = "Đăng nhập thành công";
                        // The whole entity is kept in session; ttDangNhappart casts it back and
                        // DangXuat removes it.
                        Session["User"] = kh; // Lưu thông tin
                        return RedirectToAction("TrangChu", "Display");
                    }
                    else
                    {
                        ViewBag.Mess = "Tên đăng nhập hoặc mật khẩu không đúng";
                        ViewBag.ThongBao = "Tên đăng nhập hoặc mật khẩu không đúng";
                    }
                }    
            }
            // Redisplays the login form with the ViewData and ViewBag messages set above.
            return View();
        }

        public ActionResult DangKy()  // Hiển thị trang đăng ký
        {
            return View();
        }

        [HttpPost]
        public ActionResult DangKy(FormCollection collection, KHACHHANG kh) // tiến hành đăng ký
        {
            var HotenKhach = collection["TenKhach"];
            var tendn = collection["TenDN"];
            var matkhau = collection["MatKhau"];
            var NhapLaiMatKhau = collection["NhapLaiMatKhau"];
            var DiaChi = collection["DiaChi"];
            var Email = collection["Email"];
            var SoDT = collection["SoDT"];
            string gt = collection["rdGioiTinh"];
            bool gioitinh;
            // Any value other than "Nam", including a missing radio choice, stores false.
            if (gt == "Nam")
            {
                gioitinh = true;
            }
            else
            {
                gioitinh = false;
            }
            string ngaysinh = collection["NgaySinh"];
            ViewBag.Mess = string.Format("Vui lòng nhập đầy đủ các thông tin sau:");
            // Unlike login, these checks do not stop early: each failing field sets its own Loi
            // marker and Mess line, so the view can list all missing fields at once.
            if (String.IsNullOrEmpty(HotenKhach))
            {
                ViewData["Loi1"] = "*";
                ViewBag.Mess1 = "- Họ tên khách hàng ";
            }  // kiểm tra thông tin rỗng
            if (String.IsNullOrEmpty(tendn))
            {
                ViewData["Loi2"] = "*";
                ViewBag.Mess2 = "- Tên đăng nhập ";
            }  // kiểm tra thông tin rỗng
            if (String.IsNullOrEmpty(matkhau))
            {
                ViewData["Loi3"] = "*";
                ViewBag.Mess3 = "- Mật khẩu";
            }  // kiểm tra thông tin rỗng
            if (String.IsNullOrEmpty(NhapLaiMatKhau))
            {
                ViewData["Loi4"] = "*";
                ViewBag.Mess4 = "- Nhập lại mật khẩu ";
            }  // kiểm tra thông tin rỗng
            else if (NhapLaiMatKhau != matkhau)
            {
                ViewData["Loi4"] = "*";
                ViewBag.Mess4 = "- Nhập lại mật khẩu không khớp ";
            }
            if (String.IsNullOrEmpty(Email))
            {
                ViewData["Loi5"] = "*";
                ViewBag.Mess5 = "- Email ";
            }  // kiểm tra thông tin rỗng
            if (String.IsNullOrEmpty(DiaChi))
            {
                ViewData["Loi6"] = "*";
                ViewBag.Mess6 = "- Địa chỉ ";
            }  // kiểm tra thông tin rỗng
            if (String.IsNullOrEmpty(SoDT))
            {
                ViewData["Loi7"] = "*";
                ViewBag.Mess7 = "- Điện thoại ";
            }  // kiểm tra thông tin rỗng
            if (String.IsNullOrEmpty(ngaysinh)) 
            {
                ViewData["Loi8"] = "*";
                ViewBag.Mess8 = "- Ngày sinh ";
            }  // kiểm tra thông tin rỗng
            else if (!DateTime.TryParseExact(ngaysinh, new[] { "dd/MM/yyyy", "yyyy-MM-dd" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime ns))
            {
                ViewData["Loi8"] = "*";
                ViewBag.Mess8 = "- Ngày sinh (dd/MM/yyyy) ";
            }
            else if (!String.IsNullOrEmpty(HotenKhach) && !String.IsNullOrEmpty(tendn) && !String.IsNullOrEmpty(matkhau)
                && !String.IsNullOrEmpty(NhapLaiMatKhau) && !String.IsNullOrEmpty(Email) && !String.IsNullOrEmpty(DiaChi)
                && !String.IsNullOrEmpty(SoDT) && NhapLaiMatKhau == matkhau)
            {
                    kh.HOTEN = HotenKhach;
                    kh.TAIKHOAN = tendn;
                    // Stores a salted hash, never the plain text; DangNhap verifies the typed
                    // password against it with VerifyHashedPassword.
                    kh.MATKHAU = Crypto.HashPassword(matkhau);
                    kh.EMAIL = Email;
                    kh.DIACHI = DiaChi;
                    kh.GIOITINH = gioitinh;
                    kh.SODT = SoDT;
                    kh.NGAYSINH = ns;
                    db.KHACHHANGs.InsertOnSubmit(kh);
                    db.SubmitChanges();
                    // TempData survives the redirect, so the login page can show the success
                    // notice.
                    TempData["ThongBao"] = "Đăng ký thành công";
                    return RedirectToAction("DangNhap"); // Chuyển sang trang đăng nhập
            }
            // Calls the GET action to redisplay the form; the ViewBag and ViewData set here belong
            // to the same controller, so the messages reach the view.
            return this.DangKy();
        } // End function

        public ActionResult DangXuat() // Đăng xuất 
        {
            Session["User"] = null;
            // Logging out sends the user back to the Display home page, the same target as a
            // successful login.
            return RedirectToAction("TrangChu", "Display");
        }

        public ActionResult ttDangNhappart() // Thông tin cá nhân (khách hàng)
        {
            // The cast gives null when no one has logged in or after DangXuat, so the partial view
            // then receives a null model.
            KHACHHANG kh = (KHACHHANG)Session["User"];
            return PartialView(kh);
        }

    } // End Class
} // End namespace
