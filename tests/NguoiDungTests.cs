using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using DA_Web.Models;
using Xunit;

namespace DA_Web.Tests
{
    public class NguoiDungTests
    {
        /// <summary>
        /// Name/value pairs for a valid registration. The birth date and the repeated password can
        /// be varied.
        /// </summary>
        static string[] Registration(string tendn, string ngaysinh = "13/05/1990", string nhapLai = "mk123")
        {
            return new[] { "TenKhach", "Khach " + tendn, "TenDN", tendn, "MatKhau", "mk123", "NhapLaiMatKhau", nhapLai,
                "DiaChi", "Hà Nội", "Email", "a@b.vn", "SoDT", "0901234567", "rdGioiTinh", "Nam", "NgaySinh", ngaysinh };
        }

        /// <summary>
        /// Gives null when no customer has this account name.
        /// </summary>
        static KHACHHANG Stored(string tendn)
        {
            return new dbQL_TRANGSUCDataContext().KHACHHANGs.SingleOrDefault(m => m.TAIKHOAN == tendn);
        }

        /// <summary>
        /// Registers and logs in on one client, so its cookie carries the session. Both steps must
        /// redirect, and login must redirect to the root.
        /// </summary>
        static HttpClient LoggedIn(string tendn)
        {
            HttpClient client = Site.Client();
            Assert.Equal(HttpStatusCode.Redirect, Site.Post(client, "NguoiDung/DangKy", Registration(tendn)).StatusCode);
            HttpResponseMessage login = Site.Post(client, "NguoiDung/DangNhap", "TenDN", tendn, "MatKhau", "mk123");
            Assert.Equal(HttpStatusCode.Redirect, login.StatusCode);
            Assert.Equal("/", login.Headers.Location.OriginalString);
            return client;
        }

        [Fact]
        public void RegisterStoresTheCustomerAndSendsToDangNhap()
        {
            string tendn = Site.Name("dk");
            HttpResponseMessage response = Site.Post(Site.Client(), "NguoiDung/DangKy", Registration(tendn));
            Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
            Assert.Equal("/NguoiDung/DangNhap", response.Headers.Location.OriginalString);
            KHACHHANG kh = Stored(tendn);
            // 13/05/1990 is read day first, as 13 May 1990.
            Assert.Equal(new DateTime(1990, 5, 13), kh.NGAYSINH);
            Assert.True(kh.GIOITINH);
            Assert.Equal("Hà Nội", kh.DIACHI);
            // The password must not be stored as typed.
            Assert.NotEqual("mk123", kh.MATKHAU);
            string iso = Site.Name("iso");
            // An ISO date, 1990-05-13, is accepted too and gives the same day.
            Assert.Equal(HttpStatusCode.Redirect, Site.Post(Site.Client(), "NguoiDung/DangKy", Registration(iso, "1990-05-13")).StatusCode);
            Assert.Equal(new DateTime(1990, 5, 13), Stored(iso).NGAYSINH);
        }

        [Fact]
        public void LoginShowsTheNameInThePanel()
        {
            string tendn = Site.Name("dn");
            HttpClient client = LoggedIn(tendn);
            string html = Site.Get(client, "Display/TrangChu");
            Assert.Contains("Xin chào Khach " + tendn, html);
            Assert.Contains("href=\"/NguoiDung/DangXuat\"", html);
        }

        [Fact]
        public void LogoutClearsTheSession()
        {
            string tendn = Site.Name("dx");
            HttpClient client = LoggedIn(tendn);
            HttpResponseMessage response = client.GetAsync("NguoiDung/DangXuat").Result;
            Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
            Assert.Equal("/", response.Headers.Location.OriginalString);
            string html = Site.Get(client, "Display/TrangChu");
            // Once logged out, the account name appears nowhere on the page.
            Assert.DoesNotContain(tendn, html);
            Assert.Contains("href=\"/NguoiDung/DangNhap\"", html);
        }

        [Fact]
        public void IntroductionPageShows()
        {
            Assert.Contains("<h2>Giới thiệu cửa hàng</h2>", Site.Get(Site.Client(), "NguoiDung/Index"));
        }

        [Fact]
        public void LoginFailuresComeBackWithTheirMessage()
        {
            string tendn = Site.Name("sai");
            HttpClient client = Site.Client();
            Site.Post(client, "NguoiDung/DangKy", Registration(tendn));
            HttpResponseMessage noName = Site.Post(client, "NguoiDung/DangNhap", "TenDN", "", "MatKhau", "mk123");
            Assert.Contains("Tên đăng nhập không được rỗng", Site.Body(noName));
            HttpResponseMessage noPassword = Site.Post(client, "NguoiDung/DangNhap", "TenDN", tendn, "MatKhau", "");
            Assert.Contains("Mật khẩu không được rỗng", Site.Body(noPassword));
            HttpResponseMessage wrong = Site.Post(client, "NguoiDung/DangNhap", "TenDN", tendn, "MatKhau", "khac");
            // A wrong password re-renders the form with 200, not a redirect.
            Assert.Equal(HttpStatusCode.OK, wrong.StatusCode);
            Assert.Contains("Tên đăng nhập hoặc mật khẩu không đúng", Site.Body(wrong));
            // Failed logins must leave the client logged out.
            Assert.DoesNotContain("Xin chào", Site.Get(client, "Display/TrangChu"));
        }

        [Fact]
        public void RegisterWithMissingFieldsListsThemAndStoresNothing()
        {
            string tendn = Site.Name("thieu");
            HttpClient client = Site.Client();
            // Only TenDN and NgaySinh are sent. Every other missing field is listed, but TenDN is
            // not.
            string html = Site.Body(Site.Post(client, "NguoiDung/DangKy", "TenDN", tendn, "NgaySinh", "13/05/1990"));
            Assert.Contains("Vui lòng nhập đầy đủ các thông tin sau:", html);
            Assert.Contains("- Họ tên khách hàng", html);
            Assert.Contains("- Điện thoại", html);
            Assert.DoesNotContain("- Tên đăng nhập", html);
            string noDate = Site.Body(Site.Post(client, "NguoiDung/DangKy", Registration(tendn, "")));
            Assert.Contains("- Ngày sinh", noDate);
            // A dotted date is refused, and the message shows the expected format.
            string badDate = Site.Body(Site.Post(client, "NguoiDung/DangKy", Registration(tendn, "13.05.1990")));
            Assert.Contains("- Ngày sinh (dd/MM/yyyy)", badDate);
            string mismatch = Site.Body(Site.Post(client, "NguoiDung/DangKy", Registration(tendn, nhapLai: "khac")));
            Assert.Contains("- Nhập lại mật khẩu không khớp", mismatch);
            // None of the refused attempts may have stored the account.
            Assert.Null(Stored(tendn));
        }
    }
}
