/*
 * Builds one cart line from the database. The constructor looks up the SANPHAM row by ID, then its
 * LOAISANPHAM row by that row's ID_LOAI, copies the name, category name, price and cover image,
 * and sets the quantity to one. sThanhTien is recomputed from quantity and unit price on every
 * read, so changing sSoLuong updates it.
 */
using System;
using System.Linq;
using System.Web;

namespace DA_Web.Models
{
    public class GioHang
    {
        dbQL_TRANGSUCDataContext db;
        public int sID_SANPHAM { set; get; }
        public String sTEN_SANPHAM { set; get; }
        public Double sDonGia { set; get; }
        public String sAnhBia { set; get; }
        public int sSoLuong { set; get; }
        public String sTenLoai { set; get; }
        public int sID_LOAI { set; get; }
        /// <summary>
        /// For example, 3 items at 200.5 give 601.5.
        /// </summary>
        public Double sThanhTien
        {
            get { return sSoLuong * sDonGia; }
        }
        public GioHang(int ID_SANPHAM)
        {
            db = new dbQL_TRANGSUCDataContext();
            sID_SANPHAM = ID_SANPHAM;
            // Single throws unless exactly one row matches, so the ID must exist once.
            SANPHAM sanpham = db.SANPHAMs.Single(m => m.ID_SANPHAM == sID_SANPHAM);

            LOAISANPHAM Loai = db.LOAISANPHAMs.Single(m => m.ID_LOAI == sanpham.ID_LOAI);

            sTEN_SANPHAM = sanpham.TEN_SANPHAM;
            sTenLoai = Loai.TENLOAI;
            sDonGia = Double.Parse(sanpham.DONGIA.ToString()); //Convert kiểu Decimail thành kiếu Double
            sAnhBia = sanpham.ANHBIA;
            // Each new line starts at quantity one.
            sSoLuong = 1;
        }
    }
}
