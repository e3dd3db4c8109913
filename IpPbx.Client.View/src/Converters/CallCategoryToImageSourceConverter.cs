/*
 * Chooses the recents-list icon for a CallCategory, loading one of five PNG files from this
 * assembly's resources through a pack URI.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using IpPbx.Client.ViewModel;

namespace IpPbx.Client.View.Converters {
   public class CallCategoryToImageSourceConverter : IValueConverter {
      public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
         // Each call builds a new BitmapImage. Any category without a case, such as None, falls
         // through to null, so no image is shown. The value must unbox as CallCategory because
         // there is no catch here.
         switch ((CallCategory)value) {
            case CallCategory.Forwarded:
               return new BitmapImage(new Uri("pack://application:,,,/IpPbx.Client.View;component/Resources/png/transfer_180.png"));
            case CallCategory.ForwardedToVoicemail:
               return new BitmapImage(new Uri("pack://application:,,,/IpPbx.Client.View;component/Resources/png/recents_voicemessage_180.png"));
            case CallCategory.Incoming:
               return new BitmapImage(new Uri("pack://application:,,,/IpPbx.Client.View;component/Resources/png/recents_incoming_180.png"));
            case CallCategory.Missed:
               return new BitmapImage(new Uri("pack://application:,,,/IpPbx.Client.View;component/Resources/png/recents_missed_180.png"));
            case CallCategory.Outgoing:
               return new BitmapImage(new Uri("pack://application:,,,/IpPbx.Client.View;component/Resources/png/recents_outgoing_180.png"));
         }
         return null;
      }

      /// <summary>
      /// Only the category-to-image direction is supported; binding an icon back to a category
      /// throws.
      /// </summary>
      public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
         throw new NotImplementedException();
      }
   }
}
