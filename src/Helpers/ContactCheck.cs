using NRIApp.Behaviors;

namespace NRIApp.Helpers
{
    /// <summary>The checks the app's forms make of who writes: a name, a valid email, a 10 digit phone number.</summary>
    public static class ContactCheck
    {
        /// <summary>What is wrong with the name, email and phone, or null when they can be sent.</summary>
        public static string Problem(string name, string email, string phone)
        {
            if (string.IsNullOrWhiteSpace(name))
                return "Please enter your name.";
            if (string.IsNullOrWhiteSpace(email))
                return "Please enter your email.";
            if (!EmailValidatorBehavior.IsValidEmail(email))
                return "Please enter a valid email.";
            if (string.IsNullOrEmpty(phone) || phone.Length != 10)
                return "Please enter a 10 digit phone number.";
            return null;
        }
    }
}
