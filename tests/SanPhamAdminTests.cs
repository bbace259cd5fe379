using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using DA_Web.Models;
using Xunit;

namespace DA_Web.Tests
{
    public class SanPhamAdminTests
    {
        /// <summary>
        /// Create/Edit form pairs. Price and stock can be varied to hit the checks.
        /// </summary>
        static string[] Form(string name, string dongia = "99000", string soluong = "4")
        {
            return new[] { "TEN_SANPHAM", name, "DONGIA", dongia, "MOTA", "Mô tả mới", "SOLUONGTON", soluong,
                "ANHBIA", "moi.jpg", "ID_LOAI", "2", "ID_NCC", "1" };
        }

        static HttpResponseMessage Upload(string fileName)
        {
            var content = new MultipartFormDataContent();
            // Three bytes under the field name file. They are compared byte for byte once saved.
            content.Add(new ByteArrayContent(new byte[] { 1, 2, 3 }), "file", fileName);
            return Site.Client().PostAsync("Admin/SanPham/ProcessUpload", content).Result;
        }

        [Fact]
        public void AllListPagesTenByIdOrder()
        {
            // Eleven new products make sure a second page exists, whatever the table already
            // holds.
            for (int i = 0; i < 11; i++)
            {
                Site.Product(Site.Name("Trang "));
            }
            int[] ids = new dbQL_TRANGSUCDataContext().SANPHAMs.Select(m => m.ID_SANPHAM).OrderBy(m => m).ToArray();
            HttpClient client = Site.Client();
            string page1 = Site.Get(client, "Admin/SanPham/AllList");
            string page2 = Site.Get(client, "Admin/SanPham/AllList?page=2");
            // Pages hold ten items in id order. ids[9] is the tenth and last on page 1, and
            // ids[10] is the first on page 2.
            Assert.Contains("/Edit/" + ids[9] + "\"", page1);
            Assert.DoesNotContain("/Edit/" + ids[10] + "\"", page1);
            Assert.Contains("/Edit/" + ids[10] + "\"", page2);
            Assert.DoesNotContain("/Edit/" + ids[9] + "\"", page2);
            // The page count is the ceiling of count/10. For example, 11 products give (11+9)/10 =
            // 2.
            Assert.Contains("Trang 2 / " + (ids.Length + 9) / 10, page2);
        }

        [Fact]
        public void CreateStoresTheProductAndGoesBackToTheList()
        {
            string name = Site.Name("Tao ");
            HttpResponseMessage response = Site.Post(Site.Client(), "Admin/SanPham/Create", Form(name));
            Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
            Assert.Equal("/Admin/SanPham/AllList", response.Headers.Location.OriginalString);
            SANPHAM sp = Site.Stored(name);
            // The price comes from the form. BANCHAY is left unset and reads back false, and
            // NGAYNHAP is set to about now.
            Assert.Equal(99000, sp.DONGIA);
            Assert.Equal(2, sp.ID_LOAI);
            Assert.False(sp.BANCHAY);
            Assert.True(sp.NGAYNHAP > DateTime.Now.AddMinutes(-5));
        }

        [Fact]
        public void CreateRefusesBadInputAndStoresNothing()
        {
            string name = Site.Name("Sai ");
            HttpClient client = Site.Client();
            Assert.Contains("Vui lòng nhập tên sản phẩm", Site.Body(Site.Post(client, "Admin/SanPham/Create", Form(""))));
            Assert.Contains("Đơn giá phải lớn hơn 0", Site.Body(Site.Post(client, "Admin/SanPham/Create", Form(name, "0"))));
            Assert.Contains("Số lượng phải lớn hơn 0", Site.Body(Site.Post(client, "Admin/SanPham/Create", Form(name, "99000", "-1"))));
            // Each refusal re-renders the form, and none may store the product.
            Assert.Null(Site.Stored(name));
        }

        [Fact]
        public void EditChangesTheFieldsButKeepsTheImage()
        {
            SANPHAM old = Site.Product(Site.Name("Sua "));
            string name = Site.Name("Da sua ");
            HttpClient client = Site.Client();
            // The edit form must come filled with the stored name.
            Assert.Contains("value=\"" + old.TEN_SANPHAM + "\"", Site.Get(client, "Admin/SanPham/Edit/" + old.ID_SANPHAM));
            string[] form = Form(name, "250000", "7").Concat(new[] { "BANCHAY", "true" }).ToArray();
            Assert.Equal(HttpStatusCode.Redirect, Site.Post(client, "Admin/SanPham/Edit/" + old.ID_SANPHAM, form).StatusCode);
            SANPHAM sp = Site.Stored(name);
            Assert.Equal(old.ID_SANPHAM, sp.ID_SANPHAM);
            Assert.Equal(250000, sp.DONGIA);
            Assert.Equal(7, sp.SOLUONGTON);
            Assert.Equal("Mô tả mới", sp.MOTA);
            Assert.Equal(2, sp.ID_LOAI);
            Assert.True(sp.BANCHAY);
            // The form sends moi.jpg, but the edit keeps the old a.jpg.
            Assert.Equal("a.jpg", sp.ANHBIA);
        }

        [Fact]
        public void DeleteFromTheListRemovesTheProduct()
        {
            SANPHAM sp = Site.Product(Site.Name("Xoa "));
            // A form POST with X-HTTP-Method-Override set to DELETE is taken as a DELETE request.
            HttpResponseMessage response = Site.Post(Site.Client(), "Admin/SanPham/Delete/" + sp.ID_SANPHAM, "X-HTTP-Method-Override", "DELETE");
            Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
            Assert.Null(Site.Stored(sp.TEN_SANPHAM));
        }

        [Fact]
        public void UploadSavesTheImageAndAnswersItsName()
        {
            string fileName = Site.Name("anh") + ".PNG";
            // The file lands in src/Content/image, four levels above the test binaries. The
            // upper-case extension must still be accepted.
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../src/Content/image", fileName);
            HttpResponseMessage response = Upload(fileName);
            try
            {
                Assert.Equal(fileName, response.Content.ReadAsStringAsync().Result);
                Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(path));
            }
            finally
            {
                // Deleted even when an assert fails, so runs leave no files behind.
                File.Delete(path);
            }
        }

        [Fact]
        public void UploadOfATextFileIsRefused()
        {
            // A .txt name must be refused with 400.
            Assert.Equal(HttpStatusCode.BadRequest, Upload(Site.Name("tep") + ".txt").StatusCode);
        }
    }
}
