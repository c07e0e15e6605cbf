/*
 * Registers two WPF attached string properties, HelpPagePath and HelpText, that any
 * DependencyObject can carry. The static Get/Set pairs read and write the values through GetValue
 * and SetValue, and their names let XAML set them as attributes. No metadata is given, so an unset
 * property reads as null.
 */
using System.Windows;

namespace ServiceLibrary.HelpProvider
{
    public static class HelpAttachedProperties
    {
        public static readonly DependencyProperty HelpPagePathProperty =
            DependencyProperty.RegisterAttached("HelpPagePath", typeof(string), typeof(HelpAttachedProperties));

        public static readonly DependencyProperty HelpTextProperty =
            DependencyProperty.RegisterAttached("HelpText", typeof(string), typeof(HelpAttachedProperties));

        public static string GetHelpText(DependencyObject obj)
        {
            return (string)obj.GetValue(HelpTextProperty);
        }

        public static void SetHelpText(DependencyObject obj, string value)
        {
            obj.SetValue(HelpTextProperty, value);
        }

        public static string GetHelpPagePath(DependencyObject obj)
        {
            return (string)obj.GetValue(HelpPagePathProperty);
        }

        public static void SetHelpPagePath(DependencyObject obj, string value)
        {
            obj.SetValue(HelpPagePathProperty, value);
        }
    }
}
