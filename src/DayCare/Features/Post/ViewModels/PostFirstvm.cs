/*
 * Builds the document checklist and, on Next, starts a fresh daycare ad. Every row toggles through
 * one shared command, and Next first asks for sign-in, then resets the static draft in VMCategory
 * before opening the level-1 category page.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using NRIApp.AppStart;
using NRIApp.DayCare.Features.Post.Models;
using NRIApp.DayCare.Features.Post.Views;
using NRIApp.Helpers;
using NRIApp.Shared.Models;
using Xamarin.Forms;

namespace NRIApp.DayCare.Features.Post.ViewModels
{
    /// <summary>PostFirst: the documents a daycare provider ticks before posting an ad.</summary>
    public class PostFirstvm : BaseViewModel
    {
        private readonly PostFirst _page;

        public List<OptionItem> page1docs { get; }
        public ICommand tickcommand { get; }

        public PostFirstvm(PostFirst page)
        {
            _page = page;
            // The list is handed to the page as well as kept here, with one row per localized key,
            // and every row starts as 'none' with the gray icon.
            page.page1docs = page1docs = new[] { "EdEreli", "meddocument", "Lssms", "Nri", "Postlic" }
                .Select(key => new OptionItem { tsetname = LocalizeResources.Localize(key) }).ToList();
            tickcommand = new Command<OptionItem>(doc =>
            {
                // Only 'none' counts as unticked, so a tap on a row holding any other type turns
                // it back to 'none'.
                bool tick = doc.tsettype == "none";
                doc.tsettype = tick ? "tick" : "none";
                doc.tsetvalimg = tick ? "CheckedGreen.png" : "CheckedGray.png";
                doc.tsetval = "";
            });
        }

        /// <summary>Set once every document is ticked: the signed-in user chooses the care category.</summary>
        public bool NextClicked
        {
            set { if (value) _ = Next(); }
        }

        private async Task Next()
        {
            if (!await Login1.Required())
                return;
            // Replacing the draft here drops whatever an earlier, unfinished ad left in the static
            // VMCategory.Draft.
            VMCategory.Draft = new DCPost();
            await _page.Navigation.PushAsync(new Catsecond("1", new DC_CategoryList()) { Title = "Care Category" });
        }
    }
}
