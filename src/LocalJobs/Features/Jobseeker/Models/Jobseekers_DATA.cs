/*
 * Profile data that JobseekerVM loads and edits: a list of skills and a list of past jobs, each
 * row carrying the id used to change it at the server.
 */
using System.Collections.Generic;

namespace NRIApp.LocalJobs.Features.Jobseeker.Models
{
    /// <summary>A job seeker's profile: skills with years and rating, and work experience.</summary>
    public class Jobseekers_DATA
    {
        public List<SeekerSkill> skills { get; set; } = new List<SeekerSkill>();
        public List<SeekerExperience> experiences { get; set; } = new List<SeekerExperience>();
    }

    public class SeekerSkill
    {
        /// <summary>
        /// Sent with the user's id when this skill's years are changed.
        /// </summary>
        public string skillid { get; set; }
        public string skills { get; set; }
        public string yearsofexperience { get; set; }
        public string rating { get; set; }
    }

    public class SeekerExperience
    {
        /// <summary>
        /// Sent with the user's id when this job's designation is changed.
        /// </summary>
        public string expid { get; set; }
        public string jobcompany { get; set; }
        public string designation { get; set; }
        public string frmmonthname { get; set; }
    }
}
