// Stand-in for the PagedList package (not served here): just the members that SanPhamController
// and its list view call. Page N of size S holds items (N-1)*S+1 to N*S.
using System;
using System.Collections.Generic;
using System.Linq;

namespace PagedList
{
    public interface IPagedList<T> : IEnumerable<T>
    {
        int PageNumber { get; }
        int PageCount { get; }
    }

    public class PagedList<T> : List<T>, IPagedList<T>
    {
        public PagedList(IEnumerable<T> source, int pageNumber, int pageSize)
        {
            List<T> all = source.ToList();
            PageNumber = pageNumber;
            PageCount = (int)Math.Ceiling(all.Count / (double)pageSize);
            AddRange(all.Skip((pageNumber - 1) * pageSize).Take(pageSize));
        }

        public int PageNumber { get; private set; }
        public int PageCount { get; private set; }
    }

    public static class PagedListExtensions
    {
        public static IPagedList<T> ToPagedList<T>(this IEnumerable<T> source, int pageNumber, int pageSize)
        {
            return new PagedList<T>(source, pageNumber, pageSize);
        }
    }
}
