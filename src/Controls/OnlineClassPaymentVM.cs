using NRIApp.LocalService.Features.ViewModels;

namespace NRIApp.Controls
{
    /// <summary>The checkout's view model under the name OnlineClassPayment.xaml gives it; the page replaces it with one that knows the page.</summary>
    public class OnlineClassPaymentVM : OnlineClassPaymentViewModel
    {
        public OnlineClassPaymentVM() : base(null)
        {
        }
    }
}
