using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Http;
using DA_Web.Models;
using Xunit;

// The paging test counts every product, so tests don't run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DA_Web.Tests
{
    // The running site (start.sh) and the database behind it.
    static class Site
    {
        public static HttpClient Client()
        {
            // With auto-redirect off, tests see the 302 and its Location. Each client has its own
            // cookies, and so its own session.
            var handler = new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() };
            return new HttpClient(handler) { BaseAddress = new Uri(ConfigurationManager.AppSettings["BaseUrl"]) };
        }

        public static string Get(HttpClient client, string url)
        {
            // HTML-decoded, so tests can match Vietnamese text and quotes as typed.
            return WebUtility.HtmlDecode(client.GetStringAsync(url).Result);
        }

        /// <summary>
        /// pairs alternates name and value. An odd count throws IndexOutOfRangeException.
        /// </summary>
        public static HttpResponseMessage Post(HttpClient client, string url, params string[] pairs)
        {
            var form = new List<KeyValuePair<string, string>>();
            for (int i = 0; i < pairs.Length; i += 2)
            {
                form.Add(new KeyValuePair<string, string>(pairs[i], pairs[i + 1]));
            }
            return client.PostAsync(url, new FormUrlEncodedContent(form)).Result;
        }

        public static string Body(HttpResponseMessage response)
        {
            return WebUtility.HtmlDecode(response.Content.ReadAsStringAsync().Result);
        }

        public static string Name(string prefix)
        {
            // Ten hex digits of a fresh GUID keep names unique across runs on the same database.
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        public static SANPHAM Product(string name, int idLoai = 1, double dongia = 120000)
        {
            var db = new dbQL_TRANGSUCDataContext();
            var sp = new SANPHAM { TEN_SANPHAM = name, DONGIA = dongia, MOTA = "Mô tả", NGAYNHAP = DateTime.Now, SOLUONGTON = 3, ID_LOAI = idLoai, ID_NCC = 1, ANHBIA = "a.jpg", BANCHAY = false };
            db.SANPHAMs.InsertOnSubmit(sp);
            // After SubmitChanges, sp holds the ID_SANPHAM the database assigned.
            db.SubmitChanges();
            return sp;
        }

        public static LOAISANPHAM Category(string name)
        {
            var db = new dbQL_TRANGSUCDataContext();
            var loai = new LOAISANPHAM { TENLOAI = name, HINHANH = "loai.jpg" };
            db.LOAISANPHAMs.InsertOnSubmit(loai);
            db.SubmitChanges();
            return loai;
        }

        public static SANPHAM Stored(string name)
        {
            // Gives null when absent, and throws if two products share the name.
            return new dbQL_TRANGSUCDataContext().SANPHAMs.SingleOrDefault(m => m.TEN_SANPHAM == name);
        }
    }
}
