/*
 * Defines a HighContrast attached bool property that XAML or code can set on any element.
 */
using System.Windows;

namespace Torritix.DordeTor.Client.RenvoVex
{
    public static class SystemParameterProperties
    {
        /// <summary>
        /// With Inherits set, a value set on an element flows down to its descendants in the
        /// element tree. When it is never set, it reads as false.
        /// </summary>
        public static readonly DependencyProperty HighContrastProperty =
            DependencyProperty.RegisterAttached("HighContrast", typeof(bool), typeof(SystemParameterProperties), new FrameworkPropertyMetadata { Inherits = true });

        public static bool GetHighContrast(DependencyObject obj)
        {
            return (bool)obj.GetValue(HighContrastProperty);
        }

        public static void SetHighContrast(DependencyObject obj, bool value)
        {
            obj.SetValue(HighContrastProperty, value);
        }
    }
}
