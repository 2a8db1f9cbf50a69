// Stand-in for the phone: starts the app, shows its screens as text and turns input lines
// into touches. Commands are read one a line from standard input; the end of input quits.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Xamarin.Forms;
using Patriot.Services;

namespace Patriot.Host
{
    /// <summary>
    /// Main sets the platform up, registers the push and keyboard services as singletons, and
    /// builds the App and its Phone inside one Run, so a failure there is printed and Main returns
    /// if no Phone was made. A background thread copies each input line into a queue and wakes the
    /// loop, so the app keeps running between lines. The main loop repeats four steps: run until
    /// idle, print the screen (not while the phone holds a question), wait for a line, then pass
    /// that line either to the question as its answer or to Execute. Execute always runs inside
    /// Run, so a CommandException prints as a single line and other errors are reported without
    /// stopping the program. Each command works on a new Screen of the current page. Controls and
    /// rows are numbered from 1. Text is matched exactly, ignoring case, first, and then as a
    /// substring.
    /// </summary>
    public class Program
    {
        const string Help = "commands: show | tap TEXT | tap ROW TEXT | type N TEXT | toggle N | pick N ITEM | date N yyyy-MM-dd"
            + " | time N HH:mm | select ROW | pinch LAT,LON METRES | menu | menu TITLE | back | up | push UNIT_ID EVENT [dialog] [VEHICLE]"
            + " | sleep | resume | wait SECONDS | quit";

        static MainLoop _loop;
        static Phone _phone;
        static Application _app;
        static PushService _push;
        static string _lastScreen;

        public static void Main(string[] args)
        {
            // A phone always has the app's data folder.
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
            _loop = PhonePlatform.Start();
            _push = new PushService();
            DependencyService.RegisterSingleton<IFCMHelper>(_push);
            DependencyService.RegisterSingleton<IKeyboardHelper>(new KeyboardHelper());

            _loop.Run(() =>
            {
                _app = new App();
                _phone = new Phone(_app);
                _app.SendStart();
                _phone.Present();
            });
            if (_phone == null)
            {
                return;
            }

            // Lines are read on their own thread, so the app keeps running while the user thinks.
            var lines = new ConcurrentQueue<string>();
            var ended = false;
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    lines.Enqueue(line);
                    _loop.Wake();
                }
                ended = true;
                _loop.Wake();
            }) { IsBackground = true }.Start();

            var command = "show";
            while (true)
            {
                _loop.RunUntilIdle(() => Screen.IsLoading(_phone.CurrentPage) && !_phone.HasQuestion);
                if (!_phone.HasQuestion)
                {
                    ShowScreen(command == "show");
                }
                _loop.RunUntil(() => !lines.IsEmpty || ended, TimeSpan.FromDays(365));
                if (!lines.TryDequeue(out var line))
                {
                    break;
                }
                if (Console.IsInputRedirected)
                {
                    Console.WriteLine("> " + line);
                }
                if (_phone.HasQuestion)
                {
                    _loop.Run(() => _phone.Answer(line));
                    command = "answer";
                    continue;
                }
                command = line.Trim().Split(' ')[0].ToLowerInvariant();
                if (command == "quit")
                {
                    break;
                }
                if (command.Length > 0)
                {
                    _loop.Run(() => Execute(line.Trim()));
                }
            }
            Console.WriteLine("phone: the app goes to sleep and is closed");
            _loop.Run(() => _app.SendSleep());
            _loop.RunUntilIdle(() => Screen.IsLoading(_phone.CurrentPage));
            Environment.Exit(0);
        }

        /// <summary>
        /// Prints the current page; after a command only when it changed.
        /// </summary>
        static void ShowScreen(bool always)
        {
            string text = null;
            _loop.Run(() =>
            {
                _phone.Enable();
                text = new Screen(_phone.CurrentPage).ToString();
            });
            Console.WriteLine(always || text != _lastScreen ? text : "(screen unchanged)");
            _lastScreen = text;
        }

        static void Execute(string line)
        {
            var words = line.Split(' ', 2);
            var rest = words.Length > 1 ? words[1].Trim() : "";
            _phone.Enable();
            var screen = new Screen(_phone.CurrentPage);
            switch (words[0].ToLowerInvariant())
            {
                case "show":
                    break;
                case "tap":
                    Tap(screen, rest);
                    break;
                case "type":
                    var entry = Numbered(screen.Entries, "entry", rest, out var text);
                    if (!entry.IsEnabled || entry.IsReadOnly)
                    {
                        throw new CommandException("that field cannot be typed in");
                    }
                    entry.Text = entry.MaxLength >= 0 && text.Length > entry.MaxLength ? text.Substring(0, entry.MaxLength) : text;
                    break;
                case "toggle":
                    var toggle = Numbered(screen.Switches, "switch", rest, out _);
                    toggle.IsToggled = !toggle.IsToggled;
                    break;
                case "pick":
                    var picker = Numbered(screen.Pickers, "picker", rest, out var itemText);
                    var index = picker.Items.IndexOf(picker.Items.FirstOrDefault(i => string.Equals(i, itemText, StringComparison.OrdinalIgnoreCase))
                        ?? picker.Items.FirstOrDefault(i => i.IndexOf(itemText, StringComparison.OrdinalIgnoreCase) >= 0));
                    if (index < 0)
                    {
                        throw new CommandException("picker has no item \"" + itemText + "\"");
                    }
                    picker.SelectedIndex = index;
                    break;
                case "date":
                    var datePicker = Numbered(screen.Dates, "date picker", rest, out var dateText);
                    datePicker.Date = DateTime.TryParseExact(dateText, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date)
                        ? date : throw new CommandException("give the date as yyyy-MM-dd");
                    break;
                case "time":
                    var timePicker = Numbered(screen.Times, "time picker", rest, out var timeText);
                    timePicker.Time = TimeSpan.TryParseExact(timeText, @"h\:mm", CultureInfo.InvariantCulture, out var time)
                        ? time : throw new CommandException("give the time as HH:mm");
                    break;
                case "select":
                    Select(screen, rest);
                    break;
                case "pinch":
                    Pinch(screen, rest);
                    break;
                case "menu":
                    Menu(rest);
                    break;
                case "back":
                    Back();
                    break;
                case "up":
                    Up();
                    break;
                case "push":
                    var parts = rest.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length < 2)
                    {
                        throw new CommandException("usage: push UNIT_ID EVENT [dialog] [VEHICLE]");
                    }
                    var dialog = parts.Length > 2 && parts[2] == "dialog";
                    var vehicle = string.Join(" ", parts.Skip(dialog ? 3 : 2));
                    Console.WriteLine("phone: push notification for unit " + parts[0] + ", event " + parts[1]);
                    _push.ReceiveNotification(new NotificationEventArgs
                    {
                        P_unit_id = parts[0],
                        P_event = parts[1],
                        P_dialog = dialog,
                        P_vehicle = vehicle,
                    });
                    break;
                case "sleep":
                    _app.SendSleep();
                    break;
                case "resume":
                    _app.SendResume();
                    break;
                case "wait":
                    if (!double.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
                    {
                        throw new CommandException("usage: wait SECONDS");
                    }
                    _loop.RunUntil(() => false, TimeSpan.FromSeconds(seconds));
                    break;
                default:
                    throw new CommandException("unknown command; " + Help);
            }
        }

        /// <summary>
        /// The control numbered by the first word; the rest of the words come back as text.
        /// </summary>
        static T Numbered<T>(List<T> controls, string kind, string words, out string text)
        {
            var parts = words.Split(' ', 2);
            text = parts.Length > 1 ? parts[1] : "";
            if (!int.TryParse(parts[0], out var number) || number < 1 || number > controls.Count)
            {
                throw new CommandException("no " + kind + " numbered \"" + parts[0] + "\" on the screen (there are " + controls.Count + ")");
            }
            return controls[number - 1];
        }

        /// <summary>
        /// The tappable whose text is the given text, else the first that contains it.
        /// </summary>
        static Screen.Tappable Find(List<Screen.Tappable> tappables, string text)
        {
            return tappables.FirstOrDefault(t => string.Equals(t.Text, text, StringComparison.OrdinalIgnoreCase))
                ?? tappables.FirstOrDefault(t => t.Text != null && t.Text.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        static void Tap(Screen screen, string text)
        {
            var parts = text.Split(' ', 2);
            if (parts.Length == 2 && int.TryParse(parts[0], out var number) && number >= 1 && number <= screen.Rows.Count)
            {
                var inRow = Find(screen.Rows[number - 1].Tappables, parts[1]);
                if (inRow != null)
                {
                    inRow.Tap();
                    return;
                }
            }
            var tappable = Find(screen.Tappables, text) ?? Find(screen.Rows.SelectMany(r => r.Tappables).ToList(), text);
            if (tappable == null)
            {
                throw new CommandException("nothing to tap with the text \"" + text + "\"");
            }
            tappable.Tap();
        }

        /// <summary>
        /// A tap on a list row: selects it as the list does, or taps the row's own tappable.
        /// </summary>
        static void Select(Screen screen, string text)
        {
            if (!int.TryParse(text, out var number) || number < 1 || number > screen.Rows.Count)
            {
                throw new CommandException("no row numbered \"" + text + "\" on the screen (there are " + screen.Rows.Count + ")");
            }
            var row = screen.Rows[number - 1];
            switch (row.List)
            {
                case ListView listView:
                    listView.NotifyRowTapped(row.Index, row.Cell);
                    break;
                default:
                    if (row.Tappables.Count == 0)
                    {
                        throw new CommandException("a tap on that row does nothing");
                    }
                    row.Tappables[0].Tap();
                    break;
            }
        }

        /// <summary>
        /// The user drags and pinches the map until it shows the given metres around a place.
        /// </summary>
        static void Pinch(Screen screen, string text)
        {
            var parts = text.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
            var numbers = parts.Select(p => double.TryParse(p, NumberStyles.Float, CultureInfo.InvariantCulture, out var n) ? n : double.NaN).ToList();
            if (numbers.Count != 3 || numbers.Any(double.IsNaN) || numbers[2] <= 0)
            {
                throw new CommandException("usage: pinch LAT,LON METRES");
            }
            var map = screen.Maps.FirstOrDefault() ?? throw new CommandException("no map on the screen");
            map.SetVisibleRegion(Xamarin.Forms.Maps.MapSpan.FromCenterAndRadius(
                new Xamarin.Forms.Maps.Position(numbers[0], numbers[1]), Xamarin.Forms.Maps.Distance.FromMeters(numbers[2])));
        }

        static void Menu(string title)
        {
            // The flyout behaviour is taken from the nearest of the page and its Shell parents that sets it.
            var behavior = FlyoutBehavior.Flyout;
            for (Element element = _phone.CurrentPage; element != null; element = element.Parent)
            {
                if (element.IsSet(Shell.FlyoutBehaviorProperty))
                {
                    behavior = Shell.GetFlyoutBehavior(element);
                    break;
                }
            }
            if (!(_phone.MainPage is Shell shell) || behavior == FlyoutBehavior.Disabled || _phone.Navigation.ModalStack.Count > 0)
            {
                throw new CommandException("this screen has no menu");
            }
            var controller = (IShellController)shell;
            var items = controller.GenerateFlyoutGrouping().SelectMany(g => g)
                .Where(e => !(e is BaseShellItem b) || (b.IsVisible && b.FlyoutItemIsVisible))
                .Where(e => !(e is MenuItem m) || (m.IsEnabled && Shell.GetFlyoutItemIsVisible(m)))
                .ToList();
            string Title(Element e) => (e is BaseShellItem b ? b.Title : (e as MenuItem)?.Text) ?? "(no title)";
            if (title.Length == 0)
            {
                Console.WriteLine("--- menu");
                foreach (var item in items)
                {
                    var selected = item == shell.CurrentItem || item == shell.CurrentItem?.CurrentItem || item == shell.CurrentItem?.CurrentItem?.CurrentItem;
                    Console.WriteLine("  " + Title(item) + (selected ? "  (selected)" : ""));
                }
                return;
            }
            var chosen = items.FirstOrDefault(e => string.Equals(Title(e), title, StringComparison.OrdinalIgnoreCase))
                ?? items.FirstOrDefault(e => Title(e)?.IndexOf(title, StringComparison.OrdinalIgnoreCase) >= 0);
            if (chosen == null)
            {
                throw new CommandException("no menu item \"" + title + "\"");
            }
            controller.OnFlyoutItemSelected(chosen);
        }

        /// <summary>
        /// The hardware back button: a modal page gets it first, then the main page.
        /// </summary>
        static void Back()
        {
            var modal = _phone.MainPage.Navigation.ModalStack.LastOrDefault();
            if (modal != null)
            {
                if (!modal.SendBackButtonPressed())
                {
                    _phone.MainPage.Navigation.PopModalAsync();
                }
                return;
            }
            if (!_phone.MainPage.SendBackButtonPressed())
            {
                // Only this message stands for the window closing: unlike Android, the app is not
                // sent to sleep and keeps running here.
                Console.WriteLine("phone: back at the first page would close the app's window (the app would go to sleep)");
            }
        }

        /// <summary>
        /// The back arrow in the navigation bar: the page's back button command, else a pop.
        /// </summary>
        static void Up()
        {
            var page = _phone.CurrentPage;
            var behavior = Shell.GetBackButtonBehavior(page);
            if (behavior != null && !behavior.IsEnabled)
            {
                throw new CommandException("the back arrow is disabled");
            }
            if (behavior?.Command != null)
            {
                if (behavior.Command.CanExecute(behavior.CommandParameter))
                {
                    behavior.Command.Execute(behavior.CommandParameter);
                }
                return;
            }
            if (_phone.Navigation.NavigationStack.Count < 2)
            {
                throw new CommandException("this page has no back arrow");
            }
            _phone.Navigation.PopAsync();
        }
    }
}
