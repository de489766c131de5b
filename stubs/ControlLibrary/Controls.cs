// Stand-in for the maker's ControlLibrary assembly: the spinner, colour items and the
// recent-files list, written from BoringMaze's callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace ControlLibrary
{
    public class MyValuechangedEventArgs : EventArgs { }

    /// <summary>A number box with up and down buttons.</summary>
    public class SpinnerControl : UserControl
    {
        public delegate void MyValueChangedEventHndler(object sender, MyValuechangedEventArgs e);
        public event MyValueChangedEventHndler MyValueChanged;

        private readonly TextBox _text = new TextBox { Text = "0", VerticalContentAlignment = VerticalAlignment.Center };
        private decimal _value = 0;

        public decimal MyMinValue { get; set; } = 2;
        public decimal MyMaxValue { get; set; } = 128;

        /// <summary>An assigned or typed value is kept as it is; the buttons step within the bounds.</summary>
        public decimal MyValue
        {
            get => _value;
            set
            {
                if (!decimal.TryParse(_text.Text, out decimal shown) || shown != value)
                {
                    _text.Text = value.ToString(CultureInfo.CurrentCulture);
                }
                if (_value == value) { return; }
                _value = value;
                MyValueChanged?.Invoke(this, new MyValuechangedEventArgs());
            }
        }

        public SpinnerControl()
        {
            var up = new RepeatButton { Content = "▲", FontSize = 6 };
            var down = new RepeatButton { Content = "▼", FontSize = 6 };
            up.Click += (s, e) => { if (MyValue < MyMaxValue) { MyValue += 1; } };
            down.Click += (s, e) => { if (MyMinValue < MyValue) { MyValue -= 1; } };
            _text.TextChanged += (s, e) => { if (decimal.TryParse(_text.Text, out decimal typed)) { MyValue = typed; } };

            var buttons = new UniformGrid { Columns = 1 };
            buttons.Children.Add(up);
            buttons.Children.Add(down);
            DockPanel.SetDock(buttons, Dock.Right);
            var panel = new DockPanel();
            panel.Children.Add(buttons);
            panel.Children.Add(_text);
            Content = panel;
        }
    }

    public class ColorData
    {
        public ColorData(Color code, string name)
        {
            Code = code;
            Name = name;
        }
        /// <summary>A colour that has no name.</summary>
        public ColorData(Color code) : this(code, string.Empty) { }

        public Color Code { get; }
        public string Name { get; }

        /// <summary>Reads "#AARRGGBB"; anything else gives fallback.</summary>
        public static Color ConvertColor(string text, Color fallback)
        {
            if (text == null || text.Length != 9 || text[0] != '#' ||
                !uint.TryParse(text.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint argb))
            {
                return fallback;
            }
            return Color.FromArgb((byte)(argb >> 24), (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb);
        }
    }

    /// <summary>The recent-files list and its menu.</summary>
    public class MruManage
    {
        public class Entry
        {
            public string file;
        }

        private readonly bool _fullPath;
        private readonly Dictionary<string, string> _icons = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private int _max = 10;

        public event RoutedEventHandler ClickEvent;

        /// <summary>fullPath: menu items show the whole path, else the file name.</summary>
        public MruManage(bool fullPath)
        {
            _fullPath = fullPath;
        }

        public List<Entry> List { get; } = new List<Entry>();
        public int Count => List.Count;

        /// <summary>folder: where the caller keeps the list (it saves the list itself); clear empties it.</summary>
        public void Initialize(string folder, int max, bool clear)
        {
            _max = max;
            if (clear) { List.Clear(); }
        }

        public void AddIcon(string extension, string iconUri)
        {
            _icons[extension] = iconUri;
        }

        /// <summary>Appends a file in the saved order.</summary>
        public void Add(string file)
        {
            if (List.Count < _max && IndexOf(file) < 0)
            {
                List.Add(new Entry { file = file });
            }
        }

        /// <summary>Puts the file first, once, within the maximum.</summary>
        public void Update(string file)
        {
            int index = IndexOf(file);
            if (0 <= index) { List.RemoveAt(index); }
            List.Insert(0, new Entry { file = file });
            if (_max < List.Count) { List.RemoveRange(_max, List.Count - _max); }
        }

        private int IndexOf(string file)
            => List.FindIndex(n => string.Equals(n.file, file, StringComparison.OrdinalIgnoreCase));

        /// <summary>Fills the menu; MainWindow fills it again each time it opens.</summary>
        public void SetMenu(ItemCollection items)
        {
            Update(items);
        }

        /// <summary>Fills the menu with one item per file; a click raises ClickEvent with the path as sender.</summary>
        public void Update(ItemCollection items)
        {
            items.Clear();
            foreach (Entry entry in List)
            {
                string file = entry.file;
                var item = new MenuItem { Header = _fullPath ? file : Path.GetFileName(file), ToolTip = file };
                if (_icons.TryGetValue(Path.GetExtension(file), out string icon))
                {
                    item.Icon = new Image { Source = new BitmapImage(new Uri(icon)), Width = 16, Height = 16 };
                }
                item.Click += (s, e) => ClickEvent?.Invoke(file, e);
                items.Add(item);
            }
        }
    }
}
