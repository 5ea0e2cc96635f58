/*
 * Describes for Refit the roommate server calls that one ad's screens use: fetch the ad, list the
 * report reasons, and post a response or a report, each as an RMContact.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using NRIApp.Roommates.Features.List.Models;
using Refit;

namespace NRIApp.Roommates.Features.List.Services
{
    public interface IRoommateApi
    {
        [Get("/roommates/{adid}")]
        Task<RMDetail> GetRoommate(string adid);

        [Post("/roommates/{adid}/responses")]
        Task Respond(string adid, [Body] RMContact contact);

        [Get("/roommates/reportreasons")]
        Task<List<RMReportReason>> GetReportReasons();

        [Post("/roommates/{adid}/reports")]
        Task Report(string adid, [Body] RMContact report);
    }
}
