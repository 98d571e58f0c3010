/*
 * Answers portal category lookups from a list read once from Data/categories.json under the
 * application's base directory. Every public method starts from Published, which keeps one
 * application's categories that are inside their publishing window, then filters by id, code,
 * parent or article. List queries go through Page for search, sort and paging. Results come back
 * as already completed tasks, and a single lookup that matches nothing yields null.
 */
using GALREVAN.Framework.Common;
using GALREVAN.NewsMng.Business.Models;
using GALREVAN.NewsMng.Business.Models.ArticleObjectRelations;
using Newtonsoft.Json;

namespace GALREVAN.PortalNewsMng.Business
{
    public interface IPortalCategoryService
    {
        Task<Pagination<CategoryResponseModel>> GetPublishedCategoriesAsync(Guid applicationId, CategoryQueryModel query);
        Task<CategoryBaseModel> FindCategoryAsync(Guid applicationId, Guid categoryId);
        Task<IEnumerable<CategoryResponseModel>> GetCategoriesByArticleAsync(Guid applicationId, Guid articleId, ArticleObjectRelationQueryModel query);
        Task<CategoryBaseModel> FindCategoryByCodeAsync(Guid applicationId, string categoryCode);
        Task<IEnumerable<CategoryResponseModel>> GetSubCategoryAsync(Guid applicationId, Guid categoryId);
    }

    public class PortalCategoryService : IPortalCategoryService
    {
        /// <summary>
        /// Read when the service is constructed, so a missing or malformed file makes construction
        /// throw; nothing here changes the list afterwards.
        /// </summary>
        private readonly List<CategoryResponseModel> _categories = JsonConvert.DeserializeObject<List<CategoryResponseModel>>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data/categories.json")));

        private IEnumerable<CategoryResponseModel> Published(Guid applicationId)
        {
            // Taken once per call, so every category in the lazily evaluated query is tested
            // against the same instant.
            var now = DateTime.Now;
            // PublishOnDate must have passed. The start and end checks are negated so that, where
            // those dates are nullable, a null makes the comparison false and the category is
            // kept.
            return _categories.Where(c => c.ApplicationId == applicationId && c.PublishOnDate <= now && !(c.PublishStartDate > now) && !(c.PublishEndDate < now));
        }

        private static Pagination<CategoryResponseModel> Page(IEnumerable<CategoryResponseModel> categories, BaseQueryModel query)
        {
            var search = query.FullTextSearch;
            if (!string.IsNullOrEmpty(search))
            {
                // Matching is case-insensitive over code, name, display name and description, and
                // null fields are skipped, so FOOT matches any of them that contain foot.
                categories = categories.Where(c => new[] { c.Code, c.Name, c.DisplayName, c.Description }.Any(s => s?.Contains(search, StringComparison.OrdinalIgnoreCase) == true));
            }
            // Sort defaults to Order. A leading + or - only picks the direction, so -Name sorts by
            // Name descending.
            var sort = string.IsNullOrEmpty(query.Sort) ? "Order" : query.Sort.TrimStart('+', '-');
            // GetProperty needs the exact public property name, case included; any other name
            // throws ArgumentException.
            var property = typeof(CategoryResponseModel).GetProperty(sort) ?? throw new ArgumentException("Cannot sort by " + sort);
            // Materialized so that TotalRecords counts every match before Skip and Take cut the
            // page. With CurrentPage 2 and PageSize 1, one item is skipped and the next one is
            // returned. A page below 1 gives a negative skip, which Skip treats as zero.
            var found = (query.Sort?.StartsWith('-') == true ? categories.OrderByDescending(property.GetValue) : categories.OrderBy(property.GetValue)).ToList();
            return new Pagination<CategoryResponseModel>
            {
                Content = found.Skip((query.CurrentPage - 1) * query.PageSize).Take(query.PageSize),
                TotalRecords = found.Count,
                CurrentPage = query.CurrentPage,
                PageSize = query.PageSize
            };
        }

        public Task<Pagination<CategoryResponseModel>> GetPublishedCategoriesAsync(Guid applicationId, CategoryQueryModel query)
        {
            return Task.FromResult(Page(Published(applicationId), query));
        }

        public Task<CategoryBaseModel> FindCategoryAsync(Guid applicationId, Guid categoryId)
        {
            // Null when the id is unknown, unpublished or belongs to another application.
            return Task.FromResult<CategoryBaseModel>(Published(applicationId).FirstOrDefault(c => c.Id == categoryId));
        }

        public Task<IEnumerable<CategoryResponseModel>> GetCategoriesByArticleAsync(Guid applicationId, Guid articleId, ArticleObjectRelationQueryModel query)
        {
            // Only the page content is returned, so the total count is dropped here.
            return Task.FromResult(Page(Published(applicationId).Where(c => c.ArticleIds?.Contains(articleId) == true), query).Content);
        }

        public Task<CategoryBaseModel> FindCategoryByCodeAsync(Guid applicationId, string categoryCode)
        {
            // Codes compare with ordinal, case-sensitive equality.
            return Task.FromResult<CategoryBaseModel>(Published(applicationId).FirstOrDefault(c => c.Code == categoryCode));
        }

        public Task<IEnumerable<CategoryResponseModel>> GetSubCategoryAsync(Guid applicationId, Guid categoryId)
        {
            // Only direct children are returned, sorted by Order, with no search or paging.
            return Task.FromResult<IEnumerable<CategoryResponseModel>>(Published(applicationId).Where(c => c.ParentId == categoryId).OrderBy(c => c.Order).ToList());
        }
    }
}
