// Stand-in for Syncfusion's SfNavigationDrawer (not served by the package registry): a view that
// shows its main content and, while open, its drawer (header, content, footer) below it.
using System;
using Xamarin.Forms;

namespace Syncfusion.SfNavigationDrawer.XForms
{
    public enum Position { Left, Right, Top, Bottom }

    public class ToggledEventArgs : EventArgs
    {
        public ToggledEventArgs(bool isOpen) { IsOpen = isOpen; }
        public bool IsOpen { get; }
    }

    public class SfNavigationDrawer : Xamarin.Forms.ContentView
    {
        readonly Xamarin.Forms.ContentView _main = new Xamarin.Forms.ContentView();
        readonly Xamarin.Forms.ContentView _header = new Xamarin.Forms.ContentView();
        readonly Xamarin.Forms.ContentView _drawerContent = new Xamarin.Forms.ContentView();
        readonly Xamarin.Forms.ContentView _footer = new Xamarin.Forms.ContentView();
        readonly StackLayout _drawer = new StackLayout { IsVisible = false, StyleId = "drawer" };

        public SfNavigationDrawer()
        {
            _drawer.Children.Add(_header);
            _drawer.Children.Add(_drawerContent);
            _drawer.Children.Add(_footer);
            Content = new StackLayout { Children = { _main, _drawer } };
        }

        public event EventHandler<ToggledEventArgs> Toggled;

        /// <summary>
        /// Position and the sizes below are only stored; the drawer always shows under the main
        /// content, unlike Syncfusion's drawer, which slides in from the chosen side at these
        /// sizes.
        /// </summary>
        public Position Position { get; set; }
        public double DrawerWidth { get; set; }
        public double DrawerHeight { get; set; }
        public double DrawerHeaderHeight { get; set; }
        public double DrawerFooterHeight { get; set; }

        public View ContentView { get => _main.Content; set => _main.Content = value; }
        public View DrawerContentView { get => _drawerContent.Content; set => _drawerContent.Content = value; }
        public View DrawerHeaderView { get => _header.Content; set => _header.Content = value; }
        public View DrawerFooterView { get => _footer.Content; set => _footer.Content = value; }

        public bool IsOpen
        {
            get => _drawer.IsVisible;
            set
            {
                if (_drawer.IsVisible == value)
                    return;
                _drawer.IsVisible = value;
                Toggled?.Invoke(this, new ToggledEventArgs(value));
            }
        }

        public void ToggleDrawer() => IsOpen = !IsOpen;
    }
}
