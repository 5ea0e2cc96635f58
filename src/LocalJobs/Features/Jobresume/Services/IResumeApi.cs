using System.Collections.Generic;
using System.Threading.Tasks;
using NRIApp.LocalJobs.Features.Jobresume.Models;
using Refit;

namespace NRIApp.LocalJobs.Features.Jobresume.Services
{
    public interface IResumeApi
    {
        [Get("/jobs/industries")]
        Task<List<string>> GetIndustries();

        /// <summary>One page of a city's resumes, holding a keyword, of an industry, within an experience range, or those a user saved.</summary>
        [Get("/jobs/resumes")]
        Task<ResumeList> GetResumes(string cityurl, int page, string keyword, string industry, int? minexp, int? maxexp, string saveduser);

        [Get("/jobs/resumes/{resumeid}")]
        Task<ResumeDetailData> GetResume(string resumeid);

        [Get("/jobs/resumes/{resumeid}/likes")]
        Task<List<ResumeItem>> GetLikes(string resumeid);

        [Post("/jobs/resumes/{resumeid}/messages")]
        Task SendMessage(string resumeid, [Body] QuickMessage message);
    }
}
