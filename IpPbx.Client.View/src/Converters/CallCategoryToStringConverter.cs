/*
 * Translates between CallCategory values and their localized labels from the project resources, in
 * both directions. Convert falls back to the All label for None, for unknown values and for failed
 * casts. ConvertBack turns the All label, or any unmatched text, back into None, so All and None
 * pair up in a round trip.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using IpPbx.Client.ViewModel;
using IpPbx.Client.View.Properties;

namespace IpPbx.Client.View.Converters {
   public class CallCategoryToStringConverter : IValueConverter {
      public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
         try {
            switch ((CallCategory)value) {
               case CallCategory.Forwarded:
                  return Resources.CallCategory_Forwarded;
               case CallCategory.ForwardedToVoicemail:
                  return Resources.CallCategory_ForwardedToVoicemaild;
               case CallCategory.Incoming:
                  return Resources.CallCategory_Incoming;
               case CallCategory.Missed:
                  return Resources.CallCategory_Missed;
               case CallCategory.Outgoing:
                  return Resources.CallCategory_Outgoing;
               default:
                  return Resources.CallCategory_All;
            }
         } catch (InvalidCastException) {
            return Resources.CallCategory_All;
         }
      }

      public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
         // Matching is an exact, case-sensitive comparison against the current resource strings,
         // so text in another language or casing maps to None.
         string stringVal = (string)value;
         if (Resources.CallCategory_Outgoing.Equals(stringVal)) {
            return CallCategory.Outgoing;
         }
         if (Resources.CallCategory_Forwarded.Equals(stringVal)) {
            return CallCategory.Forwarded;
         }
         if (Resources.CallCategory_ForwardedToVoicemaild.Equals(stringVal)) {
            return CallCategory.ForwardedToVoicemail;
         }
         if (Resources.CallCategory_Incoming.Equals(stringVal)) {
            return CallCategory.Incoming;
         }
         if (Resources.CallCategory_Missed.Equals(stringVal)) {
            return CallCategory.Missed;
         }
         return CallCategory.None;
      }
   }
}
