using System.Linq;
using DA_Web.Models;

namespace DA_Web.XuLy
{
    public class XuLyDAO
    {
        dbQL_TRANGSUCDataContext db = new dbQL_TRANGSUCDataContext();
        public void Delete(int id) // Xóa sản phẩm theo mã
        {
            // Single throws when no product has this id, and then nothing is deleted.
            db.SANPHAMs.DeleteOnSubmit(db.SANPHAMs.Single(m => m.ID_SANPHAM == id));
            db.SubmitChanges();
        }
    }
}
