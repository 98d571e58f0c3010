/*
 * Gives API controllers one way to run a handler and wrap its outcome. The request's user and
 * application id are read through the injected helper and passed to the handler, and its result, a
 * null or a thrown exception becomes a 200, 404 or 400 response carrying a ResponseObject.
 */
using GALREVAN.Framework.ApiUtils.Responses;
using GALREVAN.Framework.ApiUtils.Utils;
using Microsoft.AspNetCore.Mvc;

namespace GALREVAN.Framework.ApiUtils.Controllers
{
    public abstract class ApiControllerBase : ControllerBase
    {
        private readonly IHttpRequestHelper _httpRequestHelper;
        private readonly ILogger _logger;

        protected ApiControllerBase(IHttpRequestHelper httpRequestHelper, ILogger logger)
        {
            _httpRequestHelper = httpRequestHelper;
            _logger = logger;
        }

        /// <summary>
        /// A null result gives 404, a check that can never hold for a non-nullable value type T.
        /// Reading the user and application id happens inside the try, so failures there are logged
        /// and answered with 400 just like handler errors.
        /// </summary>
        protected async Task<IActionResult> ExecuteFunction<T>(Func<RequestUser, Guid?, Task<T>> function)
        {
            try
            {
                var data = await function(_httpRequestHelper.GetUser(Request), _httpRequestHelper.GetApplicationId(Request));
                if (data == null)
                {
                    return NotFound(new ResponseObject<T> { Message = "Not found" });
                }
                return Ok(new ResponseObject<T> { Data = data });
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, ex.Message);
                return BadRequest(new ResponseObject<T> { Message = ex.Message });
            }
        }
    }
}
