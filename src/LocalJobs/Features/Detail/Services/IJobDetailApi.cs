/*
 * Describes the server's job endpoints as a Refit interface: fetching an ad, the report reasons, a
 * company and a seeker's profile; posting a report or an application for an ad; and changing a
 * seeker's skill or experience. Route placeholders take the matching arguments, and JobNote goes
 * as the request body.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using NRIApp.LocalJobs.Features.Detail.Models;
using NRIApp.LocalJobs.Features.Jobseeker.Models;
using Refit;

namespace NRIApp.LocalJobs.Features.Detail.Services
{
    public interface IJobDetailApi
    {
        [Get("/jobs/ads/{adid}")]
        Task<JobAdDetail> GetAd(string adid);

        [Get("/jobs/reportreasons")]
        Task<List<ReportReason>> GetReportReasons();

        [Post("/jobs/ads/{adid}/reports")]
        Task Report(string adid, [Body] JobNote report);

        [Post("/jobs/ads/{adid}/applications")]
        Task Apply(string adid, [Body] JobNote application);

        [Get("/jobs/companies/{companyid}")]
        Task<CompanyData> GetCompany(string companyid);

        /// <summary>
        /// Returns the profile type from the Jobseeker feature rather than a type from this
        /// feature's models.
        /// </summary>
        [Get("/jobs/seekers/{userid}")]
        Task<Jobseekers_DATA> GetProfile(string userid);

        /// <summary>
        /// Both userid and skillid fill the route, so the note carries only the new values.
        /// </summary>
        [Put("/jobs/seekers/{userid}/skills/{skillid}")]
        Task ChangeSkill(string userid, string skillid, [Body] JobNote change);

        [Put("/jobs/seekers/{userid}/experiences/{expid}")]
        Task ChangeExperience(string userid, string expid, [Body] JobNote change);
    }
}
