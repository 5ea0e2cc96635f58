using System.Collections;
using System.Windows.Input;
using Xamarin.Forms;

namespace NRIApp.Helpers
{
    /// <summary>
    /// One view per item of ItemsSource, built from DataTemplate. A tap on an item selects it
    /// (SelectedIndex) and runs SelectedCommand with "0"; a tap on the selected item clears the
    /// selection and runs it with "1".
    /// </summary>
    public class RepeaterView : StackLayout
    {
        private IEnumerable _itemsSource;
        private DataTemplate _dataTemplate;

        public ICommand SelectedCommand { get; set; }
        public int SelectedIndex { get; set; } = -1;

        public DataTemplate DataTemplate
        {
            get { return _dataTemplate; }
            set { _dataTemplate = value; Rebuild(); }
        }

        public IEnumerable ItemsSource
        {
            get { return _itemsSource; }
            set { _itemsSource = value; Rebuild(); }
        }

        private void Rebuild()
        {
            Children.Clear();
            SelectedIndex = -1;
            if (ItemsSource == null || DataTemplate == null)
                return;
            int index = 0;
            foreach (var item in ItemsSource)
            {
                var view = (View)DataTemplate.CreateContent();
                view.BindingContext = item;
                int position = index++;
                var tap = new TapGestureRecognizer();
                tap.Tapped += (sender, e) =>
                {
                    SelectedIndex = SelectedIndex == position ? -1 : position;
                    SelectedCommand?.Execute(SelectedIndex == position ? "0" : "1");
                };
                view.GestureRecognizers.Add(tap);
                Children.Add(view);
            }
        }
    }
}
