/*
 * Carries one string property, filterdata, which stays null until it is assigned.
 */
namespace NRIApp.Roommates.Features.Post.Models
{
    public class Filterdata
    {
        public string filterdata { get; set; }
    }
}
