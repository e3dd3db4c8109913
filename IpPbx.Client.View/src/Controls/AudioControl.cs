/*
 * Templated control whose template supplies a settings button and a popup of audio devices, where
 * clicking the button opens the popup. OnApplyTemplate finds both parts, wires the click and popup
 * mouse handlers, and then focuses the control, so the handlers exist only after the template is
 * applied.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using IpPbx.Web.Model;

namespace IpPbx.Client.View.Controls {
   [TemplatePart(Name = AudioDeviceSettingsButtonName, Type = typeof(UIElement))]
   [TemplatePart(Name = AudioDevicesPopUpName, Type = typeof(UIElement))]
   public class AudioControl : Control {
      private const string AudioDeviceSettingsButtonName = "PART_OpenAudioDeviceSettings";
      private const string AudioDevicesPopUpName = "PART_AudioDevicesPopUp";

      private Button openAudioSettingsButton;
      private Popup audioDevicesPopUp;

      static AudioControl() {
         DefaultStyleKeyProperty.OverrideMetadata(typeof(AudioControl), new FrameworkPropertyMetadata(typeof(AudioControl)));
      }

      public override void OnApplyTemplate() {
         base.OnApplyTemplate();

         openAudioSettingsButton = GetTemplateChild(AudioDeviceSettingsButtonName) as Button;
         audioDevicesPopUp = GetTemplateChild(AudioDevicesPopUpName) as Popup;

         openAudioSettingsButton.Click += OpenAudioSettingsButtonClick;
         if (audioDevicesPopUp != null) {
            audioDevicesPopUp.MouseDown += AudioDevicesPopUpMouseDown;
         }
         Focus();
      }

      /// <summary>
      /// Marks mouse-down events raised inside the popup as handled so they stop bubbling to
      /// elements further up the route.
      /// </summary>
      private void AudioDevicesPopUpMouseDown(object sender, MouseButtonEventArgs e) {
         e.Handled = true;
      }

      /// <summary>
      /// Only opens the popup: when it is already open the click returns early, so the button never
      /// closes it.
      /// </summary>
      private void OpenAudioSettingsButtonClick(object sender, RoutedEventArgs e) {
         if (audioDevicesPopUp.IsOpen) {
            return;
         }
         audioDevicesPopUp.IsOpen = !audioDevicesPopUp.IsOpen;
      }
   }
}
