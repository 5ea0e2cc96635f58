using System;
using Xamarin.Forms;

namespace NRIApp.Helpers
{
    /// <summary>Runs work on the UI thread, where pages may navigate.</summary>
    public class ThreadHelper
    {
        public void ExecuteOnMainThread(Action action)
        {
            Device.BeginInvokeOnMainThread(action);
        }
    }
}
