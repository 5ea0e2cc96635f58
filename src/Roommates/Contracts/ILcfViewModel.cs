namespace NRIApp.Roommates.Contracts
{
    /// <summary>The view model of lcf, the choices step of a new roommate ad; App.IoCContainer resolves it.</summary>
    public interface ILcfViewModel
    {
    }
}
