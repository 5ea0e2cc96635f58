/*
 * Refit declarations of the MyNeeds endpoints: fetching all of a user's ads, acting on one ad,
 * getting its receipt and responses, and removing it. Each ad is addressed in the path by its area
 * and id. Parameters that are not in the route, such as userpid, go into the query string.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using NRIApp.MyNeeds.Features.Models;
using Refit;

namespace NRIApp.MyNeeds.Features.Interfaces
{
    public interface IMyNeedsApi
    {
        [Get("/myneeds")]
        Task<MyNeedsData> GetMyNeeds(string userpid);

        /// <summary>enable, disable, mailreceipt or verifymail.</summary>
        [Post("/myneeds/{area}/{adid}/{action}")]
        Task<MyNeedMessage> Act(string area, string adid, string action, [Body] MyNeedRequest request);

        [Get("/myneeds/{area}/{adid}/receipt")]
        Task<MyNeedMessage> GetReceipt(string area, string adid, string userpid);

        [Get("/myneeds/{area}/{adid}/responses")]
        Task<List<string>> GetResponses(string area, string adid, string userpid);

        [Delete("/myneeds/{area}/{adid}")]
        Task Remove(string area, string adid, string userpid);
    }
}
