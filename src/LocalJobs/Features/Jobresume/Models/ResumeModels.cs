/*
 * Plain data shapes for the resume feature. ResumeList carries one page of ResumeItem cards plus a
 * total count. ResumeDetailData holds a full resume with its skills, ratings, past jobs and
 * similar resumes. QuickMessage is the body posted to a candidate. The listing view model pages
 * through ResumeItem values, and the detail view model shows ResumeDetailData, whose likes fill
 * the similar-resume list until all of them are fetched.
 */
using System.Collections.Generic;

namespace NRIApp.LocalJobs.Features.Jobresume.Models
{
    /// <summary>A resume as the listing's card shows it; the flags say which of its buttons show.</summary>
    public class ResumeItem
    {
        /// <summary>
        /// Key handed to the detail page through ResumeDetailVM.Resumeid and placed in each
        /// per-resume API path.
        /// </summary>
        public string resumeid { get; set; }
        public string Rolename { get; set; }
        public string Name { get; set; }
        public string Photo { get; set; }
        public string Experience { get; set; }
        public string City { get; set; }
        public string Education { get; set; }
        public string Industry { get; set; }
        public string Skills { get; set; }
        public bool experiencevisible { get; set; }
        public bool educationvisible { get; set; }
        public bool industryvisible { get; set; }
        public bool skillsvisible { get; set; }
        public bool profilevisible { get; set; }
        public bool downloadvisible { get; set; }
        /// <summary>
        /// Address opened by the listing's download command; it goes to new Uri, so a value that
        /// isn't an absolute address throws there.
        /// </summary>
        public string cvurl { get; set; }
    }

    public class ResumeList
    {
        /// <summary>
        /// Count of all matching resumes across pages; the listing keeps asking for pages while it
        /// holds fewer items than this.
        /// </summary>
        public int total { get; set; }
        public List<ResumeItem> resumes { get; set; }
    }

    /// <summary>A resume in full, as ResumeDetail shows it.</summary>
    public class ResumeDetailData
    {
        public string resumeid { get; set; }
        public string Rolename { get; set; }
        public string Name { get; set; }
        public string Photo { get; set; }
        public string phone { get; set; }
        public string Experience { get; set; }
        /// <summary>
        /// The lists start empty, so the detail page's bindings have something to show before the
        /// first answer arrives.
        /// </summary>
        public List<string> tags { get; set; } = new List<string>();
        public List<string> skills { get; set; } = new List<string>();
        public List<string> fullskills { get; set; } = new List<string>();
        public List<ResumeSkillRating> skillratings { get; set; } = new List<ResumeSkillRating>();
        public List<ResumeExperience> experiences { get; set; } = new List<ResumeExperience>();
        /// <summary>Similar resumes: the first few, or all of them once asked for.</summary>
        public List<ResumeItem> likes { get; set; } = new List<ResumeItem>();
    }

    /// <summary>A skill with its years and a rating out of 10, drawn as ten star images.</summary>
    public class ResumeSkillRating
    {
        public string skills { get; set; }
        public string yearsofexperience { get; set; }
        public string rating { get; set; }
        public string rating1 { get; set; }
        public string rating2 { get; set; }
        public string rating3 { get; set; }
        public string rating4 { get; set; }
        public string rating5 { get; set; }
        public string rating6 { get; set; }
        public string rating7 { get; set; }
        public string rating8 { get; set; }
        public string rating9 { get; set; }
        public string rating10 { get; set; }
        public bool empskillsvisble { get; set; }
        public bool yoevisible { get; set; }
    }

    public class ResumeExperience
    {
        public string fromyeartext { get; set; }
        public string jobcompany { get; set; }
        public string designation { get; set; }
        public string description { get; set; }
    }

    public class QuickMessage
    {
        public string message { get; set; }
        /// <summary>
        /// Sender's address when signed in; the popup leaves it null otherwise.
        /// </summary>
        public string email { get; set; }
    }
}
