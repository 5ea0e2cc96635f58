using System.Collections.Generic;
using System.Threading.Tasks;
using NRIApp.LocalService.Features.Models;
using Refit;

namespace NRIApp.LocalService.Features.Services
{
    public interface ILocalServiceApi
    {
        [Get("/localservice/categories")]
        Task<List<LS_Category>> GetCategories();

        /// <summary>One page of the businesses under the tags (comma separated) in a city.</summary>
        [Get("/localservice/listing")]
        Task<LS_Listing_Result> GetListing(string tagids, string cityurl, int page, string sort, bool opennow, int minmiles, int maxmiles);

        /// <summary>The service types of a category (or of the category of a service type).</summary>
        [Get("/localservice/servicetypes")]
        Task<List<LS_Leaftype>> GetServiceTypes(string tagid);

        /// <summary>Categories and service types whose name holds the keyword.</summary>
        [Get("/localservice/search")]
        Task<List<LS_Category>> Search(string keyword);
    }
}
