// Stand-in for the Xamarin.Forms.Extended.InfiniteScrolling package (not served here): a list
// behaviour that loads the next page of its items when the last row appears.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Xamarin.Forms.Extended
{
    public interface IInfiniteScrollLoader
    {
        bool CanLoadMore { get; }
        Task LoadMoreAsync();
    }

    /// <summary>Items that load their next page through OnLoadMore while OnCanLoadMore says there is one.</summary>
    public class InfiniteScrollCollection<T> : ObservableCollection<T>, IInfiniteScrollLoader
    {
        private bool _loading;

        public Func<Task<IEnumerable<T>>> OnLoadMore { get; set; }
        public Func<bool> OnCanLoadMore { get; set; }

        public bool CanLoadMore => !_loading && OnLoadMore != null && (OnCanLoadMore?.Invoke() ?? true);

        public async Task LoadMoreAsync()
        {
            _loading = true;
            try
            {
                foreach (var item in await OnLoadMore())
                    Add(item);
            }
            finally { _loading = false; }
        }
    }

    public class InfiniteScrollBehavior : Behavior<ListView>
    {
        private ListView _list;

        protected override void OnAttachedTo(ListView list)
        {
            base.OnAttachedTo(list);
            _list = list;
            list.ItemAppearing += OnItemAppearing;
        }

        protected override void OnDetachingFrom(ListView list)
        {
            list.ItemAppearing -= OnItemAppearing;
            _list = null;
            base.OnDetachingFrom(list);
        }

        private async void OnItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            if (_list.ItemsSource is IInfiniteScrollLoader loader && _list.ItemsSource is System.Collections.IList items
                && items.Count > 0 && Equals(items[items.Count - 1], e.Item) && loader.CanLoadMore)
                await loader.LoadMoreAsync();
        }
    }
}
