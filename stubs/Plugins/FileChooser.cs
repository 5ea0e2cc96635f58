// The phone's file chooser, which the picker stand-ins (Plugin.Media, Plugin.FilePicker) open: it
// waits until the phone stand-in answers with a file of this machine, or with none.
using System.Threading.Tasks;

namespace Plugins
{
    public static class FileChooser
    {
        private static TaskCompletionSource<string> _pending;

        /// <summary>What the open chooser asks for ("photo", "file"), or null while none is open.</summary>
        public static string Waiting { get; private set; }

        /// <summary>Opens the chooser; one that is open already is cancelled.</summary>
        public static Task<string> Choose(string what)
        {
            _pending?.TrySetResult(null);
            _pending = new TaskCompletionSource<string>();
            Waiting = what;
            return _pending.Task;
        }

        /// <summary>Closes the chooser with the path of the chosen file, or null when the user cancels.</summary>
        public static void Answer(string path)
        {
            var pending = _pending;
            _pending = null;
            Waiting = null;
            pending?.SetResult(path);
        }
    }
}
