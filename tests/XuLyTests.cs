using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Configuration;
using System.Linq;
using DA_Web.Models;
using DA_Web.ViewModel;
using DA_Web.XuLy;
using Xunit;

namespace DA_Web.Tests
{
    public class XuLyTests
    {
        [Fact]
        public void ProductFullByIdGivesTheProductWithItsCategory()
        {
            LOAISANPHAM loai = Site.Category(Site.Name("Loai "));
            SANPHAM sp = Site.Product(Site.Name("Theo ma "), loai.ID_LOAI);
            TrangsucViewModel row = Assert.Single(SanPham.Product_Full_byID(sp.ID_SANPHAM));
            Assert.Equal(sp.TEN_SANPHAM, row.TEN_SANPHAM);
            Assert.Equal(loai.TENLOAI, row.TENLOAI);
        }

        [Fact]
        public void ProductFullByNameGroupGivesJustThatCategory()
        {
            LOAISANPHAM loai = Site.Category(Site.Name("Nhom "));
            SANPHAM a = Site.Product(Site.Name("Nhom A "), loai.ID_LOAI);
            SANPHAM b = Site.Product(Site.Name("Nhom B "), loai.ID_LOAI);
            Site.Product(Site.Name("Khac "));
            List<TrangsucViewModel> rows = SanPham.Product_Full_byNAMEGROUP(loai.TENLOAI);
            // Products of other categories must not appear. The ids are sorted so the order is
            // fixed.
            Assert.Equal(new int?[] { a.ID_SANPHAM, b.ID_SANPHAM }, rows.Select(m => m.ID_SANPHAM).OrderBy(m => m));
        }

        [Fact]
        public void ListNameMatchesASubstring()
        {
            string key = Site.Name("ten");
            SANPHAM sp = Site.Product("Nhan " + key + " bac");
            Site.Product(Site.Name("Khac "));
            // Matches anywhere in the name, not only at the start.
            Assert.Equal(new[] { sp.TEN_SANPHAM }, new SanPham().ListName(key));
        }

        [Fact]
        public void SearchMatchesASubstringSortedByName()
        {
            string key = Site.Name("tim");
            Site.Product("B " + key);
            Site.Product("A " + key + " vang");
            // A must sort before B, even though it was inserted second.
            Assert.Equal(new[] { "A " + key + " vang", "B " + key }, SanPham.Search(key).Select(m => m.TEN_SANPHAM));
        }

        [Fact]
        public void GetThuongHieuCountsEachCategorysProducts()
        {
            LOAISANPHAM full = Site.Category(Site.Name("Co "));
            LOAISANPHAM empty = Site.Category(Site.Name("Rong "));
            Site.Product(Site.Name("Dem "), full.ID_LOAI);
            Site.Product(Site.Name("Dem "), full.ID_LOAI);
            List<ThuongHieu> list = SanPham.getThuongHieu();
            Assert.Equal(2, list.Single(m => m.ID_LOAI == full.ID_LOAI).SOSP);
            // A category without products still appears, with a count of 0.
            Assert.Equal(0, list.Single(m => m.ID_LOAI == empty.ID_LOAI).SOSP);
        }

        [Fact]
        public void GioHangBuildsALineAndRefusesAnUnknownId()
        {
            SANPHAM sp = Site.Product(Site.Name("Gio "), 2, 350000);
            var line = new GioHang(sp.ID_SANPHAM);
            Assert.Equal(sp.TEN_SANPHAM, line.sTEN_SANPHAM);
            // Category 2 is shown as Dây chuyền.
            Assert.Equal("Dây chuyền", line.sTenLoai);
            Assert.Equal("a.jpg", line.sAnhBia);
            Assert.Equal(1, line.sSoLuong);
            line.sSoLuong = 3;
            // The line total is price times quantity: 350000 * 3 = 1050000.
            Assert.Equal(1050000, line.sThanhTien);
            // An id with no product throws rather than giving an empty line.
            Assert.Throws<InvalidOperationException>(() => new GioHang(-1));
        }

        [Fact]
        public void ExternalLoginConfirmationRefusesAnEmptyUserName()
        {
            var model = new ExternalLoginConfirmationViewModel { UserName = "" };
            // true validates every attribute, not only Required.
            Assert.False(Validator.TryValidateObject(model, new ValidationContext(model), null, true));
        }

        [Fact]
        public void ApplicationDbContextUsesDefaultConnection()
        {
            Assert.Equal(ConfigurationManager.ConnectionStrings["DefaultConnection"].ConnectionString,
                new ApplicationDbContext().Database.Connection.ConnectionString);
        }
    }
}
