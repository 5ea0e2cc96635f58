/*
 * A page where an owner claims a business. The constructor builds the form and adds a numeric
 * validator and a ten-character limit to the phone entry. Submit checks the three fields with
 * ContactCheck.Problem, sends the claim, confirms and goes back. If the check reports a problem,
 * or the server answers with a conflict, that message is shown at the end instead.
 */
using System;
using System.Net;
using NRIApp.Behaviors;
using NRIApp.Helpers;
using NRIApp.LocalService.Features.Models;
using NRIApp.LocalService.Features.ViewModels;
using Refit;
using Xamarin.Forms;

namespace NRIApp.LocalService.Features.Views.Detail
{
    /// <summary>The owner's claim of a business: name, email and phone go to the server, which marks the business claimed.</summary>
    public class ClaimBussinessLocServ : ContentPage
    {
        private readonly string _bizid;
        private readonly Entry txtname = new Entry { Placeholder = "Your name" };
        private readonly Entry txtemail = new Entry { Placeholder = "Email", Keyboard = Keyboard.Email };
        private readonly Entry txtphone = new Entry { Placeholder = "Mobile number", Keyboard = Keyboard.Telephone };

        public ClaimBussinessLocServ(string bizId, string title)
        {
            _bizid = bizId;
            Title = "Claim " + title;
            txtphone.Behaviors.Add(new NumericInputValidator());
            txtphone.Behaviors.Add(new MaxLengthValidator { MaxLength = 10 });
            var submit = new Button { Text = "Submit claim" };
            submit.Clicked += Submit;
            Content = new StackLayout { Padding = 10, Children = { new Label { Text = "Are you the owner of " + title + "?" }, txtname, txtemail, txtphone, submit } };
        }

        private async void Submit(object sender, EventArgs e)
        {
            var error = ContactCheck.Problem(txtname.Text, txtemail.Text, txtphone.Text);
            if (error == null)
            {
                try
                {
                    // Name and email are trimmed, while the phone is sent exactly as typed.
                    await LS_ViewModel.Api.Claim(_bizid, new LS_Contact { name = txtname.Text.Trim(), email = txtemail.Text.Trim(), phone = txtphone.Text });
                    await DisplayAlert(Title, "Your claim has been received.", "OK");
                    await Navigation.PopAsync();
                    // Returning here skips the alert below, which is reached only when the check
                    // failed or the server answered with a conflict.
                    return;
                }
                catch (ApiException ex) when (ex.StatusCode == HttpStatusCode.Conflict)
                {
                    // The message falls through to the shared alert below. Other API errors are
                    // not caught here.
                    error = "This business is already claimed.";
                }
            }
            await DisplayAlert(Title, error, "OK");
        }
    }
}
