// The pages that the sign-in gate sends a signed-in user to whose registration is not complete,
// or who has no user id: each only says what the user must do (registration and social sign-in
// services are not part of this repository).
using Xamarin.Forms;

namespace NRIApp.Messages
{
    public class MessageRegistration : ContentPage
    {
        public MessageRegistration(string userAuthNo)
        {
            Title = "Registration";
            Content = new Label { Margin = 20, Text = "Please complete your registration (" + userAuthNo + ") to continue." };
        }
    }
}

namespace NRIApp.Popups
{
    public class ContinueNRI : ContentPage
    {
        public ContinueNRI()
        {
            Title = "Registration";
            Content = new Label { Margin = 20, Text = "Please register to continue." };
        }
    }
}

namespace NRIApp.MainPopup
{
    public class SocialLogin : ContentPage
    {
        public SocialLogin()
        {
            Title = "Sign in";
            Content = new Label { Margin = 20, Text = "Please sign in with your social account to continue." };
        }
    }
}
