/*
 * Converts a bool to a Visibility. When the value equals TriggerValue the element is hidden, as
 * Hidden if IsHidden is set and otherwise Collapsed, and in every other case it is Visible.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace IpPbx.Client.View.Converters {
   [ValueConversion(typeof(bool), typeof(bool))]
   public class BooleanToVisibilityConverter : IValueConverter {

      public BooleanToVisibilityConverter() {
         TriggerValue = false;
      }

      public bool IsHidden { get; set; }

      public bool TriggerValue { get; set; }

      public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
         return GetVisibility(value);
      }

      public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
         throw new NotImplementedException();
      }

      private object GetVisibility(object value) {
         if (!(value is bool)) {
            // UnsetValue tells the binding that the conversion produced no value.
            return DependencyProperty.UnsetValue;
         }
         bool val = (bool)value;
         // Example: with the default TriggerValue false and IsHidden false, false gives Collapsed
         // and true gives Visible.
         if ((val && TriggerValue && IsHidden) || (!val && !TriggerValue && IsHidden)) {
            return Visibility.Hidden;
         }
         if ((val && TriggerValue && !IsHidden) || (!val && !TriggerValue && !IsHidden)) {
            return Visibility.Collapsed;
         }
         return Visibility.Visible;
      }
   }
}
