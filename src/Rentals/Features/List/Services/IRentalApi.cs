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

        [Get("/rentals/categories")]
        Task<RTCategoryRowData> GetCategories();

        /// <summary>Keeps a new ad pending and sends a code to its mobile.</summary>
        [Post("/rentals/posts")]
        Task<RTLCF_Result> PostAd([Body] RTResponse ad);

        /// <summary>Publishes the pending ad when the code is right; refused (400) otherwise.</summary>
        [Post("/rentals/posts/{pinno}/verify")]
        Task VerifyPost(string pinno, [Body] RTResponse code);

        [Post("/rentals/posts/{pinno}/resend")]
        Task ResendCode(string pinno);

        [Post("/rentals/posts/{pinno}/mobile")]
        Task ChangeMobile(string pinno, [Body] RTResponse mobile);
    }
}
