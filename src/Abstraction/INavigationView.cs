namespace NRIApp.Abstraction
{
    /// <summary>The platform's navigation: InitHome shows the home screen of the user.</summary>
    public interface INavigationView
    {
        void InitHome(string userid);
    }
}
