/*
 * An enquiry form for a business. The constructor sets the title and heading according to whether
 * a sub-service is given. Submit checks name, email and phone, then the message. It builds an
 * LS_LEAD_FORM or an LS_RESP_FORM to match, fills the shared fields and sends it. The pin in the
 * reply, the business id and the mobile number with its country code go on to LS_LEAD_OTP.
 */
using System;
using NRIApp.Behaviors;
using NRIApp.Helpers;
using NRIApp.LocalService.Features.Models;
using NRIApp.LocalService.Features.ViewModels;
using Xamarin.Forms;

namespace NRIApp.LocalService.Features.Views.Leadform
{
    /// <summary>
    /// An enquiry to a business: a quote on one of its sub-services (LS_LEAD_FORM), or a response
    /// (LS_RESP_FORM) when no sub-service is given. The server sends a code to the mobile, which
    /// LS_LEAD_OTP takes.
    /// </summary>
    public class LS_Leadform : ContentPage
    {
        private readonly string _bizid, _subservice;
        private readonly Entry txtname = new Entry { Placeholder = "Your name" };
        private readonly Entry txtemail = new Entry { Placeholder = "Email", Keyboard = Keyboard.Email };
        /// <summary>
        /// SelectedIndex 0 starts the picker on the first code, so SelectedItem has a value even if
        /// the user never opens the picker.
        /// </summary>
        private readonly Picker countrycode = new Picker { Title = "Country code", ItemsSource = new[] { "+1", "+91" }, SelectedIndex = 0 };
        private readonly Entry txtphone = new Entry { Placeholder = "Mobile number", Keyboard = Keyboard.Telephone };
        private readonly Editor txtmessage = new Editor { Placeholder = "Your message" };

        public LS_Leadform(string bizid, string title, string subservice)
        {
            _bizid = bizid;
            _subservice = subservice;
            Title = subservice == null ? "Contact " + title : "Get Quotes";
            txtphone.Behaviors.Add(new NumericInputValidator());
            txtphone.Behaviors.Add(new MaxLengthValidator { MaxLength = 10 });
            var submit = new Button { Text = "Send" };
            submit.Clicked += Submit;
            Content = new StackLayout
            {
                Padding = 10,
                Children = { new Label { Text = subservice == null ? title : subservice + " - " + title }, txtname, txtemail, countrycode, txtphone, txtmessage, submit }
            };
        }

        private async void Submit(object sender, EventArgs e)
        {
            // The contact check runs first. The message is checked only when name, email and phone
            // all pass.
            var error = ContactCheck.Problem(txtname.Text, txtemail.Text, txtphone.Text)
                ?? (string.IsNullOrWhiteSpace(txtmessage.Text) ? "Please enter your message." : null);
            if (error != null)
            {
                await DisplayAlert(Title, error, "OK");
                return;
            }
            // Only a null sub-service gives a response form; any other value, even an empty
            // string, gives a quote form.
            var form = _subservice == null ? new LS_RESP_FORM() : new LS_LEAD_FORM { subservice = _subservice };
            form.bizid = _bizid;
            form.name = txtname.Text.Trim();
            form.email = txtemail.Text.Trim();
            form.countrycode = (string)countrycode.SelectedItem;
            form.mobile = txtphone.Text;
            form.message = txtmessage.Text.Trim();
            var pending = await LS_ViewModel.Api.RequestLead(form);
            // The code and the number are joined with no separator, so +1 and 5551234567 give
            // +15551234567.
            var mobile = form.countrycode + form.mobile;
            // The pattern match picks the LS_LEAD_OTP constructor that fits the form's type.
            await Navigation.PushAsync(form is LS_LEAD_FORM lead
                ? new LS_LEAD_OTP(lead, _bizid, pending.pinno, mobile)
                : new LS_LEAD_OTP(form, _bizid, pending.pinno, mobile));
        }
    }
}
