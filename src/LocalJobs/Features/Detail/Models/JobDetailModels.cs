/*
 * Shapes of the job data that the job detail screens read and send: an ad with its skills, a
 * report reason that can be ticked, a company profile with its reviews, openings, salaries and
 * benefits, and one note type for outgoing requests.
 */
using System.Collections.Generic;
using NRIApp.Helpers;

namespace NRIApp.LocalJobs.Features.Detail.Models
{
    /// <summary>A job ad in full, as JobDetails shows it.</summary>
    public class JobAdDetail
    {
        public string adid { get; set; }
        public string title { get; set; }
        public string company { get; set; }
        public string companyid { get; set; }
        public string city { get; set; }
        public string salary { get; set; }
        public string experience { get; set; }
        public string employmenttype { get; set; }
        public string description { get; set; }
        /// <summary>
        /// Starts empty, so a blank ad, as JobDetailsVM holds before its load finishes, still has a
        /// skills list to bind.
        /// </summary>
        public List<JobSkill> skills { get; set; } = new List<JobSkill>();
    }

    public class JobSkill
    {
        public string skills { get; set; }
    }

    /// <summary>A reason to report an ad; the ticked one shows a check.</summary>
    public class ReportReason : BaseViewModel
    {
        /// <summary>
        /// Backs selected; the setter also raises checkimage so the bound check image changes with
        /// it.
        /// </summary>
        private bool _selected;

        public string reportlist { get; set; }
        /// <summary>
        /// JobDetailsVM ticks one reason at a time, and its Report sends the first ticked reason's
        /// reportlist.
        /// </summary>
        public bool selected { get => _selected; set { if (SetProperty(ref _selected, value)) OnPropertyChanged(nameof(checkimage)); } }
        public string checkimage => selected ? "CheckedGreen.png" : "CheckedGray.png";
    }

    /// <summary>A company's profile: reviews, openings (its job ads), salaries by role, benefits.</summary>
    public class CompanyData
    {
        public string companyid { get; set; }
        public string name { get; set; }
        /// <summary>
        /// Each list starts empty, so a blank CompanyData, as CompanyProfileVM holds before
        /// loading, binds without nulls.
        /// </summary>
        public List<CompanyReview> reviews { get; set; } = new List<CompanyReview>();
        public List<JobOpening> openings { get; set; } = new List<JobOpening>();
        public List<CompanySalary> salaries { get; set; } = new List<CompanySalary>();
        public List<CompanyBenefit> benefits { get; set; } = new List<CompanyBenefit>();
    }

    public class CompanyReview
    {
        public bool imgvisible { get; set; }
        public string photourl { get; set; }
        public bool imgnovisible { get; set; }
        public string imgtext { get; set; }
        public string contributor { get; set; }
        public string postedago { get; set; }
        public string rating { get; set; }
        public string description { get; set; }
    }

    public class JobOpening
    {
        /// <summary>
        /// Used by CompanyProfileVM both to open the ad's detail page and to apply for it.
        /// </summary>
        public string adid { get; set; }
        public bool jobopeningvisible { get; set; }
        public string jobrole { get; set; }
        public string address { get; set; }
        public string experience { get; set; }
        public string salary { get; set; }
        public string salarymode { get; set; }
    }

    public class CompanySalary
    {
        public string jobrole { get; set; }
        public string salary { get; set; }
        public string salarymode { get; set; }
    }

    public class CompanyBenefit
    {
        public string benefits { get; set; }
    }

    /// <summary>What the app sends about a job ad or a profile: a report's reason, an applicant, a changed skill or job.</summary>
    public class JobNote
    {
        public string reason { get; set; }
        public string userid { get; set; }
        /// <summary>
        /// An int, so it holds 0 whenever a note does not set it.
        /// </summary>
        public int years { get; set; }
        public string designation { get; set; }
    }
}
