/*
 * Shows the room description step of posting: sets a title, adds an iOS back-button label, and
 * binds the page to a VMPost built from the passed post data and ids.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.Roommates.Features.Post.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PostDescription : ContentPage
    {
        public static int pagetype;
        public PostDescription(Features.Post.Models.Postfirst obj, int adid, int agentid, string ordertype)
        {
            InitializeComponent();
            if(Device.RuntimePlatform == "iOS")
            {
                NavigationPage.SetBackButtonTitle(this, "Back");
            }
            // The caller's ordertype is overwritten, so the view model always receives "postdesc".
            ordertype = "postdesc";
            this.Title = "Room Description";
            this.BindingContext = new ViewModels.VMPost(obj, adid, agentid, ordertype, "");
        }

        protected override void OnAppearing()
        {
            // Runs on each appearance, including returns to this page, setting the shared static
            // flag back to 0.
            lcfsecond.postscuccesbackbtn = 0;
        }
    }
}
