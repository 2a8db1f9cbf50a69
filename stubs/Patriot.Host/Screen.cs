// Stand-in for the phone: reads what the screen would show of the current page, and
// numbers the controls that the commands refer to.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace Patriot.Host
{
    /// <summary>
    /// Renders a Xamarin.Forms page as plain text lines, all in the constructor: first the title
    /// line, then toolbar items, the Shell title view, Shell tabs when this page is the Shell's
    /// current page, and then the page's logical children. The children are walked recursively, and
    /// any invisible or fully transparent element is skipped. Tappables, entries, switches,
    /// pickers, dates, times, rows and maps are kept in lists in the order they are found, so each
    /// control's number is its count at that moment. While a list row is being walked, _row sends
    /// its lines and tappables to that row, and the row is then summed up as one line.
    /// </summary>
    public class Screen
    {
        /// <summary>
        /// Something that can be tapped: a button, a tappable label or area, a toolbar item, a tab.
        /// </summary>
        public class Tappable
        {
            public string Text;
            public Action Tap;
        }

        /// <summary>
        /// One row of a list, with its own lines and tappables.
        /// </summary>
        public class Row
        {
            public View List;
            public object Item;
            public int Index;
            public Cell Cell;
            public View View;
            public List<string> Lines = new List<string>();
            public List<Tappable> Tappables = new List<Tappable>();
        }

        public readonly List<string> Lines = new List<string>();
        public readonly List<Tappable> Tappables = new List<Tappable>();
        public readonly List<Entry> Entries = new List<Entry>();
        public readonly List<Switch> Switches = new List<Switch>();
        public readonly List<Picker> Pickers = new List<Picker>();
        public readonly List<DatePicker> Dates = new List<DatePicker>();
        public readonly List<TimePicker> Times = new List<TimePicker>();
        public readonly List<Row> Rows = new List<Row>();
        public readonly List<Xamarin.Forms.Maps.Map> Maps = new List<Xamarin.Forms.Maps.Map>();
        Row _row;

        public Screen(Page page)
        {
            if (page == null)
            {
                Lines.Add("(no page shown)");
                return;
            }
            Lines.Add("=== " + (string.IsNullOrEmpty(page.Title) ? "(no title)" : page.Title) + " [" + page.GetType().Name + "]"
                + (page.IsBusy ? " (busy)" : ""));
            foreach (var item in page.ToolbarItems)
            {
                AddTappable("[toolbar] " + item.Text, item.Text, () => ((IMenuItemController)item).Activate());
            }
            var titleView = Shell.GetTitleView(page);
            if (titleView != null)
            {
                Walk(titleView);
            }
            AddShellTabs(page);
            foreach (var child in ((IElementController)page).LogicalChildren)
            {
                Walk(child);
            }
        }

        /// <summary>
        /// Whether the page shows a running loading indicator.
        /// </summary>
        public static bool IsLoading(Element element)
        {
            if (element is VisualElement visual && !visual.IsVisible)
            {
                return false;
            }
            return (element as ActivityIndicator)?.IsRunning == true
                || (element != null && ((IElementController)element).LogicalChildren.Any(IsLoading));
        }

        public override string ToString()
        {
            return string.Join(Environment.NewLine, Lines);
        }

        void AddLine(string line)
        {
            (_row?.Lines ?? Lines).Add(_row == null ? "  " + line : line);
        }

        void AddTappable(string line, string text, Action tap)
        {
            AddLine(line);
            (_row?.Tappables ?? Tappables).Add(new Tappable { Text = text, Tap = tap });
        }

        /// <summary>
        /// The Shell's bottom tabs (sections of the current item) and top tabs (contents of the current section).
        /// </summary>
        void AddShellTabs(Page page)
        {
            var shell = Application.Current?.MainPage as Shell;
            var section = shell?.CurrentItem?.CurrentItem;
            if (section == null || shell.CurrentPage != page)
            {
                return;
            }
            var sections = shell.CurrentItem.Items.Where(s => s.IsVisible).ToList();
            if (sections.Count > 1)
            {
                foreach (var tab in sections)
                {
                    AddTappable("[tab" + (tab == section ? ", selected" : "") + "] " + tab.Title, tab.Title, () => shell.CurrentItem.CurrentItem = tab);
                }
            }
            var contents = section.Items.Where(c => c.IsVisible).ToList();
            if (contents.Count > 1)
            {
                foreach (var tab in contents)
                {
                    AddTappable("[top tab" + (tab == section.CurrentItem ? ", selected" : "") + "] " + tab.Title, tab.Title, () => section.CurrentItem = tab);
                }
            }
        }

        void Walk(Element element)
        {
            if (element is VisualElement visual && (!visual.IsVisible || visual.Opacity == 0))
            {
                return;
            }
            var view = element as View;
            var tap = view?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
            if (tap != null)
            {
                // A tappable label or area is one line with all its texts.
                var text = string.Join(" ", Texts(view).Distinct());
                if (text.Length == 0)
                {
                    text = ImageName(view.LogicalChildren.OfType<Image>().FirstOrDefault()?.Source ?? (view as Image)?.Source) ?? "(area)";
                }
                // A tab of a tab strip says whether it is the chosen one.
                var selected = view.GetType().GetProperty("IsSelected")?.GetValue(view) is true;
                AddTappable("[tap" + (selected ? ", selected" : "") + Dimmed(view) + "] " + text, text, () => tap.SendTapped(view));
                return;
            }
            switch (element)
            {
                case Label label:
                    ShowLabel(label);
                    break;
                case Button button:
                    var buttonText = !string.IsNullOrEmpty(button.Text) ? button.Text : ImageName(button.ImageSource) ?? "(button)";
                    AddTappable("[button" + (button.IsEnabled ? "" : ", disabled") + Dimmed(button) + "] " + buttonText, buttonText,
                        () => Press(button, button));
                    break;
                case ImageButton imageButton:
                    var imageName = ImageName(imageButton.Source) ?? "(image button)";
                    AddTappable("[image button" + (imageButton.IsEnabled ? "" : ", disabled") + Dimmed(imageButton) + "] " + imageName, imageName,
                        () => Press(imageButton, imageButton));
                    break;
                case Entry input:
                    Entries.Add(input);
                    var value = string.IsNullOrEmpty(input.Text) ? "(" + input.Placeholder + ")"
                        : "\"" + (input.IsPassword ? new string('•', input.Text.Length) : input.Text) + "\"";
                    AddLine("entry " + Entries.Count + ": " + value + (input.IsEnabled ? "" : " (disabled)"));
                    break;
                case Switch toggle:
                    Switches.Add(toggle);
                    AddLine("switch " + Switches.Count + ": " + (toggle.IsToggled ? "on" : "off"));
                    break;
                case Picker picker:
                    Pickers.Add(picker);
                    AddLine("picker " + Pickers.Count + (string.IsNullOrEmpty(picker.Title) ? "" : " (" + picker.Title + ")") + ": "
                        + (picker.SelectedIndex >= 0 ? picker.Items[picker.SelectedIndex] : "(none)")
                        + "  [" + string.Join(" | ", picker.Items) + "]");
                    break;
                case DatePicker datePicker:
                    Dates.Add(datePicker);
                    AddLine("date " + Dates.Count + ": " + datePicker.Date.ToString("yyyy-MM-dd"));
                    break;
                case TimePicker timePicker:
                    Times.Add(timePicker);
                    AddLine("time " + Times.Count + ": " + timePicker.Time.ToString(@"hh\:mm"));
                    break;
                case ActivityIndicator indicator:
                    if (indicator.IsRunning)
                    {
                        AddLine("(loading...)");
                    }
                    break;
                case WebView webView:
                    ShowWebView(webView);
                    break;
                case ListView listView:
                    ShowListView(listView);
                    break;
                case View map when IsMap(map):
                    ShowMap(map);
                    break;
                default:
                    foreach (var child in ((IElementController)element).LogicalChildren)
                    {
                        Walk(child);
                    }
                    break;
            }
        }

        /// <summary>
        /// A control drawn partly see-through looks dimmed.
        /// </summary>
        static string Dimmed(VisualElement view)
        {
            return view.Opacity < 1 ? ", dimmed" : "";
        }

        static void Press(VisualElement view, IButtonController button)
        {
            if (!view.IsEnabled)
            {
                throw new CommandException("that button is disabled");
            }
            button.SendPressed();
            button.SendReleased();
            button.SendClicked();
        }

        void ShowLabel(Label label)
        {
            var spans = label.FormattedText?.Spans;
            var text = spans != null ? string.Concat(spans.Select(s => s.Text)) : label.Text;
            if (!string.IsNullOrWhiteSpace(text))
            {
                AddLine(text.Replace("\n", " "));
            }
            foreach (var span in spans ?? Enumerable.Empty<Span>())
            {
                var tap = span.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
                if (tap != null)
                {
                    AddTappable("[tap] " + span.Text, span.Text, () => tap.SendTapped(label));
                }
            }
        }

        /// <summary>
        /// The visible texts inside a view: labels, buttons, and views with a "Label" text (tab items).
        /// </summary>
        static IEnumerable<string> Texts(Element element)
        {
            if (element is VisualElement visual && !visual.IsVisible)
            {
                yield break;
            }
            var text = element switch
            {
                Label label => label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text,
                Button button => button.Text,
                _ => element.GetType().GetProperty("Label")?.GetValue(element) as string,
            };
            if (!string.IsNullOrWhiteSpace(text))
            {
                yield return text.Replace("\n", " ");
            }
            foreach (var child in ((IElementController)element).LogicalChildren)
            {
                foreach (var childText in Texts(child))
                {
                    yield return childText;
                }
            }
        }

        static string ImageName(ImageSource source)
        {
            switch (source)
            {
                case FileImageSource file:
                    return file.File;
                case UriImageSource uri:
                    return uri.Uri?.ToString();
                case FontImageSource font:
                    return "glyph " + font.Glyph;
                default:
                    return source?.GetType().Name;
            }
        }

        void AddRow(Row row)
        {
            Rows.Add(row);
            var outer = _row;
            _row = row;
            if (row.View != null)
            {
                Walk(row.View);
            }
            else if (row.Cell is TextCell textCell)
            {
                AddLine(textCell.Text + (string.IsNullOrEmpty(textCell.Detail) ? "" : " / " + textCell.Detail));
            }
            else if (row.Cell == null)
            {
                AddLine(row.Item?.ToString() ?? "");
            }
            _row = outer;
            AddLine("row " + Rows.Count + ": " + string.Join(" | ", row.Lines));
        }

        void ShowListView(ListView listView)
        {
            if (listView.Header is View header)
            {
                Walk(header);
            }
            var cells = ((ITemplatedItemsView<Cell>)listView).TemplatedItems;
            for (var i = 0; i < cells.Count; i++)
            {
                var cell = cells[i];
                AddRow(new Row { List = listView, Item = cell.BindingContext, Index = i, Cell = cell, View = (cell as ViewCell)?.View });
            }
            if (listView.Footer is View footer)
            {
                Walk(footer);
            }
        }

        void ShowWebView(WebView webView)
        {
            switch (webView.Source)
            {
                case UrlWebViewSource url:
                    AddLine("web page: " + url.Url);
                    break;
                case HtmlWebViewSource html:
                    var text = Regex.Replace(html.Html ?? "", "<(script|style)[^>]*>.*?</\\1>", " ", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                    text = Regex.Replace(WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]+>", " ")), "\\s+", " ").Trim();
                    AddLine("web page: " + text);
                    break;
            }
        }

        static bool IsMap(View view)
        {
            for (var type = view.GetType(); type != null; type = type.BaseType)
            {
                if (type.FullName == "Xamarin.Forms.Maps.Map")
                {
                    return true;
                }
            }
            return false;
        }

        void ShowMap(dynamic map)
        {
            Maps.Add((Xamarin.Forms.Maps.Map)map);
            try
            {
                var region = map.VisibleRegion;
                AddLine("map (" + map.MapType + "): " + (region == null ? "no region shown"
                    : "centre " + Position(region.Center) + ", radius " + ((double)region.Radius.Meters).ToString("F0") + " m"));
                foreach (var pin in map.Pins)
                {
                    AddLine("  pin \"" + pin.Label + "\" at " + Position(pin.Position));
                }
                foreach (var mapElement in map.MapElements)
                {
                    if (mapElement.GetType().Name == "Circle")
                    {
                        AddLine("  circle centre " + Position(mapElement.Center) + ", radius " + ((double)mapElement.Radius.Meters).ToString("F0") + " m");
                    }
                }
            }
            catch (Exception e)
            {
                AddLine("map (cannot be read: " + e.Message + ")");
            }
        }

        static string Position(dynamic position)
        {
            return ((double)position.Latitude).ToString("F5") + ", " + ((double)position.Longitude).ToString("F5");
        }
    }
}
