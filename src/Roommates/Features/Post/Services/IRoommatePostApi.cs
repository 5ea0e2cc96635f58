using System.Threading.Tasks;
using NRIApp.Roommates.Features.Post.Models;
using Refit;

namespace NRIApp.Roommates.Features.Post.Services
{
    public interface IRoommatePostApi
    {
        [Get("/roommates/categories")]
        Task<CategoryRowData> GetCategories();

        [Get("/roommates/lcflists")]
        Task<LcfLists> GetLcfLists();

        /// <summary>Keeps the new ad's choices (not yet listed) and answers its id.</summary>
        [Post("/roommates/posts")]
        Task<PostFirst_Result> PostChoices([Body] Postfirst post);

        /// <summary>Adds the title and description and lists the ad.</summary>
        [Post("/roommates/posts/{adid}/description")]
        Task<PostFirst_Result> PostDescription(int adid, [Body] Postfirst post);
    }
}
