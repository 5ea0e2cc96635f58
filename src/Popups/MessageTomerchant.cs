/*
 * Collects a name, email, phone and message in a popup, checks them, and sends them through the
 * Local Services API to the business whose id LS_ViewModel.bizid held when the popup was built.
 */
using System;
using NRIApp.Behaviors;
using NRIApp.Helpers;
using NRIApp.LocalService.Features.Models;
using NRIApp.LocalService.Features.ViewModels;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace NRIApp.Popups
{
    /// <summary>A popup that sends the user's message to the merchant of the business shown (module "LS": Local Services).</summary>
    public class MessageTomerchant : PopupPage
    {
        private readonly string _bizid;
        private readonly Entry txtname = new Entry { Placeholder = "Your name" };
        private readonly Entry txtemail = new Entry { Placeholder = "Email", Keyboard = Keyboard.Email };
        private readonly Entry txtphone = new Entry { Placeholder = "Mobile number", Keyboard = Keyboard.Telephone };
        private readonly Editor txtmessage = new Editor { Placeholder = "Your message" };

        public MessageTomerchant(string module)
        {
            // Copied at construction, so later changes to the static bizid do not redirect this
            // popup's message.
            _bizid = LS_ViewModel.bizid;
            Title = "Message the merchant";
            // The phone entry accepts digits only, and at most ten of them.
            txtphone.Behaviors.Add(new NumericInputValidator());
            txtphone.Behaviors.Add(new MaxLengthValidator { MaxLength = 10 });
            var send = new Button { Text = "Send" };
            send.Clicked += Send;
            Content = new StackLayout { Padding = 20, Children = { txtname, txtemail, txtphone, txtmessage, send } };
        }

        private async void Send(object sender, EventArgs e)
        {
            // ContactCheck's problem, if there is one, takes precedence; the empty-message text is
            // reported only when the contact fields pass.
            var error = ContactCheck.Problem(txtname.Text, txtemail.Text, txtphone.Text)
                ?? (string.IsNullOrWhiteSpace(txtmessage.Text) ? "Please enter your message." : null);
            if (error != null)
            {
                await DisplayAlert(Title, error, "OK");
                return;
            }
            // Name, email and message are sent trimmed and the phone as typed; the popup closes
            // only after the send and the confirmation alert have finished.
            await LS_ViewModel.Api.SendMessage(_bizid, new LS_Contact { name = txtname.Text.Trim(), email = txtemail.Text.Trim(), phone = txtphone.Text, message = txtmessage.Text.Trim() });
            await DisplayAlert(Title, "Your message has been sent to the merchant.", "OK");
            await Navigation.PopPopupAsync();
        }
    }
}
