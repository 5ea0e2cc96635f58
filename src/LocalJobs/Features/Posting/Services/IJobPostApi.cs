/*
 * Refit generates the client for this interface; each method sends a GET or POST to its relative
 * path and turns the JSON reply into its return type.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using NRIApp.LocalJobs.Features.Posting.Models;
using Refit;

namespace NRIApp.LocalJobs.Features.Posting.Services
{
    public interface IJobPostApi
    {
        /// <summary>The cities whose name starts with the keyword (all of them for none).</summary>
        [Get("/jobs/cities")]
        Task<List<JobCity>> GetCities(string keyword);

        [Get("/jobs/salarymodes")]
        Task<List<string>> GetSalaryModes();

        [Get("/jobs/daycosts")]
        Task<List<JobChoice>> GetDayCosts();

        [Get("/jobs/resumepackages")]
        Task<List<JobChoice>> GetResumePackages();

        /// <summary>
        /// [Body] makes Refit serialize the ad as the request body.
        /// </summary>
        [Post("/jobs/ads")]
        Task<JobAd> PostAd([Body] JobAd ad);
    }
}
