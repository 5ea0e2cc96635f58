/*
 * Builds a listing page from search and filter state held in static fields, which must be set
 * before the page is constructed. The constructor picks a tag id and a display tag from that
 * state, sets the page title from the tag and the user's city and state, shows a loading
 * indicator, and binds a new view model built from the tag id and city URL.
 */
using System.Net.Http;
using Acr.UserDialogs;
using Newtonsoft.Json;
using NRIApp.Helpers;
using NRIApp.LocalService.Features.ViewModels;
using Plugin.Connectivity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.LocalService.Features.Views.Listing
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LS_Listing : ContentPage
    {
        private int _lastItemAppearedIdx;
        public LS_Listing()
        {
            InitializeComponent();
            if (Device.RuntimePlatform == Device.iOS)
            {
                NavigationPage.SetBackButtonTitle(this, "Back");
            }
            string primarytagid = "";
            string citybasedurl = Commonsettings.Usercityurl;
            string temptag = "";


            // Under an active search, the display tag is always the search tag, and a non-empty
            // filter id takes precedence over the search tag id.
            if (LS_Listing_Search.issearchtext == 1)
            {
                temptag = LS_ViewModel.searchtag;

                if (!string.IsNullOrEmpty(LS_ViewModel.filterprimarytagid))
                {
                    primarytagid = LS_ViewModel.filterprimarytagid;

                }
                else
                {
                    primarytagid = LS_ViewModel.searchtagid;

                }
            }
            else
            {
                // Without a search, a non-empty filter id brings the search tag with it; otherwise
                // the primary tag and its id are used together.
                if (!string.IsNullOrEmpty(LS_ViewModel.filterprimarytagid))
                {
                    primarytagid = LS_ViewModel.filterprimarytagid;
                    temptag = LS_ViewModel.searchtag;
                }
                else
                {
                    primarytagid = LS_ViewModel.primarytagid;
                    temptag = LS_ViewModel.primarytag;
                }
            }


            UserDialogs.Instance.ShowLoading();

            // For example, tag "Plumbers", city "Dallas" and state code "TX" give "Plumbers in
            // Dallas, TX".
            this.Title = temptag + " in " + Commonsettings.Usercity + ", " + Commonsettings.Userstatecode;

            this.BindingContext = new LS_Listing_VM(primarytagid, citybasedurl); 




        }


    }
}
