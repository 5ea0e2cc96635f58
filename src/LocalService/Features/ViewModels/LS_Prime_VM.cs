/*
 * Covers two steps of buying a prime package for a listing. PrimePakageVM loads the listing's
 * packages and marks the first as chosen. A tap moves the choice by giving the chosen package the
 * green icon and every other package the gray one. Continue pushes LS_Payment with the listing and
 * the chosen package. LS_Flex_Payment_VM then checks the card fields through CheckCard; if they
 * pass, it sends a payment naming the listing, the package and the signed-in user, and shows the
 * server's message.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using NRIApp.Helpers;
using NRIApp.LocalService.Features.Models;
using NRIApp.LocalService.Features.Views.Posting;
using Xamarin.Forms;

namespace NRIApp.LocalService.Features.ViewModels
{
    /// <summary>PrimePakage: the prime packages of a listing; tapping one shows what it gives, Continue pays for it.</summary>
    public class PrimePakageVM : BaseViewModel
    {
        private readonly LS_PRIME_BY_GUID_DATA _listing;
        private List<SELECTED_PACKAGE> _packages;
        private SELECTED_PACKAGE _selected;

        public List<SELECTED_PACKAGE> Packages { get => _packages; set => SetProperty(ref _packages, value); }
        public SELECTED_PACKAGE Selected { get => _selected; set => SetProperty(ref _selected, value); }
        public ICommand RefreshItemsCommand { get; }
        public ICommand ContinueCommand { get; }

        public PrimePakageVM(LS_PRIME_BY_GUID_DATA listing)
        {
            _listing = listing;
            RefreshItemsCommand = new Command<SELECTED_PACKAGE>(Choose);
            ContinueCommand = new Command(async () => await Application.Current.MainPage.Navigation.PushAsync(new LS_Payment(_listing, Selected)));
            _ = Load();
        }

        private async Task Load()
        {
            Packages = await LS_ViewModel.Api.GetPrimePackages(_listing.adid);
            // The first package is chosen as soon as the list arrives, so Selected is set before
            // Continue is used. First throws on an empty list.
            Choose(Packages.First());
        }

        private void Choose(SELECTED_PACKAGE package)
        {
            // The comparison is by reference, so only the object held in Packages gets the green
            // icon; every other package is set to gray in the same pass.
            Packages.ForEach(p => p.StateIcon = p == package ? "CheckedGreen.png" : "CheckedGray.png");
            Selected = package;
        }
    }

    /// <summary>LS_Payment: the card and billing details for a listing's prime package, and the payment.</summary>
    public class LS_Flex_Payment_VM : CardPaymentVM
    {
        private readonly LS_PRIME_BY_GUID_DATA _listing;
        private readonly SELECTED_PACKAGE _package;

        public string Cardnumber { get; set; }
        public string Cardname { get; set; }
        public string Cvv { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public ICommand cityListcommand => LocationCmd;
        public ICommand Paycommand { get; }

        public LS_Flex_Payment_VM(LS_PRIME_BY_GUID_DATA lpbg, SELECTED_PACKAGE sp)
        {
            _listing = lpbg;
            _package = sp;
            Paycommand = new Command(async () => await Pay());
        }

        private static Page CurrentPage => Application.Current.MainPage;

        private async Task Pay()
        {
            // A non-null result is the problem to show, and it stops the payment. Only null lets
            // the request go out.
            string problem = CheckCard(Cardnumber, Cvv, Cardname, Email, Phone);
            if (problem != null)
            {
                await CurrentPage.DisplayAlert("Payment", problem, "OK");
                return;
            }
            var result = await LS_ViewModel.Api.PayPrimePackage(new LS_PrimePayment
            {
                adid = _listing.adid,
                packageid = _package.packageid,
                userid = Commonsettings.UserPid
            });
            await CurrentPage.DisplayAlert("Payment", result.message, "OK");
        }
    }
}
