using Xunit;

namespace DA_Web.Tests
{
    public class TrangChuTests
    {
        [Fact]
        public void TrangChuListsAStoredProductUnderTheLayout()
        {
            string name = Site.Name("TrangChu ");
            Site.Product(name);
            string html = Site.Get(Site.Client(), "Display/TrangChu");
            // 120000 is Site.Product's default price, and category 1 is shown as Nhẫn.
            Assert.Contains("<td>" + name + "</td><td>120000</td><td>Nhẫn</td>", html);
            Assert.Contains("href=\"/NguoiDung/DangNhap\"", html);
            Assert.Contains("href=\"/NguoiDung/DangKy\"", html);
        }
    }
}
