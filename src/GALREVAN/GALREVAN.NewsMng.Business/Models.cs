/*
 * The category models extend CategoryBasicModel with the owning application, an optional parent
 * and the linked article ids. The query models add nothing to the base search, sort and paging
 * fields.
 */
using GALREVAN.Framework.Common;
using GALREVAN.PortalArticle.Apis;

namespace GALREVAN.NewsMng.Business.Models
{
    public class CategoryBaseModel : CategoryBasicModel
    {
        public Guid ApplicationId { get; set; }
        public Guid? ParentId { get; set; }
        public List<Guid> ArticleIds { get; set; }
    }

    public class CategoryResponseModel : CategoryBaseModel
    {
    }

    public class CategoryQueryModel : BaseQueryModel
    {
    }
}

namespace GALREVAN.NewsMng.Business.Models.ArticleObjectRelations
{
    public class ArticleObjectRelationQueryModel : BaseQueryModel
    {
    }
}
