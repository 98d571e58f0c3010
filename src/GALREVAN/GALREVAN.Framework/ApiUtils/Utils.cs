/*
 * Reads a caller's application id from a request, either from the user's claim or from the
 * X-ApplicationId header, and maps objects between types with an AutoMapper configuration built on
 * each call.
 */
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
            // A missing claim gives a null value, and a missing or unparsable one leaves
            // ApplicationId at default(Guid) instead of throwing.
            Guid.TryParse(request.HttpContext.User.FindFirst("ApplicationId")?.Value, out var applicationId);
            return new RequestUser { ApplicationId = applicationId };
        }

        public Guid? GetApplicationId(HttpRequest request)
        {
            // A missing or malformed header gives null rather than an error.
            return Guid.TryParse(request.Headers["X-ApplicationId"], out var applicationId) ? applicationId : null;
        }
    }

    public static class AutoMapperUtils
    {
        public static TDestination AutoMap<TSource, TDestination>(TSource source)
        {
            // A collection maps through its element types.
            Func<Type, Type> element = type => type.IsGenericType ? type.GetGenericArguments()[0] : type;
            // For List<A> to List<B> the map is created from A to B, which AutoMapper applies to
            // each element. A null source returns default without building any configuration.
            return source == null ? default : new MapperConfiguration(c => c.CreateMap(element(typeof(TSource)), element(typeof(TDestination)))).CreateMapper().Map<TSource, TDestination>(source);
        }
    }
}
