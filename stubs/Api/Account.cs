namespace Api
{
    public class User
    {
        public string userid { get; set; }
        public string name { get; set; }
        public string email { get; set; }
        public string password { get; set; }
        /// <summary>Whether the user finished registering, or chose to finish it later.</summary>
        public bool registered { get; set; }
        public bool reglater { get; set; }
        public string authno { get; set; }
        public string cityurl { get; set; }
        /// <summary>The resumes the user saved.</summary>
        public List<string> savedresumes { get; set; } = new List<string>();
        public SeekerProfile seekerprofile { get; set; } = new SeekerProfile();
        /// <summary>The company the user posts job ads for, if any.</summary>
        public string companyid { get; set; }
    }

    public class LoginRequest
    {
        public string email { get; set; }
        public string password { get; set; }
    }

    /// <summary>Sign-in: a plain stand-in over the seed's users (no tokens, no sessions).</summary>
    public static class Account
    {
        public static void MapAccount(this WebApplication app, Seed seed)
        {
            app.MapPost("/account/login", (LoginRequest request) =>
            {
                var user = seed.users.FirstOrDefault(u => string.Equals(u.email, request.email?.Trim(), StringComparison.OrdinalIgnoreCase) && u.password == request.password);
                if (user == null)
                    return Results.Unauthorized();
                app.Logger.LogInformation("User {userid} signed in", user.userid);
                return Results.Ok(new { user.userid, user.name, user.registered, user.reglater, user.authno });
            });
        }
    }
}
