using AutoMapper;

namespace GALREVAN.Framework.ApiUtils.Utils
{
    public class RequestUser
    {
        public Guid ApplicationId { get; set; }
    }

    public interface IHttpRequestHelper
    {
        RequestUser GetUser(HttpRequest request);
        Guid? GetApplicationId(HttpRequest request);
    }

    public class HttpRequestHelper : IHttpRequestHelper
    {
        public RequestUser GetUser(HttpRequest request)
        {
            Guid.TryParse(request.HttpContext.User.FindFirst("ApplicationId")?.Value, out var applicationId);
            return new RequestUser { ApplicationId = applicationId };
        }

        public Guid? GetApplicationId(HttpRequest request)
        {
            return Guid.TryParse(request.Headers["X-ApplicationId"], out var applicationId) ? applicationId : null;
        }
    }

    public static class AutoMapperUtils
    {
        // A collection maps through its element types.
        private static Type ElementType(Type type)
        {
            return type.IsGenericType ? type.GetGenericArguments()[0] : type;
        }

        public static TDestination AutoMap<TSource, TDestination>(TSource source)
        {
            return source == null ? default : new MapperConfiguration(c => c.CreateMap(ElementType(typeof(TSource)), ElementType(typeof(TDestination)))).CreateMapper().Map<TSource, TDestination>(source);
        }
    }
}
