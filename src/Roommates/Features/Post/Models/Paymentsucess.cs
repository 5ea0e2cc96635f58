/*
 * Carries one string, resultinformation, which stays null until it is assigned.
 */
namespace NRIApp.Roommates.Features.Post.Models
{
    public class Paymentsucess
    {
        public string resultinformation { get; set; }
    }
}
