using System;
using System.Configuration;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using DA_Web.Stubs;

namespace DA_Web.Models
{
    public class dbQL_TRANGSUCDataContext : DataContext
    {
        /// <summary>
        /// Shared by every context, so the attribute mapping is read once per type rather than once
        /// per context.
        /// </summary>
        static MappingSource mappingSource = new AttributeMappingSource();

        /// <summary>
        /// If the QL_TRANGSUCConnectionString entry is missing from config, this throws
        /// NullReferenceException.
        /// </summary>
        public dbQL_TRANGSUCDataContext()
            : base(new MariaDbConnection(ConfigurationManager.ConnectionStrings["QL_TRANGSUCConnectionString"].ConnectionString), mappingSource)
        {
        }

        public Table<SANPHAM> SANPHAMs { get { return GetTable<SANPHAM>(); } }
        public Table<LOAISANPHAM> LOAISANPHAMs { get { return GetTable<LOAISANPHAM>(); } }
        public Table<NHACUNGCAP> NHACUNGCAPs { get { return GetTable<NHACUNGCAP>(); } }
        public Table<KHACHHANG> KHACHHANGs { get { return GetTable<KHACHHANG>(); } }
    }

    [Table(Name = "SANPHAM")]
    public class SANPHAM
    {
        /// <summary>
        /// The database assigns the id. On insert it is written back to the object, and the tests
        /// rely on that.
        /// </summary>
        [Column(IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.OnInsert)] public int ID_SANPHAM { get; set; }
        [Column] public string TEN_SANPHAM { get; set; }
        [Column] public double? DONGIA { get; set; }
        [Column] public string MOTA { get; set; }
        [Column] public DateTime? NGAYNHAP { get; set; }
        [Column] public int? SOLUONGTON { get; set; }
        /// <summary>
        /// These are not nullable, so ID_LOAI and ID_NCC are sent as 0 when left unset.
        /// </summary>
        [Column] public int ID_LOAI { get; set; }
        [Column] public int ID_NCC { get; set; }
        [Column] public string ANHBIA { get; set; }
        /// <summary>
        /// Nullable, so a NULL in the database reads back as null, not false.
        /// </summary>
        [Column] public bool? BANCHAY { get; set; }
    }

    [Table(Name = "LOAISANPHAM")]
    public class LOAISANPHAM
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.OnInsert)] public int ID_LOAI { get; set; }
        [Column] public string TENLOAI { get; set; }
        [Column] public string HINHANH { get; set; }
    }

    [Table(Name = "NHACUNGCAP")]
    public class NHACUNGCAP
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.OnInsert)] public int ID_NCC { get; set; }
        [Column] public string TENNCC { get; set; }
        [Column] public string DIACHI { get; set; }
        [Column] public string SODT { get; set; }
    }

    [Table(Name = "KHACHHANG")]
    public class KHACHHANG
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true, AutoSync = AutoSync.OnInsert)] public int ID_KH { get; set; }
        [Column] public string HOTEN { get; set; }
        [Column] public string TAIKHOAN { get; set; }
        [Column] public string MATKHAU { get; set; }
        [Column] public string EMAIL { get; set; }
        [Column] public string DIACHI { get; set; }
        [Column] public string SODT { get; set; }
        [Column] public bool? GIOITINH { get; set; }
        [Column] public DateTime? NGAYSINH { get; set; }
    }
}
