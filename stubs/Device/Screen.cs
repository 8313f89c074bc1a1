// What the phone shows (the page on top as text) and what a user's hands do on it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using Xamarin.Forms;
using Syncfusion.SfNumericTextBox.XForms;
using Syncfusion.SfDataGrid.XForms;
using Syncfusion.XForms.BadgeView;
using ZXing.Net.Mobile.Forms;

namespace ConsoleDevice
{
    public sealed partial class Phone
    {
        /// <summary>Rows made from a CollectionView's template, kept while its items stay the same.</summary>
        readonly ConditionalWeakTable<ItemsView, Rows> _rows = new ConditionalWeakTable<ItemsView, Rows>();

        sealed class Rows
        {
            public object Source;
            public List<View> Views = new List<View>();
        }

        /// <summary>The screen: the page on top, then notices (toasts, shares) and an open alert.</summary>
        public string Screen()
        {
            var text = new StringBuilder();
            text.Append(_ui.Invoke(() =>
            {
                var page = FindTop();
                var lines = new List<string>();
                var title = string.IsNullOrEmpty(page.Title) ? page.GetType().Name : page.Title;
                lines.Add("══ " + title + " ══");
                var tools = page.ToolbarItems.Where(t => t.IsEnabled).Select(t => "{" + (string.IsNullOrEmpty(t.Text) ? Name(page, t) ?? Source(t.IconImageSource) : t.Text) + "}").ToList();
                if (tools.Count > 0) lines.Add(string.Join(" ", tools));
                if (page is ContentPage content && content.Content != null)
                    lines.AddRange(Render(page, content.Content));
                return string.Join(Environment.NewLine, lines);
            }));
            List<string> notes;
            lock (_notes) { notes = _notes.ToList(); _notes.Clear(); }
            foreach (var note in notes) text.AppendLine().Append("» " + note);
            var dialog = OpenDialog;
            if (dialog != null) text.AppendLine().Append(dialog);
            if (Closed) text.AppendLine().Append("(uygulama kapandı)");
            return text.ToString();
        }

        static string Name(Page page, object element)
        {
            foreach (var field in page.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
                if (ReferenceEquals(field.GetValue(page), element)) return field.Name;
            return null;
        }

        static string Value(object value) => value is IFormattable f ? f.ToString(null, CultureInfo.CurrentCulture) : value?.ToString() ?? "";

        IEnumerable<string> Render(Page page, Element element)
        {
            if (element is VisualElement visual && !visual.IsVisible) yield break;
            switch (element)
            {
                case Label label:
                    var text = label.FormattedText?.ToString() ?? label.Text;
                    if (!string.IsNullOrWhiteSpace(text)) yield return text.Trim();
                    yield break;
                case Entry entry:
                    yield return Field(page, entry, entry.Text, entry.Placeholder);
                    yield break;
                case Editor editor:
                    yield return Field(page, editor, editor.Text, editor.Placeholder);
                    yield break;
                case SearchBar search:
                    yield return Field(page, search, search.Text, search.Placeholder);
                    yield break;
                case SfNumericTextBox numeric:
                    yield return Field(page, numeric, Value(numeric.Value), null);
                    yield break;
                case Button button:
                    yield return "<" + (string.IsNullOrEmpty(button.Text) ? Name(page, button) ?? Source(button.ImageSource) : button.Text) + ">" + (button.IsEnabled ? "" : " (kapalı)");
                    yield break;
                case ImageButton image:
                    yield return "<" + (Name(page, image) ?? Source(image.Source)) + ">";
                    yield break;
                case Picker picker:
                    var chosen = picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : "-";
                    yield return $"{Name(page, picker) ?? picker.Title} ▾ {chosen}   [{string.Join(" | ", picker.Items)}]" + (picker.IsEnabled ? "" : " (kapalı)");
                    yield break;
                case Switch toggle:
                    yield return $"{Name(page, toggle)}: {(toggle.IsToggled ? "açık" : "kapalı")}";
                    yield break;
                case CheckBox check:
                    yield return $"{Name(page, check)}: [{(check.IsChecked ? "x" : " ")}]";
                    yield break;
                case DatePicker date:
                    yield return $"{Name(page, date)}: {date.Date:yyyy-MM-dd}";
                    yield break;
                case ActivityIndicator busy:
                    if (busy.IsRunning) yield return "(yükleniyor…)";
                    yield break;
                case ZXingScannerView _:
                    yield return "[kamera: barkod bekleniyor — scan KOD]";
                    yield break;
                case SfDataGrid grid:
                    foreach (var line in Table(grid)) yield return line;
                    yield break;
                case SfBadgeView badge:
                    var inner = badge.Content == null ? new List<string>() : Render(page, badge.Content).ToList();
                    if (!string.IsNullOrEmpty(badge.BadgeText)) inner.Add("(" + badge.BadgeText + ")");
                    yield return string.Join(" ", inner);
                    yield break;
                case ListView list:
                    foreach (var line in ListRows(page, list)) yield return line;
                    yield break;
                case ItemsView items:
                    foreach (var line in CollectionRows(page, items)) yield return line;
                    yield break;
                case SwipeView swipe:
                    var actions = new[] { swipe.LeftItems, swipe.RightItems, swipe.TopItems, swipe.BottomItems }
                        .Where(s => s != null).SelectMany(s => s.OfType<SwipeItem>()).Select(s => "«" + s.Text + "»");
                    var body = swipe.Content == null ? Enumerable.Empty<string>() : Render(page, swipe.Content);
                    yield return string.Join(" ", body.Concat(actions));
                    yield break;
                case Grid grid:
                    foreach (var row in grid.Children.Where(c => c.IsVisible).GroupBy(Grid.GetRow).OrderBy(g => g.Key))
                    {
                        var cells = row.OrderBy(Grid.GetColumn).Select(c => Render(page, c).ToList()).Where(c => c.Count > 0).ToList();
                        if (cells.All(c => c.Count == 1)) { if (cells.Count > 0) yield return string.Join("  |  ", cells.Select(c => c[0])); }
                        else foreach (var line in cells.SelectMany(c => c)) yield return line;
                    }
                    yield break;
                case StackLayout stack when stack.StyleId == "drawer":
                    yield return "┄┄ menü ┄┄";
                    foreach (var child in stack.Children)
                        foreach (var line in Render(page, child)) yield return "  " + line;
                    yield return "┄┄┄┄┄┄┄┄┄┄";
                    yield break;
            }
            foreach (var child in Children(element))
                foreach (var line in Render(page, child))
                    yield return line;
        }

        static IEnumerable<Element> Children(Element element) => ((IElementController)element).LogicalChildren;

        static string Source(ImageSource source) => source is FileImageSource file ? file.File : "resim";

        static string Field(Page page, VisualElement element, string text, string placeholder)
        {
            var name = Name(page, element);
            var shown = string.IsNullOrEmpty(text) ? "_" + (placeholder ?? "") + "_" : text;
            return "[" + (name != null ? name + ": " : "") + shown + "]" + (element.IsEnabled ? "" : " (kapalı)");
        }

        IEnumerable<string> Table(SfDataGrid grid)
        {
            if (grid.ItemsSource is not System.Data.DataTable table) yield break;
            yield return "  # | " + string.Join(" | ", table.Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName));
            for (int i = 0; i < table.Rows.Count; i++)
                yield return $"  {i + 1} | " + string.Join(" | ", table.Rows[i].ItemArray.Select(Value));
        }

        IEnumerable<string> ListRows(Page page, ListView list)
        {
            var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            for (int i = 0; i < cells.Count; i++)
            {
                var cell = cells[i];
                var parts = cell switch
                {
                    ViewCell view when view.View != null => Render(page, view.View).ToList(),
                    TextCell textCell => new List<string> { textCell.Text, textCell.Detail }.Where(t => !string.IsNullOrEmpty(t)).ToList(),
                    _ => new List<string> { Value(cell.BindingContext) }
                };
                yield return $"#{i + 1} " + string.Join(" · ", parts);
            }
        }

        /// <summary>
        /// Row views are built here from the item template and kept per ItemsView until the source,
        /// the item count or any item changes, and then every row is rebuilt. A real CollectionView
        /// renderer creates and recycles rows as they scroll into view, so here all rows exist at
        /// once.
        /// </summary>
        List<View> RowViews(ItemsView items)
        {
            var rows = _rows.GetOrCreateValue(items);
            var source = items.ItemsSource;
            var list = source?.Cast<object>().ToList() ?? new List<object>();
            if (!ReferenceEquals(rows.Source, source) || rows.Views.Count != list.Count
                || rows.Views.Select(v => v.BindingContext).Where((o, i) => !Equals(o, list[i])).Any())
            {
                rows.Source = source;
                rows.Views = list.Select(item =>
                {
                    var template = items.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, items) : items.ItemTemplate;
                    var view = template?.CreateContent() as View ?? new Label { Text = Value(item) };
                    view.BindingContext = item;
                    view.Parent = items;
                    return view;
                }).ToList();
            }
            return rows.Views;
        }

        IEnumerable<string> CollectionRows(Page page, ItemsView items)
        {
            var views = RowViews(items);
            var selected = (items as SelectableItemsView)?.SelectedItem;
            for (int i = 0; i < views.Count; i++)
                yield return $"#{i + 1}{(selected != null && Equals(selected, views[i].BindingContext) ? "*" : "")} " + string.Join(" · ", Render(page, views[i]));
        }

        /// <summary>Every element on the page, templated rows included, visible ones only when asked.</summary>
        IEnumerable<Element> All(Element element, bool visibleOnly)
        {
            if (visibleOnly && element is VisualElement v && !v.IsVisible) yield break;
            yield return element;
            IEnumerable<Element> children = element switch
            {
                ListView list => ((ITemplatedItemsView<Cell>)list).TemplatedItems.Cast<Element>(),
                ItemsView items => RowViews(items),
                ViewCell cell => cell.View == null ? Enumerable.Empty<Element>() : new Element[] { cell.View },
                SwipeView swipe => new[] { swipe.LeftItems, swipe.RightItems, swipe.TopItems, swipe.BottomItems }
                    .Where(s => s != null).SelectMany(s => s.OfType<Element>()).Concat(new Element[] { swipe.Content }.Where(c => c != null)),
                _ => Children(element)
            };
            foreach (var child in children.ToList())
                foreach (var e in All(child, visibleOnly))
                    yield return e;
        }

        static string Caption(Element e) => e switch
        {
            Button b => string.IsNullOrEmpty(b.Text) ? Source(b.ImageSource) : b.Text,
            ImageButton i => Source(i.Source),
            Label l => l.Text,
            Entry en => string.IsNullOrEmpty(en.Text) ? en.Placeholder : en.Text,
            SearchBar s => s.Placeholder,
            Editor ed => ed.Placeholder,
            Picker p => p.Title,
            MenuItem m => m.Text,
            TextCell t => t.Text,
            _ => null
        };

        /// <summary>The rows of the page's lists: the root view of each, in order.</summary>
        List<Element> ListRowRoots(Page page) => All(((ContentPage)page).Content, true)
            .Where(e => e is ListView || e is ItemsView).ToList()
            .SelectMany(e => e is ListView list ? ((ITemplatedItemsView<Cell>)list).TemplatedItems.Cast<Element>() : RowViews((ItemsView)e)).ToList();

        /// <summary>A control by its x:Name (a field of the page), else by its text or placeholder;
        /// ROW/NAME finds it inside the list row numbered #N or showing ROW.</summary>
        Element Find(Page page, string key)
        {
            var slash = key.LastIndexOf('/');
            if (slash > 0 && !key.StartsWith("/"))
            {
                var rowKey = key.Substring(0, slash);
                var name = key.Substring(slash + 1);
                var rows = ListRowRoots(page);
                var row = rowKey.StartsWith("#") && int.TryParse(rowKey.Substring(1), out var n) && n >= 1 && n <= rows.Count ? rows[n - 1]
                    : rows.FirstOrDefault(r => All(r, true).Any(e => Caption(e)?.IndexOf(rowKey, StringComparison.CurrentCultureIgnoreCase) >= 0));
                if (row != null)
                    return All(row, true).FirstOrDefault(e => e.StyleId == name || e.GetType().Name == name || string.Equals(Caption(e)?.Trim(), name, StringComparison.CurrentCultureIgnoreCase))
                        ?? throw new InvalidOperationException($"'{rowKey}' satırında '{name}' yok");
            }

            var field = page.GetType().GetField(key, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            if (field?.GetValue(page) is Element named) return named;
            var tool = page.ToolbarItems.FirstOrDefault(t => string.Equals(t.Text, key, StringComparison.CurrentCultureIgnoreCase));
            if (tool != null) return tool;
            var root = ((ContentPage)page).Content;
            var all = All(root, true).ToList();
            return all.FirstOrDefault(e => string.Equals(Caption(e)?.Trim(), key, StringComparison.CurrentCultureIgnoreCase))
                ?? all.FirstOrDefault(e => Caption(e)?.IndexOf(key, StringComparison.CurrentCultureIgnoreCase) >= 0)
                ?? All(root, false).FirstOrDefault(e => e.StyleId == key || (e is View view && Name(page, view) == key))
                ?? throw new InvalidOperationException($"Ekranda '{key}' yok");
        }

        void Run(string command)
        {
            var page = FindTop();
            var parts = command.Trim().Split(' ', 2);
            var verb = parts[0].ToLowerInvariant();
            var rest = parts.Length > 1 ? parts[1].Trim() : "";
            string First(out string tail)
            {
                var p = rest.Split(' ', 2);
                tail = p.Length > 1 ? p[1] : "";
                return p[0];
            }
            switch (verb)
            {
                case "type":
                    {
                        var target = Find(page, First(out var text));
                        Focus(target, true);
                        switch (target)
                        {
                            // The whole text is set in one assignment, so TextChanged fires once
                            // instead of once per keystroke as with the Android keyboard.
                            // IsFocused is set before the edit and cleared after it, so Focused
                            // and Unfocused handlers run around it.
                            case InputView input: input.Text = text; break;
                            case SfNumericTextBox numeric: numeric.Value = text; break;
                            default: throw new InvalidOperationException("Buraya yazılamaz");
                        }
                        Focus(target, false);
                        break;
                    }
                case "enter":
                    switch (Find(page, rest))
                    {
                        case Entry entry: entry.SendCompleted(); break;
                        case SearchBar bar: ((ISearchBarController)bar).OnSearchButtonPressed(); break;
                        case SfNumericTextBox numeric: numeric.SendCompleted(); break;
                        default: throw new InvalidOperationException("Enter'a basılacak alan değil");
                    }
                    break;
                case "tap" when rest.StartsWith("#") && int.TryParse(rest.Substring(1), out var number):
                    var rows = All(((ContentPage)page).Content, true).FirstOrDefault(e => e is ListView || e is ItemsView)
                        ?? throw new InvalidOperationException("Ekranda liste yok");
                    Tap(page, rows is ListView list ? ((ITemplatedItemsView<Cell>)list).TemplatedItems[number - 1] : RowViews((ItemsView)rows)[number - 1]);
                    break;
                case "tap":
                    Tap(page, Find(page, rest));
                    break;
                case "pick":
                    {
                        var picker = (Picker)Find(page, First(out var item));
                        if (!picker.IsEnabled) throw new InvalidOperationException("Liste kapalı");
                        var index = picker.Items.IndexOf(picker.Items.FirstOrDefault(i => string.Equals(i, item, StringComparison.CurrentCultureIgnoreCase)));
                        if (index < 0 && !int.TryParse(item, out index)) throw new InvalidOperationException($"Listede '{item}' yok");
                        // The choice is set directly and no picker dialog is shown, while Android
                        // opens a dialog and sets SelectedIndex only when the user confirms.
                        picker.SelectedIndex = index;
                        break;
                    }
                case "toggle":
                    switch (Find(page, rest))
                    {
                        case Switch toggle: toggle.IsToggled = !toggle.IsToggled; break;
                        case CheckBox check: check.IsChecked = !check.IsChecked; break;
                        case Syncfusion.SfNavigationDrawer.XForms.SfNavigationDrawer drawer: drawer.ToggleDrawer(); break;
                    }
                    break;
                case "date":
                    ((DatePicker)Find(page, First(out var day))).Date = DateTime.ParseExact(day, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                    break;
                case "swipe":
                    Swipe(page, rest);
                    break;
                case "cell":
                    {
                        var p = rest.Split(' ', 4);
                        ((SfDataGrid)Find(page, p[0])).EndEdit(int.Parse(p[1]), int.Parse(p[2]), p[3]);
                        break;
                    }
                case "scan":
                    var scanner = All(((ContentPage)page).Content, true).OfType<ZXingScannerView>().FirstOrDefault()
                        ?? throw new InvalidOperationException("Ekranda kamera yok");
                    scanner.Scan(rest);
                    break;
                case "photo":
                    Xamarin.Essentials.MediaPicker.NextPhoto = System.IO.Path.GetFullPath(rest);
                    break;
                case "back":
                    Back();
                    break;
                case "show":
                case "screen":
                    break;
                default:
                    throw new InvalidOperationException("Bilinmeyen komut: " + verb);
            }
        }

        static void Focus(Element element, bool focused)
        {
            if (element is VisualElement visual)
                ((IVisualElementController)visual).SetValueFromRenderer(IsFocusedKey, focused);
        }

        void Tap(Page page, Element target)
        {
            for (var e = target; e != null && e != page; e = e.Parent)
            {
                switch (e)
                {
                    case Button button when button.IsEnabled:
                        ((IButtonController)button).SendClicked();
                        return;
                    case ImageButton image when image.IsEnabled:
                        ((IButtonController)image).SendClicked();
                        return;
                    case MenuItem item:
                        ((IMenuItemController)item).Activate();
                        return;
                    case View view when view.GestureRecognizers.OfType<TapGestureRecognizer>().Any():
                        foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>()) tap.SendTapped(view);
                        return;
                    case Cell cell when cell.Parent is ListView list:
                        var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
                        list.NotifyRowTapped(cells.GetGlobalIndexOfItem(cell.BindingContext), cell);
                        return;
                    case View row when row.Parent is SelectableItemsView items && items.SelectionMode != Xamarin.Forms.SelectionMode.None:
                        // SelectedItem is set even when the mode is Multiple, where Android's
                        // renderer instead adds the item to SelectedItems or removes it.
                        items.SelectedItem = row.BindingContext;
                        return;
                }
            }
            throw new InvalidOperationException("Buraya dokunulamaz");
        }

        void Swipe(Page page, string rest)
        {
            var root = ((ContentPage)page).Content;
            foreach (var swipe in All(root, true).OfType<SwipeView>())
            {
                var items = new[] { swipe.LeftItems, swipe.RightItems, swipe.TopItems, swipe.BottomItems }
                    .Where(s => s != null).SelectMany(s => s.OfType<SwipeItem>()).ToList();
                var item = items.FirstOrDefault(i => rest.EndsWith(" " + i.Text, StringComparison.CurrentCultureIgnoreCase));
                if (item == null) continue;
                var row = rest.Substring(0, rest.Length - item.Text.Length - 1).Trim();
                var rowNumber = 0;
                var rowMatches = swipe.Content != null && (All(swipe.Content, true).Any(e => Caption(e)?.IndexOf(row, StringComparison.CurrentCultureIgnoreCase) >= 0)
                    || (int.TryParse(row.TrimStart('#'), out rowNumber) && RowNumber(swipe) == rowNumber));
                if (!rowMatches) continue;
                // The item is invoked with no swipe gesture, so SwipeView's SwipeStarted,
                // SwipeChanging and SwipeEnded events do not fire as they would on a real swipe.
                item.OnInvoked();
                return;
            }
            throw new InvalidOperationException($"Kaydırılacak '{rest}' yok");
        }

        int RowNumber(Element element)
        {
            for (var e = element; e != null; e = e.Parent)
            {
                if (e is Cell cell && cell.Parent is ListView list)
                    return ((ITemplatedItemsView<Cell>)list).TemplatedItems.GetGlobalIndexOfItem(cell.BindingContext) + 1;
                if (e.Parent is ItemsView items && e is View view)
                    return RowViews(items).IndexOf(view) + 1;
            }
            return 0;
        }

        /// <summary>The hardware back button, as Android hands it to Forms.</summary>
        void Back()
        {
            var main = _app.MainPage;
            var modal = main.Navigation.ModalStack.LastOrDefault();
            if (modal != null)
            {
                if (!modal.SendBackButtonPressed()) main.Navigation.PopModalAsync();
                return;
            }
            if (!main.SendBackButtonPressed()) Close();
        }
    }
}
