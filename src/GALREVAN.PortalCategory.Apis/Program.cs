/*
 * Builds and runs the web host for the category API. It registers controllers, API versioning, the
 * request helper and the category service, then maps the controller routes. The Swagger document
 * and UI are enabled only when the environment is Development.
 */
using GALREVAN.Framework.ApiUtils.Utils;
using GALREVAN.PortalNewsMng.Business;

internal class Program
{
    private static void Main(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);

        // Add services to the container.

        builder.Services.AddControllers();
        builder.Services.AddApiVersioning();
        // Both services are singletons, so a single instance of each is shared by every request
        // and every controller.
        builder.Services.AddSingleton<IHttpRequestHelper, HttpRequestHelper>();
        builder.Services.AddSingleton<IPortalCategoryService, PortalCategoryService>();
        // Learn more about configuring Swagger/OpenAPI at https://aka.ms/aspnetcore/swashbuckle
        builder.Services.AddEndpointsApiExplorer();
        builder.Services.AddSwaggerGen();

        var app = builder.Build();

        // Configure the HTTP request pipeline.
        if (app.Environment.IsDevelopment())
        {
            app.UseSwagger();
            app.UseSwaggerUI();
        }

        app.UseHttpsRedirection();

        // Authorization middleware is added after the HTTPS redirection step and before
        // MapControllers, so it runs ahead of the controller endpoints.
        app.UseAuthorization();

        app.MapControllers();

        app.Run();

    }
}
