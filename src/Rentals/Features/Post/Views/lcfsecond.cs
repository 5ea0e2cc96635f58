/*
 * Collects the details of a new rental ad on one scrolling page and writes them into the
 * RTResponse it was given. Next checks the rent, the address and the contact fields in that order
 * and shows only the first problem. When all of them pass, it copies every field into the ad and
 * opens LcfDescription_RT with the chosen available-from date.
 */
using System;
using NRIApp.Behaviors;
using NRIApp.Helpers;
using NRIApp.Rentals.Features.Post.Models;
using Xamarin.Forms;

namespace NRIApp.Rentals.Features.Post.Views
{
    /// <summary>The details of a new rental ad: rent, price mode, available-from date, rooms, address and how to reach the advertiser.</summary>
    public class lcfsecond : ContentPage
    {
        /// <summary>1 once the ad has reached its code step (LcfotpRT); the description step sets it back to 0.</summary>
        public static int postsuccessbackbtn;

        private readonly RTResponse _ad;
        /// <summary>
        /// Numeric caps each field's length, so rent goes up to six digits (999999) and the phone
        /// number to ten.
        /// </summary>
        private readonly Entry txtrent = Numeric("Rent in $", 6);
        private readonly Picker pricemode = new Picker { Title = "Price mode", ItemsSource = new[] { "/month", "/week" }, SelectedIndex = 0 };
        /// <summary>
        /// MinimumDate keeps past dates out of reach.
        /// </summary>
        private readonly DatePicker availablefrom = new DatePicker { MinimumDate = DateTime.Today, Date = DateTime.Today };
        private readonly Entry txtrooms = Numeric("Rooms", 2);
        private readonly Entry txtbaths = Numeric("Baths", 2);
        private readonly Entry txtsqft = Numeric("Area in sqft", 5);
        private readonly Entry txtstreet = new Entry { Placeholder = "Address" };
        private readonly Entry txtcontactname = new Entry { Placeholder = "Contact name" };
        private readonly Entry txtcontactemail = new Entry { Placeholder = "Contact email", Keyboard = Keyboard.Email };
        private readonly Picker countrycode = new Picker { Title = "Country code", ItemsSource = new[] { "+1", "+91" }, SelectedIndex = 0 };
        private readonly Entry txtcontactphone = Numeric("Contact number", 10);

        public lcfsecond(RTResponse res)
        {
            _ad = res;
            // The page title also heads Next's alerts.
            Title = res.property + " - " + res.adtype;
            var next = new Button { Text = "Next" };
            next.Clicked += Next;
            Content = new ScrollView
            {
                Content = new StackLayout
                {
                    Padding = 10,
                    Children = { txtrent, pricemode, new Label { Text = "Available from" }, availablefrom, txtrooms, txtbaths, txtsqft, txtstreet,
                        txtcontactname, txtcontactemail, countrycode, txtcontactphone, next }
                }
            };
        }

        private static Entry Numeric(string placeholder, int digits)
        {
            var entry = new Entry { Placeholder = placeholder, Keyboard = Keyboard.Numeric };
            entry.Behaviors.Add(new NumericInputValidator());
            entry.Behaviors.Add(new MaxLengthValidator { MaxLength = digits });
            return entry;
        }

        /// <summary>
        /// Empty or unparsable text reads as 0, so an empty rent fails Next's check, and empty
        /// rooms, baths or area are sent as 0.
        /// </summary>
        private static int Number(Entry entry) => int.TryParse(entry.Text, out int n) ? n : 0;

        private async void Next(object sender, EventArgs e)
        {
            // ContactCheck.Problem is expected to return a message or null; null here means every
            // check passed.
            var error = Number(txtrent) == 0 ? "Please enter the rent."
                : string.IsNullOrWhiteSpace(txtstreet.Text) ? "Please enter the address."
                : ContactCheck.Problem(txtcontactname.Text, txtcontactemail.Text, txtcontactphone.Text);
            if (error != null)
            {
                await DisplayAlert(Title, error, "OK");
                return;
            }
            _ad.ExpRent = Number(txtrent);
            _ad.pricemode = (string)pricemode.SelectedItem;
            // The room count goes into countflag.
            _ad.countflag = Number(txtrooms);
            _ad.baths = Number(txtbaths);
            _ad.sqft = Number(txtsqft);
            _ad.street = txtstreet.Text.Trim();
            _ad.cityurl = Commonsettings.Usercityurl;
            _ad.contactname = txtcontactname.Text.Trim();
            _ad.email = txtcontactemail.Text.Trim();
            _ad.countrycode = (string)countrycode.SelectedItem;
            // The phone number is kept as typed, untrimmed, beside the chosen country code.
            _ad.mobile = txtcontactphone.Text;
            // The date goes along as a separate argument; this page does not set the ad's own
            // availablefrom.
            await Navigation.PushAsync(new LcfDescription_RT(_ad, availablefrom.Date));
        }
    }
}
