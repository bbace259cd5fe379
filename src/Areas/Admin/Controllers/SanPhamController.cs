/*
 * Admin pages for products: a paged list, create and edit forms, and delete. Create and Edit posts
 * run a chain of checks in which the first failed check sets a message and marker in ViewBag and
 * re-renders the form. Only when every check passes does the code write through the LINQ to SQL
 * context and redirect to the list. The two dropdown lists live in ViewBag, so each action
 * rebuilds them on every request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

using System.Data;
using System.Data.SqlClient;
using System.Data.Sql;
using PagedList;
using DA_Web.Areas.Admin.Models;
using DA_Web.Models; 
using DA_Web.ViewModel;
using Microsoft.AspNet.Identity.Owin;
using Microsoft.AspNet.Identity;
using System.IO;
using DA_Web.XuLy;

namespace DA_Web.Areas.Admin.Controllers
{
    public class SanPhamController : BaseController
    {
        /// <summary>
        /// One data context per controller instance; Create and Edit both read and submit changes
        /// through it.
        /// </summary>
        dbQL_TRANGSUCDataContext db = new dbQL_TRANGSUCDataContext();
        public ActionResult AllList(int? page)
        {
            int PageSize = 10;
            // A missing page number means page 1; page 3 with PageSize 10 shows items 21 to 30 of
            // the sorted list.
            int PageNum = (page ?? 1);
            List<TrangsucViewModel> ts = SanPham.Product_Full();
            // The full list is loaded first, then sorted by ID so that each page number always
            // maps to the same rows.
            return View(ts.OrderBy(m => m.ID_SANPHAM).ToPagedList(PageNum, PageSize));


        }

        [HttpGet]
        public ActionResult Create()
        {
            setDDlistTHUONGHIEU();
            setDDlistNhaCC();
            return View();
        }
        [HttpPost]
        public ActionResult Create(SANPHAM q)
        {
            // The dropdowns are filled before validation so that a re-rendered form still has its
            // options.
            setDDlistTHUONGHIEU();
            setDDlistNhaCC();
            q.NGAYNHAP = DateTime.Now;

            if (string.IsNullOrEmpty(q.TEN_SANPHAM))
            {
                ViewBag.Loi1 = "*";
                ViewBag.MessError = "Vui lòng nhập tên sản phẩm";
            }
            else if (string.IsNullOrEmpty(q.DONGIA.ToString()))
            {
                ViewBag.Loi2 = "*";
                ViewBag.MessError = "Đơn giá không hợp lệ";
            }
            else if (string.IsNullOrEmpty(q.MOTA))
            {
                ViewBag.Loi3 = "*";
                ViewBag.MessError = "Vui lòng nhập mô tả";

            }
            else if (string.IsNullOrEmpty(q.SOLUONGTON.ToString()))
            {
                ViewBag.Loi4 = "*";
                ViewBag.MessError = "Số lượng không hợp lệ";

            }
            else if (string.IsNullOrEmpty(q.ANHBIA))
            {
                ViewBag.Loi6 = "*";
                ViewBag.MessError = "Vui lòng chọn hình ảnh";
            }
            else if (q.SOLUONGTON <= 0 && q.SOLUONGTON != null)
            {

                ViewBag.MessError = "Số lượng phải lớn hơn 0";
            }
            else if (q.DONGIA <= 0 && q.DONGIA != null)
            {

                ViewBag.MessError = "Đơn giá phải lớn hơn 0";
            }
            else
            {

                // An unset best-seller flag is stored as false rather than null.
                if (q.BANCHAY == null)
                {
                    q.BANCHAY = false;
                }
                db.SANPHAMs.InsertOnSubmit(q);
                db.SubmitChanges();
                return RedirectToAction("AllList", "SanPham");
            }

            // Shows the form again with the message and marker set by the failed check.
            return View();

        }

        [HttpGet]
        public ActionResult Edit(int id)
        {
            // Looks up the product's category and supplier so that both dropdowns open with its
            // current values selected.
            SanPhamDAO sp = new SanPhamDAO();
            var xet = sp.listThuongHieu_byID(id);
            setDDlistTHUONGHIEU(xet.ID_LOAI);
            setDDlistNhaCC(xet.ID_NCC);
            // First throws if no product has this id.
            var q = db.SANPHAMs.First(m => m.ID_SANPHAM == id);
            return View(q);
        }
        [HttpPost]
        public ActionResult Edit(int id, SANPHAM q)
        {


            // Unlike the GET action, nothing is preselected here.
            setDDlistTHUONGHIEU();
            setDDlistNhaCC();
            q.NGAYNHAP = DateTime.Now;
            if (string.IsNullOrEmpty(q.TEN_SANPHAM))
            {
                ViewBag.Loi1 = "*";
                ViewBag.MessError = "Vui lòng nhập tên sản phẩm";
            }
            else if (string.IsNullOrEmpty(q.DONGIA.ToString()))
            {
                ViewBag.Loi2 = "*";
                ViewBag.MessError = "Đơn giá không hợp lệ";
            }
            else if (string.IsNullOrEmpty(q.MOTA))
            {
                ViewBag.Loi3 = "*";
                ViewBag.MessError = "Vui lòng nhập mô tả";

            }
            else if (string.IsNullOrEmpty(q.SOLUONGTON.ToString()))
            {
                ViewBag.Loi4 = "*";
                ViewBag.MessError = "Số lượng không hợp lệ";

            }
            else if (string.IsNullOrEmpty(q.ANHBIA))
            {
                ViewBag.Loi6 = "*";
                ViewBag.MessError = "Vui lòng chọn hình ảnh";
            }
            else if (q.SOLUONGTON <= 0 && q.SOLUONGTON != null)
            {

                ViewBag.MessError = "Số lượng phải lớn hơn 0";
            }
            else if (q.DONGIA <= 0 && q.DONGIA != null)
            {

                ViewBag.MessError = "Đơn giá phải lớn hơn 0";
            }
            else
            {
                if (q.BANCHAY == null)
                {
                    q.BANCHAY = false;
                }
                // Loads the tracked row and copies only the listed fields, so ANHBIA keeps its
                // stored value even though it is checked above.
                SANPHAM p = db.SANPHAMs.First(m => m.ID_SANPHAM == id);
                p.TEN_SANPHAM = q.TEN_SANPHAM;
                p.MOTA = q.MOTA;
                p.DONGIA = q.DONGIA;
                p.BANCHAY = q.BANCHAY;
                // The entry date is reset to the current time on every edit.
                p.NGAYNHAP = DateTime.Now;
                p.SOLUONGTON = q.SOLUONGTON;
                p.ID_LOAI = q.ID_LOAI;
                p.ID_NCC = q.ID_NCC;

                db.SubmitChanges();
                return RedirectToAction("AllList", "SanPham");
            }
            return View();
        }
        /// <summary>
        /// Answers only HTTP DELETE requests, and the removal itself is done by XuLyDAO.
        /// </summary>
        [HttpDelete]
        public ActionResult Delete(int id)
        {
            XuLyDAO xl = new XuLyDAO();
            xl.Delete(id);
            return RedirectToAction("AllList");
        }


        public string ProcessUpload(HttpPostedFileBase file)
        {
            // GetFileName drops any client path, so "C:\pics\ring.jpg" becomes "ring.jpg", which
            // maps to "image/jpeg".
            string fileName = Path.GetFileName(file.FileName);
            string mimeType = MimeMapping.GetMimeMapping(fileName);
            // The type is judged from the file extension alone, and a name that maps to no image
            // type gets a 400 error.
            if (!mimeType.StartsWith("image/", StringComparison.OrdinalIgnoreCase))
            {
                throw new HttpException(400, "Vui lòng chọn hình ảnh");
            }
            file.SaveAs(Server.MapPath("~/Content/image/" + fileName));
            return fileName;
        }
        public void setDDlistTHUONGHIEU(int? selectedId = null)
        {
            SanPhamDAO model = new SanPhamDAO();
            // Option values come from ID_LOAI and labels from TENLOAI, and a null selectedId
            // leaves no option selected.
            ViewBag.Loai = new SelectList(model.listThuongHieu(), "ID_LOAI", "TENLOAI", selectedId);

        }
        public void setDDlistNhaCC(int? selectedId = null)
        {
            NhaCungCapDAO model = new NhaCungCapDAO();
            ViewBag.NhaCC = new SelectList(model.listNhaCungCap(), "ID_NCC", "TENNCC", selectedId);
        }
    }
}
