/*
 * Shows one online class and its doubts across two pages. The constructor starts loading the class
 * without awaiting it, so Detail is an empty LS_Online_Class until the API answers. LoadDoubts
 * fetches doubts a page at a time into qaItems, and both LoadDataTemplate and Doubtscommand call
 * it. The doubts page is pushed with this same instance as its binding context, so it sees the
 * doubts already loaded and adds to the same collection.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using NRIApp.Helpers;
using NRIApp.LocalService.Features.Models;
using NRIApp.LocalService.Features.Views.Detail;
using Xamarin.Forms;

namespace NRIApp.LocalService.Features.ViewModels
{
    /// <summary>
    /// An online class (LS_Online_Detail): what it teaches, its syllabus and its batches, each of
    /// which can be booked; and the doubts asked about it (LS_Online_Doubts), a page at a time.
    /// </summary>
    public class LS_Online_Detail_VM : BaseViewModel
    {
        private readonly string _classid;
        private LS_Online_Class _detail = new LS_Online_Class();
        /// <summary>
        /// _doubtspage is the last page asked for, 0 before any request. _doubtstotal is the total
        /// count the server reported most recently.
        /// </summary>
        private int _doubtspage, _doubtstotal;

        public LS_Online_Class Detail { get => _detail; set => SetProperty(ref _detail, value); }
        public ObservableCollection<LS_Doubt> qaItems { get; } = new ObservableCollection<LS_Doubt>();

        public ICommand LoadDataTemplate { get; }
        public ICommand PopupContentTap { get; }
        public ICommand Booklistbatchcommand { get; }
        public ICommand Doubtscommand { get; }

        public LS_Online_Detail_VM(string classid)
        {
            _classid = classid;
            LoadDataTemplate = new Command(async () => await LoadDoubts());
            PopupContentTap = new Command<LS_Timing>(async timing => await LS_ViewModel.GetCurrentPage().DisplayAlert(
                timing.classdate, timing.classtime + "\n" + timing.classremainingsize + "\n" + timing.amount, "OK"));
            Booklistbatchcommand = new Command<LS_Timing>(async timing => await OnlineClassPaymentViewModel.Open(_classid, timing.timingid));
            Doubtscommand = new Command(async () =>
            {
                // Only the first visit fetches page one; later visits reuse what qaItems already
                // holds.
                if (_doubtspage == 0)
                    await LoadDoubts();
                await Application.Current.MainPage.Navigation.PushAsync(new LS_Online_Doubts { BindingContext = this });
            });
            _ = Load();
        }

        private async Task Load()
        {
            Detail = await LS_ViewModel.Api.GetClass(_classid);
        }

        /// <summary>The next page of doubts, while there are more.</summary>
        private async Task LoadDoubts()
        {
            // The first call always makes a request. After that, once qaItems holds as many doubts
            // as the reported total (say 20 of 20), further calls return without asking.
            if (_doubtspage > 0 && qaItems.Count >= _doubtstotal)
                return;
            // The page number is raised before the call, so pages are requested as 1, 2, 3 in
            // turn.
            var result = await LS_ViewModel.Api.GetDoubts(_classid, ++_doubtspage);
            _doubtstotal = result.total;
            foreach (var doubt in result.doubts)
                qaItems.Add(doubt);
        }
    }
}
