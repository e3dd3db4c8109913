/*
 * Calls two view converters directly with the invariant culture, with no binding.
 * BooleanToVisibility hides on its trigger value and refuses non-bool input, while
 * CallCategoryToString turns a category into its label and reads the label back.
 */
using System.Globalization;
using System.Windows;
using IpPbx.Client.View.Converters;
using Xunit;

namespace IpPbx.Client.ViewModel.Tests
{
    /// <summary>The views' (IpPbx.Client.View) converters that are plain code.</summary>
    public class ConverterTests
    {
        /// <summary>
        /// A value equal to TriggerValue gives Hidden when IsHidden is set, else Collapsed; any
        /// other value gives Visible.
        /// </summary>
        [Theory]
        [InlineData(true, false, false, Visibility.Visible)]
        [InlineData(false, false, false, Visibility.Collapsed)]
        [InlineData(false, false, true, Visibility.Hidden)]
        [InlineData(true, true, true, Visibility.Hidden)]
        [InlineData(false, true, false, Visibility.Visible)]
        public void BooleanToVisibility_HidesOnTheTriggerValue(bool value, bool trigger, bool isHidden, Visibility expected)
        {
            var converter = new BooleanToVisibilityConverter { TriggerValue = trigger, IsHidden = isHidden };

            Assert.Equal(expected, converter.Convert(value, typeof(Visibility), null, CultureInfo.InvariantCulture));
            // Non-bool input gives UnsetValue instead of throwing.
            Assert.Same(DependencyProperty.UnsetValue, converter.Convert("yes", typeof(Visibility), null, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// AllCalls and non-category input both show "All", and "All" reads back as None, so
        /// AllCalls does not round-trip.
        /// </summary>
        [Theory]
        [InlineData(CallCategory.Incoming, "Received", CallCategory.Incoming)]
        [InlineData(CallCategory.ForwardedToVoicemail, "Forwarded to Voicemail", CallCategory.ForwardedToVoicemail)]
        [InlineData(CallCategory.AllCalls, "All", CallCategory.None)]
        [InlineData("other", "All", CallCategory.None)]
        public void CallCategoryToString_ShowsTheLabel_AndReadsItBack(object category, string label, CallCategory back)
        {
            var converter = new CallCategoryToStringConverter();

            Assert.Equal(label, converter.Convert(category, typeof(string), null, CultureInfo.InvariantCulture));
            Assert.Equal(back, converter.ConvertBack(label, typeof(CallCategory), null, CultureInfo.InvariantCulture));
        }
    }
}
