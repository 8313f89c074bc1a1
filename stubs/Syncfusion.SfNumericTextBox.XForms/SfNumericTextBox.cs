// Stand-in for Syncfusion's SfNumericTextBox (not served by the package registry): a view holding
// whatever value is assigned or typed, as the pages read it back.
using System;
using Xamarin.Forms;

namespace Syncfusion.SfNumericTextBox.XForms
{
    public class FocusEventArgs : Xamarin.Forms.FocusEventArgs
    {
        public FocusEventArgs(VisualElement visualElement, bool isFocused) : base(visualElement, isFocused) { }
    }

    public class ValueEventArgs : EventArgs
    {
        public object Value { get; set; }
    }

    public class SfNumericTextBox : View
    {
        public static readonly BindableProperty ValueProperty =
            BindableProperty.Create(nameof(Value), typeof(object), typeof(SfNumericTextBox), null, BindingMode.TwoWay);

        public SfNumericTextBox()
        {
            base.Focused += (s, e) => Focused?.Invoke(this, new FocusEventArgs(this, e.IsFocused));
            base.Unfocused += (s, e) => Unfocused?.Invoke(this, new FocusEventArgs(this, e.IsFocused));
        }

        public new event EventHandler<FocusEventArgs> Focused;
        public new event EventHandler<FocusEventArgs> Unfocused;
        public event EventHandler Completed;

        public object Value
        {
            get => GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        public bool SelectAllOnFocus { get; set; }

        /// <summary>The keyboard's Enter key.</summary>
        public void SendCompleted() => Completed?.Invoke(this, EventArgs.Empty);
    }
}
