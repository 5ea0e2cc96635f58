/*
 * A popup with a message box and a Send button that posts the trimmed text to the resume's
 * messages endpoint, with the signed-in user's email when one is stored, then confirms and closes
 * itself.
 */
using System;
using NRIApp.Helpers;
using NRIApp.LocalJobs.Features.Jobresume.Models;
using NRIApp.LocalJobs.Features.Jobresume.Services;
using Refit;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace NRIApp.LocalJobs.Features.Jobresume.Views
{
    /// <summary>A popup that sends a short message to the candidate of a resume.</summary>
    public class QuickMessagePopup : PopupPage
    {
        private readonly string _resumeid;
        private readonly Editor txtmessage = new Editor { Placeholder = "Your message" };

        public QuickMessagePopup(string resumeid)
        {
            _resumeid = resumeid;
            Title = "Quick message";
            var send = new Button { Text = "Send" };
            send.Clicked += Send;
            Content = new StackLayout { Padding = 20, Children = { txtmessage, send } };
        }

        private async void Send(object sender, EventArgs e)
        {
            // Blank or whitespace text shows an alert and sends nothing.
            if (string.IsNullOrWhiteSpace(txtmessage.Text))
            {
                await DisplayAlert(Title, "Please enter your message.", "OK");
                return;
            }
            // Without a stored user_email the message goes with a null email.
            var email = Application.Current.Properties.TryGetValue("user_email", out object signedin) ? (string)signedin : null;
            await RestService.For<IResumeApi>(Commonsettings.ApiBaseUrl).SendMessage(_resumeid, new QuickMessage { message = txtmessage.Text.Trim(), email = email });
            await DisplayAlert(Title, "Your message has been sent.", "OK");
            // The popup closes only after the send and its confirmation both complete.
            await Navigation.PopPopupAsync();
        }
    }
}
