/*
 * Signs a user in. The page collects an email and password, Refit posts them to the account API,
 * and on success the user's fields go into Application.Current.Properties and
 * Commonsettings.UserPid before the page pops itself. Required is the gate other code awaits
 * before acting for a user. It reads only the user_id key, so SignIn must keep writing that key
 * for the gate to pass afterwards.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using NRIApp.Helpers;
using Refit;
using Xamarin.Forms;

namespace NRIApp.AppStart
{
    /// <summary>
    /// Sign-in: the server checks the email and password; the signed-in user is kept in the app's
    /// Properties (the keys the pages' sign-in gates read) and the page goes back.
    /// </summary>
    public class Login1 : ContentPage
    {
        private readonly Entry txtemail = new Entry { Placeholder = "Email", Keyboard = Keyboard.Email };
        private readonly Entry txtpassword = new Entry { Placeholder = "Password", IsPassword = true };

        public Login1()
        {
            Title = "Sign in";
            var signin = new Button { Text = "Sign in" };
            signin.Clicked += SignIn;
            Content = new StackLayout { Padding = 20, Children = { txtemail, txtpassword, signin } };
        }

        /// <summary>True while a user is signed in; otherwise opens sign-in and returns false.</summary>
        public static async Task<bool> Required()
        {
            // Only the presence of the key counts. A stored null or empty id still passes.
            if (Application.Current.Properties.ContainsKey("user_id"))
                return true;
            // Required returns false as soon as the push completes, not when sign-in ends. Callers
            // must treat false as "not now" and stop; the result never reports the outcome of this
            // sign-in.
            await Application.Current.MainPage.Navigation.PushAsync(new Login1());
            return false;
        }

        private async void SignIn(object sender, EventArgs e)
        {
            // The email needs non-space text, but the password only needs to be non-empty, so a
            // password of spaces is sent as typed.
            if (string.IsNullOrWhiteSpace(txtemail.Text) || string.IsNullOrEmpty(txtpassword.Text))
            {
                await DisplayAlert(Title, "Please enter your email and password.", "OK");
                return;
            }
            LoginUser user;
            try
            {
                // The email is trimmed for the request and for the stored user_email, while the
                // password is sent unchanged.
                user = await RestService.For<IAccountApi>(Commonsettings.ApiBaseUrl).Login(new LoginRequest { email = txtemail.Text.Trim(), password = txtpassword.Text });
            }
            catch (ApiException ex) when (ex.StatusCode == HttpStatusCode.Unauthorized)
            {
                // Only a 401 reply is reported as bad credentials; no other exception is caught
                // here.
                await DisplayAlert(Title, "Invalid email or password.", "OK");
                return;
            }
            var properties = Application.Current.Properties;
            properties["Resetpassword"] = false;
            properties["Isregistered"] = user.registered;
            properties["IsRegLater"] = user.reglater;
            properties["User_Auth_No"] = user.authno;
            // user_id is the key Required checks, while UserPid is what the daycare calls send as
            // the user's id.
            properties["user_id"] = user.userid;
            properties["user_name"] = user.name;
            properties["user_email"] = txtemail.Text.Trim();
            Commonsettings.UserPid = user.userid;
            // Returns to the page that Required pushed this one over.
            await Navigation.PopAsync();
        }
    }
}
