using GALREVAN.Framework.Common;
using GALREVAN.NewsMng.Business.Models;
using GALREVAN.NewsMng.Business.Models.ArticleObjectRelations;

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
}
