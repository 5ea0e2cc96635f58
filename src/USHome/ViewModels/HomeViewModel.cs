using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using NRIApp.Helpers;
using NRIApp.LocalService.Features.Models;
using NRIApp.LocalService.Features.Services;
using Refit;
using Xamarin.Forms;

namespace NRIApp.USHome.ViewModels
{
    /// <summary>
    /// Home: the Local Services categories of the user's city, and the tap on one of them.
    /// </summary>
    public class HomeViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private List<LS_Category> _categories;
        public List<LS_Category> Categories
        {
            get { return _categories; }
            set { _categories = value; OnPropertyChanged(); }
        }

        public ICommand lscommand { get; }

        public HomeViewModel()
        {
            lscommand = new Command<LS_Category>(category => { });
            _ = LoadCategories();
        }

        public async Task LoadCategories()
        {
            var api = RestService.For<ILocalServiceApi>(Commonsettings.ApiBaseUrl);
            Categories = await api.GetCategories();
        }

        private void OnPropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
