// The back-end stand-in: an ASP.NET Core minimal API serving every route the app's ManageService
// calls, from an in-memory store loaded from seed.json. Business failures answer HTTP 200 with
// IsSuccess=false and a Turkish message, as the real service does.
using System.Text.Json;

namespace MiveniaApi
{
    public static class Program
    {
        public static void Main(string[] args) => Create(args).Run();

        /// <summary>The server, listening where --urls says, on a fresh store loaded from the seed file.</summary>
        public static WebApplication Create(string[] args, string seedFile = null)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.ClearProviders();
            builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
            var app = builder.Build();
            var store = Store.Load(seedFile ?? Path.Combine(AppContext.BaseDirectory, "seed.json"));
            Routes.Map(app, store);
            return app;
        }
    }

    /// <summary>The answer envelope every route uses.</summary>
    public record Envelope(bool IsSuccess, string Message, string ErrorMessage, string MessageDetail, object Data, int TotalCount)
    {
        public static Envelope Ok(object data, string message = "") =>
            new Envelope(true, message, "", "", data, data is System.Collections.ICollection c ? c.Count : 1);

        public static Envelope Fail(string message, object data = null) => new Envelope(false, message, message, message, data, 0);
    }
}
