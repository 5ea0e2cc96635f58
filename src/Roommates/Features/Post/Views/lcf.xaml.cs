/*
 * Sets up a page whose five lists get their row templates in code, then resolves its view model
 * from the Autofac container and binds it. Any exception during setup is written to debug output
 * and reported through SentryService rather than thrown.
 */
using Acr.UserDialogs;
using Autofac;
using NRIApp.Shared.Features.Common.Helpers;
using NRIApp.Roommates.Contracts;
using NRIApp.Roommates.Features.Post.ViewModels;
using System;
using System.Diagnostics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.Roommates.Features.Post.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class lcf : ContentPage
    {
        #region Members
        /// <summary>
        /// Same instance as BindingContext, kept with its interface type.
        /// </summary>
        ILcfViewModel _vm;
        #endregion

        #region Constructors

        public lcf()
        {
            try
            {
                InitializeComponent();
                // The popup lists' rows: check mark and text of each choice.
                listdata.ItemTemplate = CreateRentAmountTemplate();
                // LoadPriceModeCell is called as a factory each time a price mode row is created.
                pricemode.ItemTemplate = new DataTemplate(LoadPriceModeCell);
                stayperiod.ItemTemplate = CreateStayPeriodItemTemplate();
                accomodate.ItemTemplate = CreateAccomodateItemTemplate();
                bathtype.ItemTemplate = CreateBathTypeTemplate();
                // Resolved only after the templates, so if an earlier step throws, the catch runs
                // and the page has no binding context.
                BindingContext = _vm = App.IoCContainer.Resolve<ILcfViewModel>();
                // The title is set whenever it is not exactly "Back", including when it is null.
                if ((NavigationPage.GetBackButtonTitle(this) == null) || (!string.Equals(NavigationPage.GetBackButtonTitle(this), "Back")))
                    NavigationPage.SetBackButtonTitle(this, "Back");
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                SentryService.SendError(ex);
            }
        }
         
        #endregion
       
    }
}
