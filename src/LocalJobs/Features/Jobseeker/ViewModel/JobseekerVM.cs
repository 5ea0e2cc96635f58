/*
 * Shows the signed-in seeker's profile and lets them edit a skill's years or a job's designation.
 * Each edit prompts, sends one change to the server and then reloads the whole profile, so
 * afterwards the screen shows the server's copy.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using NRIApp.Helpers;
using NRIApp.LocalJobs.Features.Detail.Models;
using NRIApp.LocalJobs.Features.Detail.Services;
using NRIApp.LocalJobs.Features.Jobseeker.Models;
using Refit;
using Xamarin.Forms;

namespace NRIApp.LocalJobs.Features.Jobseeker.ViewModel
{
    /// <summary>Jobseekerprofile: the signed-in seeker's skills and experience, each changed at the server.</summary>
    public class JobseekerVM : BaseViewModel
    {
        private Jobseekers_DATA _profile;

        public Jobseekers_DATA Profile { get => _profile; set => SetProperty(ref _profile, value); }
        public ICommand editskillstap { get; }
        public ICommand editexperiencetap { get; }

        public JobseekerVM(Jobseekers_DATA profile)
        {
            // The passed profile shows at once; the Load started at the end of the constructor
            // replaces it with the server's copy.
            _profile = profile;
            editskillstap = new Command<SeekerSkill>(async skill =>
            {
                var years = await Application.Current.MainPage.DisplayPromptAsync(skill.skills, "Years of experience", keyboard: Keyboard.Numeric);
                // A cancelled prompt or a non-numeric answer fails the parse and nothing is sent;
                // "3" sends 3 years.
                if (!int.TryParse(years, out int n))
                    return;
                await Api.ChangeSkill(Commonsettings.UserPid, skill.skillid, new JobNote { years = n });
                await Load();
            });
            editexperiencetap = new Command<SeekerExperience>(async job =>
            {
                var designation = await Application.Current.MainPage.DisplayPromptAsync(job.jobcompany, "Designation", initialValue: job.designation);
                // Cancelling or leaving the designation blank sends nothing.
                if (string.IsNullOrWhiteSpace(designation))
                    return;
                await Api.ChangeExperience(Commonsettings.UserPid, job.expid, new JobNote { designation = designation });
                await Load();
            });
            _ = Load();
        }

        private static IJobDetailApi Api => RestService.For<IJobDetailApi>(Commonsettings.ApiBaseUrl);

        private async Task Load()
        {
            Profile = await Api.GetProfile(Commonsettings.UserPid);
        }
    }
}
