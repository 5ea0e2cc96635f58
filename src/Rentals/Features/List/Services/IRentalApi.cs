using System.Threading.Tasks;
using NRIApp.Rentals.Features.List.Models;
using NRIApp.Rentals.Features.Post.Models;
using Refit;

namespace NRIApp.Rentals.Features.List.Services
{
    public interface IRentalApi
    {
        /// <summary>One page of the rental ads in a city, of a property type and holding a keyword where given.</summary>
        [Get("/rentals")]
        Task<RentalsSearchList> GetRentals(string cityurl, int page, string sort, string type, string keyword);

        [Get("/rentals/{adid}")]
        Task<RTDetail> GetRental(string adid);

        [Post("/rentals/{adid}/responses")]
        Task<RTContactResult> Respond(string adid, [Body] RTContact contact);
    }
}
