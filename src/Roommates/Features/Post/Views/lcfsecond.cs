namespace NRIApp.Roommates.Features.Post.Views
{
    /// <summary>What the roommate posting pages tell each other.</summary>
    public static class lcfsecond
    {
        /// <summary>1 once an ad's last step was passed; the description page sets it back to 0.</summary>
        public static int postscuccesbackbtn;
    }
}
