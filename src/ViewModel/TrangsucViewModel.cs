/*
 * Flat view model that holds SANPHAM columns next to fields such as TENLOAI, HINHANH, TENNCC,
 * DIACHI and SODT, so one object carries a record with its related data. Every value-type field is
 * nullable, so any of them may be left unset.
 */
using System;
using System.Web;

namespace DA_Web.ViewModel
{
    public class TrangsucViewModel
    {
        public int? ID_SANPHAM { get; set; }
        public string TEN_SANPHAM { get; set; }
        public double? DONGIA { get; set; }
        public string MOTA { get; set; }
        public DateTime? NGAYNHAP { get; set; }
        public int? SOLUONGTON { get; set; }
        public int? ID_LOAI { get; set; }
        public int? ID_NCC { get; set; }
        public string ANHBIA { get; set; }
        public bool? BANCHAY { get; set; }
        public string TENLOAI { get; set; }
        public string HINHANH { get; set; }
        public int? soluongdangco { get; set; }
        public string TENNCC { get; set; }
        public string DIACHI { get; set; }
        public string SODT { get; set; }
    }
}
