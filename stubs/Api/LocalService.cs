namespace Api
{
    public class LsCategory
    {
        public string primarytagid { get; set; }
        public string primarytag { get; set; }
    }

    /// <summary>Local Services: categories and the businesses listed under them.</summary>
    public static class LocalService
    {
        public static void MapLocalService(this WebApplication app, Seed seed)
        {
            app.MapGet("/localservice/categories", () =>
                seed.lscategories.OrderBy(c => c.primarytag, StringComparer.OrdinalIgnoreCase));
        }
    }
}
