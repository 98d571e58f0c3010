/*
 * Runs the category API in memory through a shared WebApplicationFactory and checks its answers
 * over HTTP. Each request goes through GetAsync with an X-ApplicationId header, which defaults to
 * one application, and the body is parsed as JSON. The tests cover listing, search, sort, paging,
 * lookup by id and by code, separation between applications, the Swagger output and error status
 * codes.
 */
using Microsoft.AspNetCore.Mvc.Testing;
using Newtonsoft.Json.Linq;
using System.Net;
using Xunit;

namespace GALREVAN.PortalCategory.Apis.Tests
{
    public class PortalCategoriesTests
    {
        private const string List = "v1/portal/categories";
        /// <summary>
        /// The id lacks its final digit; the tests append 1, 3 or 4 to name a category.
        /// </summary>
        private const string Category = List + "/c0000000-0000-0000-0000-00000000000";
        /// <summary>
        /// Shared by all tests, so one test server is reused while each call still gets a new
        /// client.
        /// </summary>
        private static readonly WebApplicationFactory<Program> _factory = new WebApplicationFactory<Program>();

        private static async Task<(HttpStatusCode, JToken)> GetAsync(string path, string applicationId = "11111111-1111-1111-1111-111111111111")
        {
            var client = _factory.CreateClient();
            client.DefaultRequestHeaders.Add("X-ApplicationId", applicationId);
            var response = await client.GetAsync(path);
            // The body is parsed whatever the status, so any path requested must return a JSON
            // body or parsing throws.
            return (response.StatusCode, JToken.Parse(await response.Content.ReadAsStringAsync()));
        }

        // The codes, then for a page the count before paging.
        [Theory]
        [InlineData(List, "news,sport,world/3")]
        [InlineData(Category + "1/subcategories", "sport,world")]
        [InlineData("api/v1/portal/articles/a0000000-0000-0000-0000-000000000001/categories", "news,sport")]
        [InlineData(List + "?fullTextSearch=FOOT", "sport/1")]
        [InlineData(List + "?sort=-Name", "world,sport,news/3")]
        [InlineData(List + "?page=2&size=1", "sport/3")]
        [InlineData(List + "?filter={\"fullTextSearch\":\"world\"}", "world/1")]
        public async Task ListsAnswerPublishedCategories(string path, string expected)
        {
            var (_, body) = await GetAsync(path);
            var data = body["data"];
            // A bare array is joined as it stands; a paged object is read from its content field,
            // and its totalRecords is then appended after a slash.
            var codes = string.Join(",", (data as JArray ?? data["content"]).Select(c => c["code"]));
            Assert.Equal(expected, data is JArray ? codes : codes + "/" + data["totalRecords"]);
        }

        [Fact]
        public async Task CategoryById()
        {
            var (_, body) = await GetAsync(Category + "3");
            Assert.Equal("sport", (string)body["data"]["code"]);
        }

        [Fact]
        public async Task CategoryByCodeIsTheAskedApplications()
        {
            var (_, first) = await GetAsync(List + "/code/news");
            // The same code sent under a second application header must resolve to that
            // application's own category.
            var (_, second) = await GetAsync(List + "/code/news", "22222222-2222-2222-2222-222222222222");
            Assert.Equal("News", (string)first["data"]["name"]);
            Assert.Equal("Nouvelles", (string)second["data"]["name"]);
        }

        [Fact]
        public async Task SwaggerListsThePortalRoutes()
        {
            var (_, body) = await GetAsync("swagger/v1/swagger.json");
            Assert.NotNull(body["paths"]["/api/v{api-version}/portal/articles/{articleId}/categories"]);
            // Also checks that the Swagger UI page loads.
            Assert.True((await _factory.CreateClient().GetAsync("swagger/index.html")).IsSuccessStatusCode);
        }

        [Fact]
        public async Task ErrorPaths()
        {
            // Never published.
            Assert.Equal(HttpStatusCode.NotFound, (await GetAsync(Category + "4")).Item1);
            // A filter value that is not JSON must give 400.
            Assert.Equal(HttpStatusCode.BadRequest, (await GetAsync(List + "?filter=nope")).Item1);
        }
    }
}
