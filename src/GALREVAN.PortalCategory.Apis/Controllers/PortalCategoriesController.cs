/*
 * Serves read-only HTTP endpoints for portal categories: listing with paging, lookup by id or
 * code, the categories of an article, and the subcategories of a category. Each action hands its
 * work to the base class's ExecuteFunction as a lambda that receives the current user and an
 * optional application id. The lambda uses that application id, or else the user's, to scope the
 * call to IPortalCategoryService. The list endpoints first build a query object from a JSON filter
 * plus the page, size and sort parameters. Results are returned either as the service gives them
 * or after mapping with AutoMapperUtils.
 */
using GALREVAN.PortalNewsMng.Business;
using GALREVAN.Framework.ApiUtils.Controllers;
using GALREVAN.Framework.ApiUtils.Responses;
using GALREVAN.Framework.ApiUtils.Utils;
using GALREVAN.Framework.Common;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GALREVAN.PortalCategory.Apis.Controllers
{
/// <summary>
/// The two Route attributes expose every action under two prefixes, one with a leading "api/" and
/// one without, each with the API version in the path.
/// </summary>
[ApiVersion("1.0")]
    [Route("v{api-version:apiVersion}/portal")]
    [Route("api/v{api-version:apiVersion}/portal")]
    [ApiController]
    public class PortalCategoriesController : ApiControllerBase
    {
        /// <summary>
        /// Injected per controller instance; Program registers the implementation as a singleton,
        /// so all requests share one service object.
        /// </summary>
        private readonly IPortalCategoryService _portalCategoryService;

        /// <summary>
        /// The request helper and logger are only passed on to ApiControllerBase; this class itself
        /// uses only the category service.
        /// </summary>
        public PortalCategoriesController(IPortalCategoryService portalCategoryService, IHttpRequestHelper httpRequestHelper, ILogger<PortalCategoriesController> logger) : base(httpRequestHelper, logger)
        {
            _portalCategoryService = portalCategoryService;
        }

        /// <summary>
        /// The category list takes its filter as a JSON string in the query string, with explicit
        /// page, size, sort and full-text parameters layered on top.
        /// </summary>
        [HttpGet("categories")]
        [ProducesResponseType(typeof(ResponsePagination< GALREVAN.PortalArticle.Apis.CategoryBasicModel>), StatusCodes.Status200OK)]
        public virtual async Task<IActionResult> GetAll(
            [FromQuery] string fullTextSearch,
            [FromQuery] int page = 1,
            [FromQuery] int size = 20,
            [FromQuery] string sort = "",
            [FromQuery] string filter = "{ }"
           )
        {
            return await ExecuteFunction<Pagination<GALREVAN.NewsMng.Business.Models.CategoryResponseModel>>(async (user, appId) =>
            {
                // An application id supplied through ExecuteFunction takes precedence, and the
                // user's ApplicationId is the fallback when it is null.
                var applicationid = appId ?? user.ApplicationId;
                // The default filter "{ }" deserializes to a query object with default values, so
                // callers can omit the filter entirely.
                var query = JsonConvert.DeserializeObject<GALREVAN.NewsMng.Business.Models.CategoryQueryModel>(filter);

                // These assignments overwrite any Sort, PageSize or CurrentPage sent inside the
                // filter JSON; for example, filter {"PageSize":50} with no size parameter still
                // ends up with PageSize 20.
                query.Sort = sort;
                query.PageSize = size;
                query.CurrentPage = page;
                // FullTextSearch is only overwritten when the parameter is non-empty, so a value
                // given in the filter JSON survives when the parameter is absent.
                if (!string.IsNullOrEmpty(fullTextSearch))
                {
                    query.FullTextSearch = fullTextSearch;
                }

                return await _portalCategoryService.GetPublishedCategoriesAsync(applicationid, query);
                
            });
        }

        [HttpGet("categories/{categoryId}")]
        [ProducesResponseType(typeof(ResponseObject<GALREVAN.PortalArticle.Apis.CategoryBasicModel>), StatusCodes.Status200OK)]
        public virtual async Task<IActionResult> GetById(Guid categoryId)
        {
            return await ExecuteFunction<GALREVAN.NewsMng.Business.Models.CategoryResponseModel>(async (u, appId) =>
            {
                var applicationId = appId ?? u.ApplicationId;
                // The service result is a CategoryBaseModel and is mapped to the response model
                // before being returned.
                var res = await _portalCategoryService.FindCategoryAsync(applicationId, categoryId);
                return AutoMapperUtils.AutoMap<GALREVAN.NewsMng.Business.Models.CategoryBaseModel, GALREVAN.NewsMng.Business.Models.CategoryResponseModel>(res);
            });
        }

        /// <summary>
        /// Builds the query exactly as GetAll does, but uses an article-relation query model and
        /// returns a plain enumerable rather than a Pagination wrapper, even though the paging
        /// values are still passed to the service.
        /// </summary>
        [HttpGet("articles/{articleId}/categories")]
        [ProducesResponseType(typeof(ResponseObject<GALREVAN.PortalArticle.Apis.CategoryBasicModel>), StatusCodes.Status200OK)]
        public virtual async Task<IActionResult> GetByArticleId(Guid articleId,
            [FromQuery] string fullTextSearch,
            [FromQuery] int page = 1,
            [FromQuery] int size = 20,
            [FromQuery] string sort = "",
            [FromQuery] string filter = "{ }"
           )
        {
            return await ExecuteFunction<IEnumerable<GALREVAN.NewsMng.Business.Models.CategoryResponseModel>>(async (user, appId) =>
            {
                var applicationid = appId ?? user.ApplicationId;
                var query = JsonConvert.DeserializeObject<GALREVAN.NewsMng.Business.Models.ArticleObjectRelations.ArticleObjectRelationQueryModel>(filter);

                query.Sort = sort;
                query.PageSize = size;
                query.CurrentPage = page;
                if (!string.IsNullOrEmpty(fullTextSearch))
                {
                    query.FullTextSearch = fullTextSearch;
                }

                return await _portalCategoryService.GetCategoriesByArticleAsync(applicationid, articleId,query);

            });
        }

        [HttpGet("categories/code/{categoryCode}")]
        [ProducesResponseType(typeof(ResponseObject< GALREVAN.PortalArticle.Apis.CategoryBasicModel>), StatusCodes.Status200OK)]
        public virtual async Task<IActionResult> GetCategoryByCode(string categoryCode)
        {
            return await ExecuteFunction<GALREVAN.NewsMng.Business.Models.CategoryResponseModel>(async (u, appId) =>
            {
                var applicationId = appId ?? u.ApplicationId;
                // The category is looked up by its code string within the resolved application,
                // then mapped as in GetById.
                var res = await _portalCategoryService.FindCategoryByCodeAsync(applicationId, categoryCode);
                return AutoMapperUtils.AutoMap<GALREVAN.NewsMng.Business.Models.CategoryBaseModel, GALREVAN.NewsMng.Business.Models.CategoryResponseModel>(res);
            });
        }
        [HttpGet("categories/{categoryId}/subcategories")]
        [ProducesResponseType(typeof(ResponseObject<IEnumerable<GALREVAN.PortalArticle.Apis.CategoryBasicModel>>), StatusCodes.Status200OK)]
        public virtual async Task<IActionResult> GetSubCategory(Guid categoryId)
        {
            // Unlike the other actions, this one converts the service's response models into the
            // API's own CategoryBasicModel list before returning them.
            return await ExecuteFunction<List< GALREVAN.PortalArticle.Apis.CategoryBasicModel>>(async (user, appId) =>
            {
                var applicationId = appId ?? user.ApplicationId;
                var responseData = await _portalCategoryService.GetSubCategoryAsync(applicationId, categoryId);
                return AutoMapperUtils.AutoMap<IEnumerable<GALREVAN.NewsMng.Business.Models.CategoryResponseModel>, List< GALREVAN.PortalArticle.Apis.CategoryBasicModel>>(responseData);
            });
        }

    }
}
