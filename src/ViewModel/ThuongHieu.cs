namespace DA_Web.ViewModel
{
    public class ThuongHieu
    {
        public int ID_LOAI { get; set; }
        public string TENLOAI { get; set; }
        public string HINHANH { get; set; }
        /// <summary>
        /// The number of products in the category. A category with none gives 0.
        /// </summary>
        public int SOSP { get; set; }
    }
}
