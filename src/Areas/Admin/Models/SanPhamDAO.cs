using System.Collections.Generic;
using System.Linq;
using DA_Web.Models;

namespace DA_Web.Areas.Admin.Models
{
    public class SanPhamDAO
    {
        dbQL_TRANGSUCDataContext db = new dbQL_TRANGSUCDataContext();
        public List<LOAISANPHAM> listThuongHieu() // Danh sách loại sản phẩm
        {
            return db.LOAISANPHAMs.ToList();
        }
        public SANPHAM listThuongHieu_byID(int id) // Sản phẩm theo mã
        {
            // First throws InvalidOperationException when no product has this id; it never returns
            // null.
            return db.SANPHAMs.First(m => m.ID_SANPHAM == id);
        }
    }
}
