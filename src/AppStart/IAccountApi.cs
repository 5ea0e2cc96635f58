/*
 * Declares the sign-in call, which Refit turns into a POST to /account/login. LoginRequest is sent
 * as the body and the reply is read into LoginUser.
 */
using System.Threading.Tasks;
using Refit;

namespace NRIApp.AppStart
{
    public interface IAccountApi
    {
        /// <summary>The user with this email and password; refused (401) otherwise.</summary>
        [Post("/account/login")]
        Task<LoginUser> Login([Body] LoginRequest request);
    }

    public class LoginRequest
    {
        public string email { get; set; }
        public string password { get; set; }
    }

    public class LoginUser
    {
        public string userid { get; set; }
        public string name { get; set; }
        /// <summary>
        /// Login1 copies registered and reglater into the app's Properties as Isregistered and
        /// IsRegLater.
        /// </summary>
        public bool registered { get; set; }
        public bool reglater { get; set; }
        public string authno { get; set; }
    }
}
