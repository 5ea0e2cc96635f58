// Stand-in for the Plugin.Media and Plugin.FilePicker packages (not served here): picking a
// photo or a file opens the phone's file chooser.
using System;
using System.IO;
using System.Threading.Tasks;
using Plugins;

namespace Plugin.Media.Abstractions
{
    public class MediaFile
    {
        public MediaFile(string path) { Path = path; }

        public string Path { get; }
    }

    public interface IMedia
    {
        Task<bool> Initialize();
        Task<MediaFile> PickPhotoAsync();
    }
}

namespace Plugin.Media
{
    public class CrossMedia : Abstractions.IMedia
    {
        public static Abstractions.IMedia Current { get; } = new CrossMedia();

        public Task<bool> Initialize() => Task.FromResult(true);

        /// <summary>The chosen photo, or null when the user cancels.</summary>
        public async Task<Abstractions.MediaFile> PickPhotoAsync()
        {
            var path = await FileChooser.Choose("photo");
            return path == null ? null : new Abstractions.MediaFile(path);
        }
    }
}

namespace Plugin.FilePicker.Abstractions
{
    public class FileData
    {
        public string FilePath { get; set; }
        public string FileName { get; set; }
        /// <summary>The file's size in bytes.</summary>
        public long Length { get; set; }
    }

    public interface IFilePicker
    {
        /// <summary>Called with each file the user picks.</summary>
        Action<FileData> OnFilePicked { get; set; }
        Task<FileData> PickFile();
    }
}

namespace Plugin.FilePicker
{
    public class CrossFilePicker : Abstractions.IFilePicker
    {
        public static Abstractions.IFilePicker Current { get; } = new CrossFilePicker();

        public Action<Abstractions.FileData> OnFilePicked { get; set; }

        /// <summary>The picked file, also handed to OnFilePicked; null when the user cancels.</summary>
        public async Task<Abstractions.FileData> PickFile()
        {
            var path = await FileChooser.Choose("file");
            if (path == null)
                return null;
            var file = new Abstractions.FileData { FilePath = path, FileName = Path.GetFileName(path), Length = new FileInfo(path).Length };
            OnFilePicked?.Invoke(file);
            return file;
        }
    }
}
