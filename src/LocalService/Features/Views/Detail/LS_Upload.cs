/*
 * Pages that upload one file for the business whose id is in LS_ViewModel.bizid. The base page
 * keeps the kind and the chosen path and shows the file's name. On Upload it opens the file, sends
 * it as a stream part with its name, confirms and goes back. The photo and video pages take their
 * path from the DataFile they are given. The audio page adds a button that picks a file and passes
 * it to Show, which replaces the path.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using NRIApp.LocalService.Features.Models;
using NRIApp.LocalService.Features.ViewModels;
using Plugin.FilePicker;
using Refit;
using Xamarin.Forms;

namespace NRIApp.LocalService.Features.Views.Detail
{
    /// <summary>
    /// Uploads one file for the business on LS_Detail (a photo, a video or an audio file) and goes
    /// back to the detail, which then lists it.
    /// </summary>
    public class LS_Upload : ContentPage
    {
        private readonly string _kind;
        private readonly Label filename = new Label();
        /// <summary>
        /// _path is set only through Show, so the label and the file that Upload sends stay in
        /// step.
        /// </summary>
        private string _path;

        protected LS_Upload(string kind, string path)
        {
            _kind = kind;
            Title = "Upload " + kind;
            var upload = new Button { Text = "Upload" };
            upload.Clicked += async (sender, e) => await Upload();
            Content = new StackLayout { Padding = 10, Children = { filename, upload } };
            Show(path);
        }

        protected void Show(string path)
        {
            _path = path;
            filename.Text = string.IsNullOrEmpty(path) ? "No file chosen" : Path.GetFileName(path);
        }

        private async Task Upload()
        {
            // A page opened with no path, or the audio page before a pick, stops here with a
            // prompt.
            if (string.IsNullOrEmpty(_path))
            {
                await DisplayAlert(Title, "Please choose a file.", "OK");
                return;
            }
            // The stream stays open until the request finishes and is closed before the
            // confirmation appears.
            using (var stream = File.OpenRead(_path))
                await LS_ViewModel.Api.UploadMedia(LS_ViewModel.bizid, _kind, new StreamPart(stream, Path.GetFileName(_path)));
            await DisplayAlert(Title, "Your " + _kind + " has been uploaded.", "OK");
            await Navigation.PopAsync();
        }
    }

    public class LS_Upload_Image : LS_Upload
    {
        public LS_Upload_Image(DataFile datafile) : base("photo", datafile.Photoname)
        {
        }
    }

    public class LS_Upload_Vid : LS_Upload
    {
        public LS_Upload_Vid(DataFile datafile) : base("video", datafile.videoname)
        {
        }
    }

    /// <summary>Audio comes with no file: the page lets the user choose one.</summary>
    public class LS_Upload_Aud : LS_Upload
    {
        public LS_Upload_Aud(DataFile datafile) : base("audio", datafile.medianame)
        {
            var choose = new Button { Text = "Choose audio file" };
            choose.Clicked += async (sender, e) =>
            {
                // LS_Detail takes the files picked for videos; this pick is the page's own.
                var picked = CrossFilePicker.Current.OnFilePicked;
                CrossFilePicker.Current.OnFilePicked = null;
                var file = await CrossFilePicker.Current.PickFile();
                // The earlier handler is put back after the pick, whether or not a file was
                // chosen.
                CrossFilePicker.Current.OnFilePicked = picked;
                if (file != null)
                {
                    // The pick is written back into the DataFile passed in, so anything else
                    // holding that object sees the new path and name too.
                    datafile.medianame = file.FilePath;
                    datafile.FileName = file.FileName;
                    Show(file.FilePath);
                }
            };
            ((StackLayout)Content).Children.Insert(0, choose);
        }
    }
}
