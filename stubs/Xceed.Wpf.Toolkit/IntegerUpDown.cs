// Stand-in for the IntegerUpDown of the Extended.Wpf.Toolkit package (Xceed), which is not served
// here: an integer box whose Value binds two-way, under the toolkit's XAML namespace.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    public class IntegerUpDown : TextBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(int?), typeof(IntegerUpDown),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        public int? Value
        {
            get { return (int?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = (IntegerUpDown)d;
            var text = e.NewValue == null ? "" : e.NewValue.ToString();
            if (box.Text != text)
            {
                box.Text = text;
            }
        }

        /// <summary>
        /// What is typed becomes the Value; text that is not a whole number leaves it empty.
        /// </summary>
        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            int value;
            Value = int.TryParse(Text, out value) ? value : (int?)null;
        }
    }
}
