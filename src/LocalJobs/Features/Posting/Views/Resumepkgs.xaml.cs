/*
 * Code-behind for a XAML page whose markup is compiled ahead of time; it adds no logic beyond
 * loading that markup.
 */
using NRIApp.LocalJobs.Features.Posting.ViewModels;
using Plugin.FilePicker;
using Plugin.FilePicker.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace NRIApp.LocalJobs.Features.Posting.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Resumepkgs : ContentPage
    {
        public Resumepkgs()
        {
            // Named XAML elements stay null until this runs.
            InitializeComponent();
        }
    }
}
