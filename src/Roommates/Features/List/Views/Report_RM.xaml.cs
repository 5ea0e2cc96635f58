/*
 * Binds the page to a VM_Detail for the given content id, starting at zero, and forwards entry
 * focus to that view model's report handler.
 */
using NRIApp.Roommates.Features.List.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.Roommates.Features.List.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Report_RM : ContentPage
    {

        public Report_RM(string passcontentid)
        {
            int _page = 0;
            int _startcount = 0;

            InitializeComponent();
            if (Device.RuntimePlatform == "iOS")
            {
                NavigationPage.SetBackButtonTitle(this, "Back");
            }
            // Start count and page stay zero here.
            this.BindingContext = new VM_Detail(passcontentid, _startcount, _page);
        }

        /// <summary>
        /// The null-conditional skips the call when BindingContext is not a VM_Detail.
        /// </summary>
        private void Entry_Focused(object sender, FocusEventArgs e)
        {
            (BindingContext as VM_Detail)?.taponreportentry();
        }
    }
}
