// Stand-in for the phone: shows the app's pages the way a platform renderer would, and
// shows the app's dialogs and picker choices, answered by the next input line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Patriot.Host
{
    public class Phone
    {
        class Question
        {
            public string Text;
            public Func<string, bool> Answer;
        }

        readonly Application _app;
        readonly List<Question> _questions = new List<Question>();
        readonly HashSet<IShellContentController> _failedContents = new HashSet<IShellContentController>();
        Page _shown;

        public Phone(Application app)
        {
            _app = app;
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, args) => ShowAlert(args));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, args) => ShowActionSheet(args));
            MessagingCenter.Subscribe<Page, PromptArguments>(this, Page.PromptSignalName, (page, args) => ShowPrompt(args));

            // A new main page (for example a new Shell after signing in) is shown in place of the old one.
            app.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage))
                {
                    Present();
                }
            };
            app.ModalPushed += (sender, e) => Enable();
            app.DescendantAdded += (sender, e) => WatchFocus(e.Element);
            foreach (var element in app.Descendants())
            {
                WatchFocus(element);
            }
        }

        public Page MainPage => _shown;

        /// <summary>
        /// The page on top: a modal page, else the Shell's or navigation page's current page.
        /// </summary>
        public Page CurrentPage => Top(_shown?.Navigation.ModalStack.LastOrDefault() ?? _shown);

        /// <summary>
        /// The navigation of what is on top: a modal page's, else the main page's (for a Shell, its current section's).
        /// </summary>
        public INavigation Navigation => NavigationOf(_shown?.Navigation.ModalStack.LastOrDefault() ?? _shown);

        public bool HasQuestion => _questions.Count > 0;

        /// <summary>
        /// Shows the app's main page, if it is not the one shown already.
        /// </summary>
        public void Present()
        {
            var page = _app.MainPage;
            if (page == _shown || page == null)
            {
                return;
            }
            _shown?.SendDisappearing();
            _shown = page;
            if (page is Shell shell)
            {
                // Shell raises Navigated only once the new page has appeared, so the page is made
                // when the Shell's state changes, after the navigation step that changed it.
                shell.PropertyChanged += (sender, e) =>
                {
                    if (e.PropertyName == nameof(Shell.CurrentState) || e.PropertyName == nameof(Shell.CurrentItem))
                    {
                        Device.BeginInvokeOnMainThread(Enable);
                    }
                };
                shell.Navigated += (sender, e) => Enable();
            }
            else if (page is NavigationPage navigationPage)
            {
                navigationPage.Pushed += (sender, e) => Enable();
            }
            Enable();
            page.SendAppearing();
        }

        /// <summary>
        /// A renderer's part for the pages on screen: makes the page of the Shell's current
        /// content, and marks all shown pages as having a platform, so their dialogs go out.
        /// </summary>
        public void Enable()
        {
            if (_shown == null)
            {
                return;
            }
            if (_shown is Shell shell && shell.CurrentItem?.CurrentItem?.CurrentItem is IShellContentController content
                && !_failedContents.Contains(content))
            {
                try
                {
                    content.GetOrCreateContent();
                }
                catch (Exception e)
                {
                    // Reported once; the screen then shows no page, and the menu still works.
                    _failedContents.Add(content);
                    Console.WriteLine("app error (a phone would close the app): the page could not be made: " + e);
                }
            }
            var pages = new List<Page> { _shown, Top(_shown) };
            pages.AddRange(NavigationOf(_shown).NavigationStack);
            foreach (var modal in _shown.Navigation.ModalStack)
            {
                pages.Add(modal);
                pages.Add(Top(modal));
                pages.AddRange(NavigationOf(modal).NavigationStack);
            }
            foreach (var page in pages.Where(p => p != null && !p.IsPlatformEnabled))
            {
                page.IsPlatformEnabled = true;
            }
        }

        static INavigation NavigationOf(Page page)
        {
            return page is Shell shell ? shell.CurrentItem?.CurrentItem?.Navigation ?? shell.Navigation : page?.Navigation;
        }

        static Page Top(Page page)
        {
            switch (page)
            {
                case Shell shell:
                    return shell.CurrentPage;
                case NavigationPage navigationPage:
                    return navigationPage.CurrentPage;
                default:
                    return page;
            }
        }

        /// <summary>
        /// Gives the input line to the dialog on top; false if no dialog is open.
        /// </summary>
        public bool Answer(string line)
        {
            if (_questions.Count == 0)
            {
                return false;
            }
            var question = _questions[_questions.Count - 1];
            _questions.Remove(question);
            var others = _questions.ToList();
            if (!question.Answer(line.Trim()))
            {
                _questions.Add(question);
                Console.WriteLine("error: a dialog is open" + Environment.NewLine + question.Text);
                return true;
            }

            // A dialog under the answered one shows again; one opened by the answer was printed already.
            var top = _questions.LastOrDefault();
            if (top != null && others.Contains(top))
            {
                Console.WriteLine(top.Text);
            }
            return true;
        }

        void Ask(string text, string hint, Func<string, bool> answer)
        {
            var question = new Question { Text = text + Environment.NewLine + "  (" + hint + ")", Answer = answer };
            _questions.Add(question);
            Console.WriteLine(question.Text);
        }

        /// <summary>
        /// The dialog's text: a heading line, and the message lines when there is a message.
        /// </summary>
        static string DialogText(string kind, string title, string message)
        {
            var text = "--- " + kind + (string.IsNullOrEmpty(title) ? "" : ": " + title);
            return string.IsNullOrEmpty(message) ? text : text + Environment.NewLine + "  " + message.Replace("\n", "\n  ");
        }

        /// <summary>
        /// The index of the button named by the answer, by its number (from 1) or its text; -1 if none.
        /// </summary>
        static int Choose(string answer, IList<string> buttons)
        {
            if (int.TryParse(answer, out var number) && number >= 1 && number <= buttons.Count)
            {
                return number - 1;
            }
            var index = buttons.IndexOf(buttons.FirstOrDefault(b => string.Equals(b, answer, StringComparison.OrdinalIgnoreCase)));
            return index;
        }

        static string ButtonList(IList<string> buttons)
        {
            return string.Join("  ", buttons.Select((b, i) => "[" + (i + 1) + "] " + b));
        }

        void ShowAlert(AlertArguments args)
        {
            var buttons = new[] { args.Accept, args.Cancel }.Where(b => b != null).ToList();
            Ask(DialogText("alert", args.Title, args.Message) + Environment.NewLine + "  " + ButtonList(buttons),
                "answer with a button's text or number", answer =>
                {
                    var index = Choose(answer, buttons);
                    if (index < 0)
                    {
                        return false;
                    }
                    args.SetResult(buttons[index] == args.Accept && args.Accept != null);
                    return true;
                });
        }

        void ShowActionSheet(ActionSheetArguments args)
        {
            var buttons = new[] { args.Destruction }.Concat(args.Buttons ?? new string[0]).Concat(new[] { args.Cancel })
                .Where(b => b != null).ToList();
            Ask(DialogText("choose", args.Title, null) + Environment.NewLine + "  " + ButtonList(buttons),
                "answer with a button's text or number", answer =>
                {
                    var index = Choose(answer, buttons);
                    if (index < 0)
                    {
                        return false;
                    }
                    args.SetResult(buttons[index]);
                    return true;
                });
        }

        void ShowPrompt(PromptArguments args)
        {
            var field = string.IsNullOrEmpty(args.InitialValue) ? "(" + args.Placeholder + ")" : "\"" + args.InitialValue + "\"";
            var text = DialogText("prompt", args.Title, args.Message) + Environment.NewLine + "  field: " + field
                + "  [" + args.Accept + "]  [" + args.Cancel + "]";
            Ask(text, "type the text to press " + args.Accept + ", or [" + args.Cancel + "] to cancel", answer =>
            {
                if (answer == "[" + args.Cancel + "]")
                {
                    args.SetResult(null);
                }
                else
                {
                    args.SetResult(args.MaxLength >= 0 && answer.Length > args.MaxLength ? answer.Substring(0, args.MaxLength) : answer);
                }
                return true;
            });
        }

        /// <summary>
        /// Pickers open their choice when the app gives them focus, as a tap on them would.
        /// </summary>
        void WatchFocus(Element element)
        {
            if (element is Picker || element is DatePicker || element is TimePicker)
            {
                var view = (VisualElement)element;
                view.FocusChangeRequested -= OnFocusChangeRequested;
                view.FocusChangeRequested += OnFocusChangeRequested;
            }
        }

        void OnFocusChangeRequested(object sender, VisualElement.FocusRequestArgs e)
        {
            e.Result = true;
            if (e.Focus)
            {
                OpenChoice((VisualElement)sender);
            }
        }

        /// <summary>
        /// Opens the choice of a picker, date picker or time picker, as a tap on it does.
        /// An empty answer closes the choice with nothing changed.
        /// </summary>
        public void OpenChoice(VisualElement view)
        {
            var controller = (IElementController)view;
            controller.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
            Func<string, bool> choose;
            string text;
            string hint;
            switch (view)
            {
                case Picker picker:
                    var items = picker.Items.ToList();
                    text = DialogText("picker", picker.Title, null) + Environment.NewLine + "  " + ButtonList(items);
                    hint = "answer with an item's text or number, or an empty line to cancel";
                    choose = answer =>
                    {
                        var index = Choose(answer, items);
                        if (index >= 0)
                        {
                            picker.SelectedIndex = index;
                        }
                        return index >= 0;
                    };
                    break;
                case DatePicker datePicker:
                    text = DialogText("date", null, datePicker.Date.ToString("yyyy-MM-dd"));
                    hint = "answer with a date yyyy-MM-dd, or an empty line to cancel";
                    choose = answer =>
                    {
                        var ok = DateTime.TryParseExact(answer, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date);
                        if (ok)
                        {
                            datePicker.Date = date;
                        }
                        return ok;
                    };
                    break;
                default:
                    var timePicker = (TimePicker)view;
                    text = DialogText("time", null, timePicker.Time.ToString(@"hh\:mm"));
                    hint = "answer with a time HH:mm, or an empty line to cancel";
                    choose = answer =>
                    {
                        var ok = TimeSpan.TryParseExact(answer, @"h\:mm", CultureInfo.InvariantCulture, out var time);
                        if (ok)
                        {
                            timePicker.Time = time;
                        }
                        return ok;
                    };
                    break;
            }
            Ask(text, hint, answer =>
            {
                if (answer.Length > 0 && !choose(answer))
                {
                    return false;
                }
                controller.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
                return true;
            });
        }
    }
}
