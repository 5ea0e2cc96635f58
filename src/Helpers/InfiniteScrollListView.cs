/*
 * Runs LoadTemplate with a null parameter each time the last row of the list scrolls into view.
 */
using System.Collections;
using System.Windows.Input;
using Xamarin.Forms;

namespace NRIApp.Helpers
{
    /// <summary>A list that runs LoadTemplate, the command that loads more rows, when its last row appears.</summary>
    public class InfiniteScrollListView : ListView
    {
        public static readonly BindableProperty LoadTemplateProperty =
            BindableProperty.Create(nameof(LoadTemplate), typeof(ICommand), typeof(InfiniteScrollListView));

        public ICommand LoadTemplate
        {
            get { return (ICommand)GetValue(LoadTemplateProperty); }
            set { SetValue(LoadTemplateProperty, value); }
        }

        public InfiniteScrollListView()
        {
            ItemAppearing += (sender, e) =>
            {
                // Works only when ItemsSource is an IList. With 20 items, the row for items[19]
                // appearing runs the command, and it runs again whenever that row reappears and
                // CanExecute allows it.
                if (ItemsSource is IList items && items.Count > 0 && Equals(items[items.Count - 1], e.Item)
                    && LoadTemplate != null && LoadTemplate.CanExecute(null))
                    LoadTemplate.Execute(null);
            };
        }
    }
}
