/*
 * Reads products and their categories from the data context and shapes them into view-model lists
 * for display and search. Each method opens its own dbQL_TRANGSUCDataContext, joins SANPHAMs to
 * LOAISANPHAMs on ID_LOAI (Product_Full also joins NHACUNGCAPs on ID_NCC), and projects rows into
 * TrangsucViewModel or ThuongHieu objects. ToList runs each query before the method returns, so
 * callers get materialized lists rather than open queries. The methods share no state and can be
 * called in any order.
 */
using DA_Web.Models;
using System;
using System.Collections.Generic;
using System.Linq;


namespace DA_Web.XuLy
{
    public class SanPham
    {
        /// <summary>
        /// The joins are inner joins, so a product whose category or supplier row is missing is
        /// left out. For each row, soluongdangco counts every product in the same category; for
        /// example, a category holding 3 products gives each of its 3 rows a value of 3. Distinct
        /// only drops rows that match in every projected field.
        /// </summary>
        public static List<ViewModel.TrangsucViewModel> Product_Full()
        {
                var data = new dbQL_TRANGSUCDataContext();
                var product = (from a in data.SANPHAMs
                               join b in data.LOAISANPHAMs on a.ID_LOAI equals b.ID_LOAI

                              

                               join c in data.NHACUNGCAPs on a.ID_NCC equals c.ID_NCC
                               select new ViewModel.TrangsucViewModel
                               {
                                   
                                   ANHBIA = a.ANHBIA,
                               
                                     BANCHAY = a.BANCHAY,
                                     DONGIA = a.DONGIA,
                                   
                                     ID_LOAI = b.ID_LOAI,
                                     ID_NCC = a.ID_NCC,
                                     ID_SANPHAM = a.ID_SANPHAM,
                                     MOTA = a.MOTA,
                                    
                                       NGAYNHAP = a.NGAYNHAP,
                                     SOLUONGTON = a.SOLUONGTON,
                                     TEN_SANPHAM = a.TEN_SANPHAM,
                                     TENLOAI = b.TENLOAI,
                                     HINHANH = b.HINHANH,
                                     TENNCC = c.TENNCC,
                                     DIACHI = c.DIACHI,
                                     SODT = c.SODT,
                                     soluongdangco = (from m in data.SANPHAMs where m.ID_LOAI == b.ID_LOAI select m).Count()
                                 }).Distinct();
                
                // The newest NGAYNHAP comes first, and the sort is applied after Distinct.
                return product.OrderByDescending(m => m.NGAYNHAP).ToList();
        }
        /// <summary>
        /// Unlike Product_Full, this method has no supplier join and sets no supplier fields, so
        /// TENNCC, DIACHI, SODT and soluongdangco keep their default values. The result is an empty
        /// list when no product has this id or when its category row is missing.
        /// </summary>
        public static List<ViewModel.TrangsucViewModel> Product_Full_byID(int id)
        {
                var data = new dbQL_TRANGSUCDataContext();
                var product = (from a in data.SANPHAMs
                               join b in data.LOAISANPHAMs on a.ID_LOAI equals b.ID_LOAI
                               where a.ID_SANPHAM == id
                               select new ViewModel.TrangsucViewModel
                               {

                                   ANHBIA = a.ANHBIA,

                                   BANCHAY = a.BANCHAY,
                                   DONGIA = a.DONGIA,

                                   ID_LOAI = b.ID_LOAI,
                                   ID_NCC = a.ID_NCC,
                                   ID_SANPHAM = a.ID_SANPHAM,
                                   MOTA = a.MOTA,

                                   NGAYNHAP = a.NGAYNHAP,
                                   SOLUONGTON = a.SOLUONGTON,
                                   TEN_SANPHAM = a.TEN_SANPHAM,
                                   TENLOAI = b.TENLOAI,
                                   HINHANH = b.HINHANH
                                   
                               });
               
                return product.OrderByDescending(m => m.NGAYNHAP).ToList();
        }
        
        /// <summary>
        /// The category filter compares TENLOAI by equality, so only exact name matches are
        /// returned. There is no Distinct here, and results are sorted newest first like the other
        /// listings.
        /// </summary>
        public static List<ViewModel.TrangsucViewModel> Product_Full_byNAMEGROUP(string TENLOAI)
        {
                var data = new dbQL_TRANGSUCDataContext();
                var product = (from a in data.SANPHAMs
                               join b in data.LOAISANPHAMs on a.ID_LOAI equals b.ID_LOAI
                               where b.TENLOAI == TENLOAI
                               select new ViewModel.TrangsucViewModel
                               {

                                   ANHBIA = a.ANHBIA,

                                   BANCHAY = a.BANCHAY,
                                   DONGIA = a.DONGIA,

                                   ID_LOAI = b.ID_LOAI,
                                   ID_NCC = a.ID_NCC,
                                   ID_SANPHAM = a.ID_SANPHAM,
                                   MOTA = a.MOTA,

                                   NGAYNHAP = a.NGAYNHAP,
                                   SOLUONGTON = a.SOLUONGTON,
                                   TEN_SANPHAM = a.TEN_SANPHAM,
                                   TENLOAI = b.TENLOAI,
                                   HINHANH = b.HINHANH
                               });
                return product.OrderByDescending(m => m.NGAYNHAP).ToList();
        }
        /// <summary>
        /// This is an instance method, unlike the rest of the class. It returns only the matching
        /// names, in no set order, and keeps duplicate names.
        /// </summary>
        public List<string> ListName(string keyword){
            var data = new dbQL_TRANGSUCDataContext();
            var product = data.SANPHAMs.Where(x => x.TEN_SANPHAM.Contains(keyword)).Select(x => x.TEN_SANPHAM);
            return product.ToList();
        }
        /// <summary>
        /// The projection is the same as in Product_Full_byID, but rows are filtered by a substring
        /// match on the product name. The results are sorted by name instead of by date.
        /// </summary>
        public static List<ViewModel.TrangsucViewModel> Search(string keyword)
        {
            var data = new dbQL_TRANGSUCDataContext();
            var product = (from a in data.SANPHAMs
                               join b in data.LOAISANPHAMs on a.ID_LOAI equals b.ID_LOAI
                           where a.TEN_SANPHAM.Contains(keyword)
                           select new ViewModel.TrangsucViewModel
                               {

                                   ANHBIA = a.ANHBIA,

                                   BANCHAY = a.BANCHAY,
                                   DONGIA = a.DONGIA,

                                   ID_LOAI = b.ID_LOAI,
                                   ID_NCC = a.ID_NCC,
                                   ID_SANPHAM = a.ID_SANPHAM,
                                   MOTA = a.MOTA,

                                   NGAYNHAP = a.NGAYNHAP,
                                   SOLUONGTON = a.SOLUONGTON,
                                   TEN_SANPHAM = a.TEN_SANPHAM,
                                   TENLOAI = b.TENLOAI,
                                   HINHANH = b.HINHANH
                               }).Distinct();
            return product.OrderBy(m => m.TEN_SANPHAM).ToList();
        }
        /// <summary>
        /// The query starts from the category table without a join, so every category appears once,
        /// even one with no products. SOSP counts the products whose ID_LOAI matches; for example,
        /// an empty category gets SOSP = 0.
        /// </summary>
        public static List<ViewModel.ThuongHieu> getThuongHieu()
        {
            var data = new dbQL_TRANGSUCDataContext();
            var product = data.LOAISANPHAMs.Select(b => new ViewModel.ThuongHieu
            {

                ID_LOAI = b.ID_LOAI,
                TENLOAI = b.TENLOAI,
                HINHANH = b.HINHANH,

                SOSP = data.SANPHAMs.Where(m => m.ID_LOAI == b.ID_LOAI).Count()
            }).Distinct();
           
            // The list comes back sorted by ascending ID_LOAI rather than by name or product
            // count.
            return product.OrderBy(m => m.ID_LOAI).ToList();
        }
    }
}
