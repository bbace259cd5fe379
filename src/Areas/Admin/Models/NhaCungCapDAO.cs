using System.Collections.Generic;
using System.Linq;
using DA_Web.Models;

namespace DA_Web.Areas.Admin.Models
{
    public class NhaCungCapDAO
    {
        dbQL_TRANGSUCDataContext db = new dbQL_TRANGSUCDataContext();
        public List<NHACUNGCAP> listNhaCungCap() // Danh sách nhà cung cấp
        {
            // Reads every supplier row. An empty table gives an empty list.
            return db.NHACUNGCAPs.ToList();
        }
    }
}
