/*
 * Builds a scrolling strip that holds an optional tappable label above one view per item. Setting
 * ItemsSource or ItemTemplate rebuilds every item view; if the source raises collection-change
 * events, each add, remove or reset rebuilds them again. ListOrientation sets both the stacking
 * direction of the items and the scroll direction.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace NRIApp.Helpers
{
    /// <summary>
    /// A scrolling strip of items laid out horizontally or vertically, one view per item of
    /// ItemsSource built from ItemTemplate with the item as its BindingContext; above them, where
    /// SpanText is set, a text to tap (SpanTap, ListSpanTap), such as "+ Add Video".
    /// </summary>
    public class HVScrollGridView : ScrollView
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(HVScrollGridView), null, propertyChanged: OnItemsChanged);

        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(HVScrollGridView), null, propertyChanged: OnItemsChanged);

        /// <summary>
        /// Vertical by default; a change goes through OnOrientationChanged, which keeps the stack
        /// and the scroll direction in step.
        /// </summary>
        public static readonly BindableProperty ListOrientationProperty =
            BindableProperty.Create(nameof(ListOrientation), typeof(StackOrientation), typeof(HVScrollGridView), StackOrientation.Vertical, propertyChanged: OnOrientationChanged);

        private readonly StackLayout _items = new StackLayout();
        private readonly Label _span = new Label { IsVisible = false, TextColor = Color.FromHex("#017AEA") };
        private object _selectedItem;

        public event EventHandler SpanTap;
        public event EventHandler ListSpanTap;
        public event EventHandler<SelectedItemChangedEventArgs> ItemSelected;

        public HVScrollGridView()
        {
            var tap = new TapGestureRecognizer();
            // A single tap raises both events, so a page can handle either one.
            tap.Tapped += (sender, e) =>
            {
                SpanTap?.Invoke(this, e);
                ListSpanTap?.Invoke(this, e);
            };
            _span.GestureRecognizers.Add(tap);
            Content = new StackLayout { Children = { _span, _items } };
        }

        public string SpanText
        {
            get { return _span.Text; }
            // Empty or null text hides the label, so no blank row takes up space or catches taps.
            set { _span.Text = value; _span.IsVisible = !string.IsNullOrEmpty(value); }
        }

        public object SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                // Setting an equal item raises nothing. The event carries -1 because the control
                // does not track item positions, and selecting an item changes nothing on screen.
                if (Equals(_selectedItem, value))
                    return;
                _selectedItem = value;
                ItemSelected?.Invoke(this, new SelectedItemChangedEventArgs(value, -1));
            }
        }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public DataTemplate ItemTemplate
        {
            get { return (DataTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }

        public StackOrientation ListOrientation
        {
            get { return (StackOrientation)GetValue(ListOrientationProperty); }
            set { SetValue(ListOrientationProperty, value); }
        }

        private static void OnOrientationChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (HVScrollGridView)bindable;
            view._items.Orientation = (StackOrientation)newValue;
            view.Orientation = (StackOrientation)newValue == StackOrientation.Horizontal ? ScrollOrientation.Horizontal : ScrollOrientation.Vertical;
        }

        private static void OnItemsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (HVScrollGridView)bindable;
            // Unhooking the old collection stops a replaced list from still rebuilding this view.
            if (oldValue is INotifyCollectionChanged oldItems)
                oldItems.CollectionChanged -= view.OnCollectionChanged;
            if (newValue is INotifyCollectionChanged newItems)
                newItems.CollectionChanged += view.OnCollectionChanged;
            view.Rebuild();
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Rebuild();
        }

        private void Rebuild()
        {
            // Each rebuild discards every item view and creates them anew from the template.
            _items.Children.Clear();
            if (ItemsSource == null || ItemTemplate == null)
                return;
            foreach (var item in ItemsSource)
            {
                var content = ItemTemplate.CreateContent();
                // List-style templates create a ViewCell, so its View is used; any other content
                // must be a View, or the cast throws.
                var itemView = content is ViewCell cell ? cell.View : (View)content;
                itemView.BindingContext = item;
                _items.Children.Add(itemView);
            }
        }
    }
}
