using System.Collections.Generic;
using System.Threading.Tasks;
using NRIApp.DayCare.Features.List.Models;
using NRIApp.DayCare.Features.Post.Models;
using Refit;

namespace NRIApp.DayCare.Services
{
    public interface IDaycareApi
    {
        [Get("/daycare/categories")]
        Task<List<DC_CategoryList>> GetCategories();

        /// <summary>One page of the providers of a city (or within 30 miles of it), filtered, searched, sorted, or those the user shortlisted.</summary>
        [Get("/daycare")]
        Task<DaycarePage> GetListings(string cityurl, int page, string sort, string category, string caretype, string keyword, string userpid, bool saved, bool miles);

        [Post("/daycare/{id}/hide")]
        Task HideFeatured(string id, [Body] DaycareUserRequest request);

        [Get("/daycare/{id}")]
        Task<CareDetailModel> GetDetail(string id);

        [Post("/daycare/{id}/shortlist")]
        Task<ShortlistResult> Shortlist(string id, [Body] DaycareUserRequest request);

        [Post("/daycare/{id}/reviews/{reviewid}/comments")]
        Task CommentReview(string id, string reviewid, [Body] DaycareUserRequest request);
    }
}
