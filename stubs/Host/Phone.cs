// The phone stand-in: starts the server stand-in, runs the app headless on one UI thread, calls
// the page lifecycle as a platform would, shows the page on top as text and acts as a finger.
// The console (Program.cs) and the tests drive the app through this class alike.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using Switch = Xamarin.Forms.Switch;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Acr.UserDialogs;
using Microsoft.AspNetCore.Builder;
using Plugin.Connectivity;
using Plugin.Share;
using Plugins;
using NRIApp;
using NRIApp.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Host
{
    /// <summary>Counts the app's HTTP requests under way, from the runtime's own diagnostics.</summary>
    sealed class HttpRequests : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>, IDisposable
    {
        public int InFlight;
        /// <summary>Requests answered so far; the app's code takes each answer up on the UI thread soon after.</summary>
        public int Answered;
        private readonly IDisposable _all;
        private readonly List<IDisposable> _subscriptions = new List<IDisposable>();

        public HttpRequests() { _all = DiagnosticListener.AllListeners.Subscribe(this); }

        public void OnNext(DiagnosticListener listener)
        {
            if (listener.Name == "HttpHandlerDiagnosticListener")
                lock (_subscriptions) _subscriptions.Add(listener.Subscribe(this, name => name.StartsWith("System.Net.Http.HttpRequestOut")));
        }

        public void OnNext(KeyValuePair<string, object> value)
        {
            if (value.Key.EndsWith(".Start")) Interlocked.Increment(ref InFlight);
            else if (value.Key.EndsWith(".Stop")) { Interlocked.Increment(ref Answered); Interlocked.Decrement(ref InFlight); }
        }

        public void OnCompleted() { }
        public void OnError(Exception error) { }

        public void Dispose()
        {
            _all.Dispose();
            lock (_subscriptions) _subscriptions.ForEach(s => s.Dispose());
        }
    }

    public sealed class Phone : IDisposable
    {
        public WebApplication Server { get; private set; }
        public App App { get; private set; }
        /// <summary>Alerts, toasts, opened links and errors since the last screen.</summary>
        public readonly List<string> Notes = new List<string>();
        /// <summary>Every note since the start, for tests.</summary>
        public readonly List<string> AllNotes = new List<string>();

        private readonly UiContext _ui = new UiContext();
        private readonly SynchronizationContext _previous = SynchronizationContext.Current;
        private List<Page> _shown = new List<Page>();
        private object _dialog;
        private readonly HttpRequests _requests = new HttpRequests();
        /// <summary>Pool threads at work while the app is idle (the test runner's own, say): the fewest seen.</summary>
        private int _idleWorkers = BusyWorkers();
        /// <summary>Answers whose code has run on the UI thread.</summary>
        private int _answered;

        public static Phone Start()
        {
            var phone = new Phone();
            SynchronizationContext.SetSynchronizationContext(phone._ui);
            // A phone in the US: amounts show in dollars.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
            phone._ui.Stamp = () => phone._requests.Answered;
            phone._ui.OnError = ex => phone.Note("error: " + ex.GetBaseException().Message);
            var services = new PlatformServices(phone._ui) { OpenedUri = uri => phone.Note("opened: " + uri) };
            ((CrossShare)CrossShare.Current).Sheet = message => phone.Note("shared: " + message.Title + " - " + message.Text + " " + message.Url);
            Device.PlatformServices = services;
            Device.Info = new DeviceInfoStub();
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            DependencyService.Register<NRIApp.Helpers.DependencyServices.IBaseUrl, BaseUrl>();
            DependencyService.RegisterSingleton<NRIApp.Shared.Models.MessageInterface>(new Toast(phone));
            DependencyService.Register<NRIApp.Abstraction.INavigationView, NavigationView>();
            MessagingCenter.Subscribe<Page, AlertArguments>(phone, Page.AlertSignalName, (page, args) => phone.OnAlert(args));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(phone, Page.ActionSheetSignalName, (page, args) => phone.OnDialog(args, "choose: " + args.Title));
            MessagingCenter.Subscribe<Page, PromptArguments>(phone, Page.PromptSignalName, (page, args) => phone.OnDialog(args, "prompt: " + args.Title + " - " + args.Message));

            phone.Network(true);
            phone.Server = Api.Server.Start("http://127.0.0.1:0");
            Commonsettings.ApiBaseUrl = phone.Server.Urls.First();
            Commonsettings.UserPid = "0";
            phone.App = new App();
            phone.Settle();
            return phone;
        }

        public void Dispose()
        {
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
            MessagingCenter.Unsubscribe<Page, PromptArguments>(this, Page.PromptSignalName);
            SynchronizationContext.SetSynchronizationContext(_previous);
            Server.StopAsync().Wait();
            _requests.Dispose();
        }

        public void Note(string text)
        {
            lock (Notes) { Notes.Add(text); AllNotes.Add(text); }
        }

        private void OnAlert(AlertArguments args)
        {
            if (args.Accept == null)
            {
                Note("alert: " + args.Title + " - " + args.Message + " [" + args.Cancel + "]");
                // A one-button alert is answered with false as soon as it is raised, so the app's
                // awaited DisplayAlert goes on at once. On a device, that task completes only when
                // the user dismisses the alert.
                args.SetResult(false);
            }
            else
                OnDialog(args, "alert: " + args.Title + " - " + args.Message);
        }

        private void OnDialog(object args, string text)
        {
            _dialog = args;
            Note(text);
        }

        /// <summary>The page the user sees: the top modal page, else the main page's current page.</summary>
        public Page Top => _shown.LastOrDefault(p => !(p is NavigationPage));

        /// <summary>Runs one console command and returns what the phone shows after it.</summary>
        public string Run(string line)
        {
            var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            var rest = words.Length > 1 ? line.Trim().Substring(words[0].Length).Trim() : "";
            try
            {
                switch (words[0])
                {
                    case "show": break;
                    case "type": Type(words[1], rest.Substring(words[1].Length).Trim()); break;
                    case "tap":
                        if (words.Length > 2 && int.TryParse(words[words.Length - 1], out int nth))
                            Tap(rest.Substring(0, rest.LastIndexOf(' ')).Trim(), nth);
                        else
                            Tap(rest);
                        break;
                    case "select": Select(words[1], int.Parse(words[2])); break;
                    case "pick": Pick(words[1], int.Parse(words[2])); break;
                    case "scroll": Scroll(words[1]); break;
                    case "back": Back(); break;
                    case "network": Network(words[1] == "on"); break;
                    case "choose": Choose(rest); break;
                    default: Note("commands: show, type NAME TEXT, tap NAME-or-TEXT [N], select LIST N, pick NAME N, scroll LIST, back, network on|off, choose [PATH], quit"); break;
                }
            }
            catch (Exception ex) when (ex is InvalidOperationException || ex is IndexOutOfRangeException || ex is FormatException)
            {
                Note(ex.Message);
            }
            Settle();
            return Screen();
        }

        /// <summary>
        /// Runs the UI thread until the app is idle: nothing queued, no handler and no server call
        /// under way (or a dialog waits for the user), and the lifecycle sent to the shown pages.
        /// </summary>
        public void Settle()
        {
            var clock = Stopwatch.StartNew();
            long lastWork = 0, quietSince = 0;
            while (clock.ElapsedMilliseconds < 10000)
            {
                if (_ui.RunOne(5, out int stamp) || UpdateShownPages())
                {
                    _answered = Math.Max(_answered, stamp);
                    lastWork = quietSince = clock.ElapsedMilliseconds;
                    continue;
                }
                int busy = BusyWorkers();
                _idleWorkers = Math.Min(_idleWorkers, busy);
                bool answerPending = _requests.Answered > _answered && clock.ElapsedMilliseconds - lastWork < 5000;
                if (_dialog == null && FileChooser.Waiting == null && (_ui.Operations > 0 || _requests.InFlight > 0 || answerPending || busy > _idleWorkers))
                    quietSince = clock.ElapsedMilliseconds;
                else if (clock.ElapsedMilliseconds - quietSince >= 60)
                    return;
            }
        }

        /// <summary>Pool threads at work now (the app's code between its awaits, say).</summary>
        private static int BusyWorkers()
        {
            ThreadPool.GetMaxThreads(out int max, out _);
            ThreadPool.GetAvailableThreads(out int available, out _);
            return max - available + (int)ThreadPool.PendingWorkItemCount;
        }

        private List<Page> ShownChain()
        {
            var chain = new List<Page>();
            var modals = App.MainPage.Navigation.ModalStack;
            Page page = modals.Count > 0 ? modals[modals.Count - 1] : App.MainPage;
            while (page != null)
            {
                chain.Add(page);
                if (page is MasterDetailPage md)
                {
                    chain.Add(md.Master);
                    page = md.Detail;
                }
                else
                    page = (page as IPageContainer<Page>)?.CurrentPage;
            }
            return chain;
        }

        /// <summary>Sends Disappearing to the pages no longer shown and Appearing to the new ones.</summary>
        private bool UpdateShownPages()
        {
            var now = ShownChain();
            if (now.SequenceEqual(_shown))
                return false;
            foreach (var gone in _shown.Where(p => !now.Contains(p)).Reverse().ToList())
                gone.SendDisappearing();
            var old = _shown;
            _shown = now;
            foreach (var page in now.Where(p => !old.Contains(p)))
            {
                // Marking the page platform-enabled and sending Appearing here does what a
                // device's renderers do when a page comes on screen. Pages that left get
                // Disappearing first, the most recently shown first.
                page.IsPlatformEnabled = true;
                page.SendAppearing();
            }
            return true;
        }

        // ---- what the screen shows ----

        private Dictionary<object, string> Names()
        {
            var names = new Dictionary<object, string>();
            foreach (var page in _shown)
            {
                for (var type = page.GetType(); type != null && type.Assembly != typeof(Page).Assembly; type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (typeof(Element).IsAssignableFrom(field.FieldType) && field.GetValue(page) is Element el && !names.ContainsKey(el))
                            names[el] = field.Name;
                if (NameScope.GetNameScope(page) is NameScope scope
                    && typeof(NameScope).GetField("_names", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(scope) is IDictionary<string, object> scoped)
                    foreach (var pair in scoped)
                        if (pair.Value != null && !names.ContainsKey(pair.Value))
                            names[pair.Value] = pair.Key;
            }
            return names;
        }

        /// <summary>The visible elements of an element, in order, with the list rows they hold.</summary>
        private IEnumerable<Element> Visible(Element element)
        {
            if (element is VisualElement ve && !ve.IsVisible)
                yield break;
            yield return element;
            IEnumerable<Element> children;
            if (element is MasterDetailPage md) children = new Element[] { md.Master, md.Detail };
            else if (element is ContentPage cp) children = new Element[] { cp.Content };
            else if (element is IPageContainer<Page> container) children = new Element[] { container.CurrentPage };
            else if (element is ListView) children = Enumerable.Empty<Element>();
            else if (element is Layout layout) children = ((ILayoutController)layout).Children;
            else children = Enumerable.Empty<Element>();
            foreach (var child in children.Where(c => c != null))
                foreach (var e in Visible(child))
                    yield return e;
        }

        private static IList<Cell> Rows(ListView list)
        {
            var rows = new List<Cell>();
            var items = list.TemplatedItems;
            for (int i = 0; i < items.Count; i++)
                rows.Add(items[i]);
            return rows;
        }

        private static string Text(Element e)
        {
            switch (e)
            {
                case Label l: return l.FormattedText != null ? string.Concat(l.FormattedText.Spans.Select(s => s.Text)) : l.Text;
                case Button b: return b.Text;
                case Image i: return (i.Source as FileImageSource)?.File ?? (i.Source as UriImageSource)?.Uri?.ToString();
                case ToolbarItem t: return string.IsNullOrEmpty(t.Text) ? (t.IconImageSource as FileImageSource)?.File : t.Text;
                default: return null;
            }
        }

        private static bool Tappable(Element e)
        {
            for (var v = e as View; v != null; v = v.Parent as View)
                if (v.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
                    return true;
            return false;
        }

        private static readonly MethodInfo GetIsBound = typeof(BindableObject).GetMethod("GetIsBound", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>Whether a binding sets the property: it shows the app's state.</summary>
        private static bool IsBound(BindableObject element, BindableProperty property) => (bool)GetIsBound.Invoke(element, new object[] { property });

        /// <summary>Whether the view that takes the tap also shows a text to tap it by.</summary>
        private bool TapHasText(View view)
        {
            while (!view.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
                view = (View)view.Parent;
            return Visible(view).OfType<Label>().Any(l => !string.IsNullOrEmpty(Text(l)));
        }

        private string Describe(Element e, Dictionary<object, string> names)
        {
            names.TryGetValue(e, out var name);
            var label = name == null ? "" : name + ": ";
            var tap = Tappable(e) ? " (tap)" : "";
            switch (e)
            {
                case Label l when !string.IsNullOrEmpty(Text(l)): return label + Text(l) + tap;
                case Button b: return label + "[" + b.Text + "]";
                case Entry en: return label + "entry '" + en.Text + "'" + (string.IsNullOrEmpty(en.Placeholder) ? "" : " (" + en.Placeholder + ")");
                case Editor ed: return label + "editor '" + ed.Text + "'" + (string.IsNullOrEmpty(ed.Placeholder) ? "" : " (" + ed.Placeholder + ")");
                case Picker p: return label + "picker '" + (p.SelectedItem ?? "") + "' (" + p.Title + ": " + string.Join(", ", p.Items) + ")";
                case DatePicker d: return (label == "" ? "DatePicker: " : label) + d.Date.ToString("yyyy-MM-dd");
                case Switch s: return label + "switch " + (s.IsToggled ? "on" : "off");
                case CheckBox c: return label + "check " + (c.IsChecked ? "on" : "off");
                case Slider sl: return label + "slider " + sl.Value;
                case ActivityIndicator a: return a.IsRunning ? label + "(loading)" : null;
                case WebView w when w.Source is HtmlWebViewSource html: return label + "web: " + html.Html;
                case Image i when Text(i) != null && (name != null || IsBound(i, Image.SourceProperty) || tap != "" && !TapHasText(i)):
                    return label + "image " + Text(i) + tap;
                case View v when v.GetType().GetProperty("LowerValue") is PropertyInfo lower:
                    return label + "range " + lower.GetValue(v) + "-" + v.GetType().GetProperty("UpperValue").GetValue(v);
                default: return name != null && tap != "" ? name + " (tap)" : null;
            }
        }

        public string Screen()
        {
            var names = Names();
            var text = new StringBuilder();
            lock (Notes)
            {
                foreach (var note in Notes)
                    text.AppendLine("! " + note);
                Notes.Clear();
            }
            var top = Top;
            text.AppendLine("== " + top?.Title);
            foreach (var item in top?.ToolbarItems ?? new List<ToolbarItem>())
                text.AppendLine("toolbar: " + Text(item));
            foreach (var e in Visible(_shown.First()))
            {
                if (e is ListView list)
                {
                    text.AppendLine((names.TryGetValue(list, out var n) ? n : "list") + ":");
                    int i = 0;
                    foreach (var row in Rows(list))
                    {
                        var view = (row as ViewCell)?.View;
                        var parts = view == null ? new List<string> { (row as TextCell)?.Text ?? row.BindingContext?.ToString() }
                            : Visible(view).Select(x => Describe(x, names)).Where(x => x != null).ToList();
                        text.AppendLine("  [" + ++i + "] " + string.Join(" | ", parts));
                    }
                    continue;
                }
                var line = Describe(e, names);
                if (line != null)
                    text.AppendLine(line);
            }
            if (((UserDialogs)UserDialogs.Instance).Loading != null)
                text.AppendLine("(loading " + ((UserDialogs)UserDialogs.Instance).Loading + ")");
            if (top != null && AdMob.Shown == top)
                text.AppendLine("(ad)");
            if (_dialog != null)
                text.AppendLine("dialog: " + DialogText());
            if (FileChooser.Waiting != null)
                text.AppendLine("dialog: choose a " + FileChooser.Waiting + " (choose PATH, or choose alone to cancel)");
            return text.ToString();
        }

        private string DialogText()
        {
            switch (_dialog)
            {
                case AlertArguments a: return a.Title + " - " + a.Message + " [" + a.Accept + "] [" + a.Cancel + "]";
                case ActionSheetArguments s: return s.Title + (s.Destruction == null ? "" : " [" + s.Destruction + "]") + " " + string.Join(" ", s.Buttons.Select(b => "[" + b + "]")) + (s.Cancel == null ? "" : " [" + s.Cancel + "]");
                case PromptArguments p: return p.Title + " - " + p.Message + " (type prompt TEXT)";
                default: return "";
            }
        }

        // ---- the finger ----

        /// <summary>Every visible element of the shown page, list rows included.</summary>
        private IEnumerable<Element> Everything()
        {
            foreach (var e in Visible(_shown.First()))
            {
                yield return e;
                if (e is ListView list)
                    foreach (var row in Rows(list).OfType<ViewCell>())
                        foreach (var x in Visible(row.View))
                            yield return x;
            }
        }

        private T Find<T>(string target, int nth = 1) where T : class
        {
            var names = Names();
            var matches = Everything().Where(e => e is T && ((names.TryGetValue(e, out var n) ? n : e.GetType().Name) == target
                || string.Equals(Text(e)?.Trim(), target, StringComparison.OrdinalIgnoreCase))).ToList();
            if (matches.Count < nth)
                throw new InvalidOperationException("nothing to " + typeof(T).Name.ToLower() + " called '" + target + "'" + (nth > 1 ? " #" + nth : ""));
            return matches[nth - 1] as T;
        }

        public void Tap(string target, int nth = 1)
        {
            if (_dialog != null && AnswerDialog(target))
                return;
            var item = Top?.ToolbarItems.FirstOrDefault(t => string.Equals(Text(t), target, StringComparison.OrdinalIgnoreCase));
            if (item != null)
            {
                ((IMenuItemController)item).Activate();
                return;
            }
            var element = Find<Element>(target, nth);
            if (element is Button button)
            {
                if (button.IsEnabled)
                    ((IButtonController)button).SendClicked();
                return;
            }
            for (var v = element as View; v != null; v = v.Parent as View)
            {
                var gesture = v.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
                if (gesture != null)
                {
                    gesture.SendTapped(v);
                    return;
                }
            }
            throw new InvalidOperationException("'" + target + "' can't be tapped");
        }

        private bool AnswerDialog(string answer)
        {
            bool Is(string text) => string.Equals(text, answer, StringComparison.OrdinalIgnoreCase);
            switch (_dialog)
            {
                case AlertArguments a when Is(a.Accept) || Is(a.Cancel):
                    _dialog = null;
                    a.SetResult(Is(a.Accept));
                    return true;
                case ActionSheetArguments s when s.Buttons.Any(Is) || Is(s.Cancel) || Is(s.Destruction):
                    _dialog = null;
                    s.SetResult(new[] { s.Cancel, s.Destruction }.Concat(s.Buttons).First(Is));
                    return true;
                default:
                    return false;
            }
        }

        public void Type(string name, string text)
        {
            if (name == "prompt" && _dialog is PromptArguments prompt)
            {
                _dialog = null;
                prompt.SetResult(text);
                return;
            }
            var element = Find<View>(name);
            if (element is InputView entry)
            {
                // The text is set in one step and Completed is raised straight away. On a device,
                // Text changes with each keystroke, and Completed is raised only when the user
                // presses the keyboard's return key.
                entry.Text = text;
                (entry as Entry)?.SendCompleted();
            }
            else if (element is DatePicker date)
                date.Date = DateTime.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
            else if (element.GetType().GetProperty("LowerValue") is PropertyInfo lower)
            {
                var range = text.Split('-');
                lower.SetValue(element, float.Parse(range[0]));
                element.GetType().GetProperty("UpperValue").SetValue(element, float.Parse(range[1]));
            }
            else
                throw new InvalidOperationException("can't type into '" + name + "'");
        }

        /// <summary>Answers the open file chooser with a file of this machine, or cancels it with none.</summary>
        public void Choose(string path)
        {
            if (FileChooser.Waiting == null)
                throw new InvalidOperationException("no file chooser is open");
            if (path.Length > 0 && !System.IO.File.Exists(path))
                throw new InvalidOperationException("no such file: " + path);
            FileChooser.Answer(path.Length > 0 ? System.IO.Path.GetFullPath(path) : null);
        }

        /// <summary>Switches the phone's network, as Plugin.Connectivity reports it.</summary>
        public void Network(bool on)
        {
            ((CrossConnectivity)CrossConnectivity.Current).IsConnected = on;
        }

        public void Select(string list, int row)
        {
            var view = Find<ListView>(list);
            var rows = Rows(view);
            if (row < 1 || row > rows.Count)
                throw new InvalidOperationException(list + " has no row " + row);
            // The row is tapped by index with no touch on screen, so a row is reachable even when
            // a device would need scrolling to show it.
            view.NotifyRowTapped(row - 1, rows[row - 1]);
        }

        public void Pick(string name, int index)
        {
            var picker = Find<Picker>(name);
            if (index < 1 || index > picker.Items.Count)
                throw new InvalidOperationException(name + " has no item " + index);
            // Setting SelectedIndex chooses the item directly. On a device, the user picks from a
            // popup that opens when the picker is tapped.
            picker.SelectedIndex = index - 1;
        }

        /// <summary>Scrolls a list to its end: each row appears, the last one too.</summary>
        public void Scroll(string list)
        {
            var view = Find<ListView>(list);
            // Every row gets ItemAppearing in one pass. A device raises it only as rows come into
            // view, so code waiting for the last row runs here within a single command.
            foreach (var row in Rows(view))
                view.SendCellAppearing(row);
        }

        public void Back()
        {
            var modals = App.MainPage.Navigation.ModalStack;
            // With no modal page, back is offered only to the main page and its answer is dropped.
            // On Android, a back press that no page handles leaves the app, which never happens
            // here.
            if (modals.Count > 0)
            {
                if (!modals[modals.Count - 1].SendBackButtonPressed())
                    App.MainPage.Navigation.PopModalAsync();
            }
            else
                App.MainPage.SendBackButtonPressed();
        }
    }
}
