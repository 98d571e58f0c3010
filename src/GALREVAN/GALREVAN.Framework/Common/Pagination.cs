/*
 * Holds one page of results with the total count before paging, and the search, sort and paging
 * inputs a query starts from: page 1, size 20.
 */
namespace GALREVAN.Framework.Common
{
    public class Pagination<T>
    {
        public IEnumerable<T> Content { get; set; }
        public int TotalRecords { get; set; }
        public int CurrentPage { get; set; }
        public int PageSize { get; set; }
    }

    public class BaseQueryModel
    {
        public string FullTextSearch { get; set; }
        public string Sort { get; set; }
        public int PageSize { get; set; } = 20;
        public int CurrentPage { get; set; } = 1;
    }
}
