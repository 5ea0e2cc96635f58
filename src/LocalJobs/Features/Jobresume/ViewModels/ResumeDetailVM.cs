using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using NRIApp.Helpers;
using NRIApp.LocalJobs.Features.Jobresume.Models;
using NRIApp.LocalJobs.Features.Jobresume.Services;
using Refit;
using Xamarin.Forms;

namespace NRIApp.LocalJobs.Features.Jobresume.ViewModels
{
    /// <summary>
    /// ResumeDetail: a candidate's resume; calling the candidate, a quick message and all the
    /// similar resumes go through the page (MessagingCenter "JobCall", "JobQuickMessage",
    /// "JobLikeViewAll").
    /// </summary>
    public class ResumeDetailVM : BaseViewModel
    {
        /// <summary>The resume that the detail page shows.</summary>
        public static string Resumeid;

        private readonly string _resumeid = Resumeid;
        private ResumeDetailData _detail = new ResumeDetailData();
        private List<ResumeItem> _likes = new List<ResumeItem>();

        public ResumeDetailData Detail { get => _detail; set => SetProperty(ref _detail, value); }
        public List<ResumeItem> Likes { get => _likes; set => SetProperty(ref _likes, value); }

        public ICommand Callcommand { get; }
        public ICommand Messagecommand { get; }
        public ICommand Viewallcommand { get; }

        public ResumeDetailVM()
        {
            Callcommand = new Command(() => MessagingCenter.Send(this, "JobCall", Detail.phone));
            Messagecommand = new Command(() => MessagingCenter.Send(this, "JobQuickMessage", _resumeid));
            Viewallcommand = new Command(() => MessagingCenter.Send(this, "JobLikeViewAll", _resumeid));
        }

        private static IResumeApi Api => RestService.For<IResumeApi>(Commonsettings.ApiBaseUrl);

        public void Initialize(INavigation navigation)
        {
            _ = Load();
        }

        private async Task Load()
        {
            Detail = await Api.GetResume(_resumeid);
            Likes = Detail.likes;
        }

        /// <summary>Lists every resume similar to this one.</summary>
        public async void ViewAllJobLike(string resumeid)
        {
            Likes = await Api.GetLikes(resumeid);
        }
    }
}
