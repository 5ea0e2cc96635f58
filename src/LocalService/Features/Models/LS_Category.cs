namespace NRIApp.LocalService.Features.Models
{
    /// <summary>A Local Services category, as Home shows it.</summary>
    public class LS_Category
    {
        public string primarytagid { get; set; }
        public string primarytag { get; set; }
    }
}
