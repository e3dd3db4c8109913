/*
 * Maps a PresenceStatus to a new SolidColorBrush: Away to amber, Busy and DoNotDisturb to the same
 * red, Offline to grey and Available to green.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using IpPbx.Web.Model;

namespace IpPbx.Client.View.Converters {
   public sealed class PresenceStatusToColorConverter : IValueConverter {
      public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
         // The cast has no guard, so the bound value must be a PresenceStatus.
         switch ((PresenceStatus)value) {
            case PresenceStatus.Away:
               return new SolidColorBrush(Color.FromRgb(250, 173, 22));
            case PresenceStatus.Busy:
            case PresenceStatus.DoNotDisturb:
               return new SolidColorBrush(Color.FromRgb(233, 36, 49));
            case PresenceStatus.Offline:
               return new SolidColorBrush(Color.FromRgb(179, 179, 179));
            case PresenceStatus.Available:
               return new SolidColorBrush(Color.FromRgb(126, 211, 63));
            default:
               // Any status without its own case gets white, and the conversion is one-way because
               // ConvertBack throws.
               return new SolidColorBrush(Color.FromRgb(255, 255, 255));
         }
      }

      public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
         throw new NotImplementedException();
      }
   }
}
