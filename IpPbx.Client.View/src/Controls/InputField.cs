/*
 * Text box that offers previously called numbers in a popup list from its template. Up, Down and
 * Return move a selection through the list, and each selection change copies that call's
 * CalledNumber into the text with the caret at the end. Any other key clears the selection and
 * closes the popup. Handlers are attached only when the template has a PART_RedialListBox, and
 * PART_Popup is looked up again on each event.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

using IpPbx.Web.Model;

namespace IpPbx.Client.View.Controls {
   public class InputField : TextBox {
      public static readonly DependencyProperty PreviousItemsSourceProperty;
      private ListBox redialNumberListBox;

      static InputField() {
         PreviousItemsSourceProperty = DependencyProperty.Register("PreviousItemsSource", typeof(List<Call>), typeof(InputField), new PropertyMetadata(null));
         DefaultStyleKeyProperty.OverrideMetadata(typeof(InputField), new FrameworkPropertyMetadata(typeof(InputField)));
      }

      public List<Call> PreviousItemsSource {
         get {
            return (List<Call>)GetValue(PreviousItemsSourceProperty);
         }
         set {
            SetValue(PreviousItemsSourceProperty, value);
         }
      }
      /// <summary>
      /// Keyboard position in the redial list; -1 means no item is chosen, so the next Down starts
      /// at the top.
      /// </summary>
      private int selectedIndex = -1;

      public override void OnApplyTemplate() {
         base.OnApplyTemplate();
         redialNumberListBox = GetTemplateChild("PART_RedialListBox") as ListBox;

         if (redialNumberListBox == null) {
            return;
         }
         redialNumberListBox.SelectionChanged += OnRedialNumberListBoxSelectionChanged;
         PreviewKeyDown += OnKeyDown;
         LostFocus += OnInputFieldLostFocus;
         LostKeyboardFocus += OnInputFieldLostFocus;
         MouseDown += OnInputFieldMouseDown;
      }

      private void OnInputFieldMouseDown(object sender, RoutedEventArgs e) {
         var redialPopup = GetTemplateChild("PART_Popup") as Popup;
         if (redialPopup == null) {
            return;
         }
         redialPopup.IsOpen = true;
      }

      private void OnInputFieldLostFocus(object sender, RoutedEventArgs e) {
         var redialPopup = GetTemplateChild("PART_Popup") as Popup;
         if (redialPopup == null) {
            return;
         }
         redialPopup.IsOpen = false;
         selectedIndex = -1;
         redialNumberListBox.UnselectAll();
      }

      private void OnKeyDown(object sender, KeyEventArgs keyEventArgs) {
         var redialPopup = GetTemplateChild("PART_Popup") as Popup;
         if (redialPopup == null) {
            return;
         }
         switch (keyEventArgs.Key) {
            case Key.Up:
               redialPopup.IsOpen = true;
               // Moves up one row but not past the first: from -1 it becomes 0, from 3 it becomes
               // 2, and 0 stays 0.
               if (selectedIndex > 0) {
                  selectedIndex--;
               }
               if (selectedIndex < 0) {
                  selectedIndex = 0;
               }
               redialNumberListBox.SelectedIndex = selectedIndex;
               break;

            case Key.Return:
               // With nothing selected, Return is left alone and the popup stays as it is.
               if (redialNumberListBox.SelectedItem == null) {
                  return;
               }
               var call = (Call)redialNumberListBox.SelectedItem;
               Text = call.CalledNumber;
               Focus();
               SelectionStart = Text.Length;
               selectedIndex = -1;
               redialPopup.IsOpen = false;
               break;

            case Key.Down:
               // Advances only while a next item exists: with 3 items, -1 goes to 0, 1 goes to 2,
               // and 2 stays 2. An empty list keeps -1, which leaves the list unselected.
               if (redialNumberListBox.Items.Count > selectedIndex + 1) {
                  if (selectedIndex < 0) {
                     selectedIndex = 0;
                  } else {
                     selectedIndex++;
                  }
               }
               redialNumberListBox.SelectedIndex = selectedIndex;
               redialPopup.IsOpen = true;
               break;
            default:
               // UnselectAll raises SelectionChanged with no selected item, which the selection
               // handler ignores, so the typed text is not overwritten.
               redialNumberListBox.UnselectAll();
               redialPopup.IsOpen = false;
               selectedIndex = -1;
               break;
         }
      }

      protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e) {
         base.OnPropertyChanged(e);
         var redialPopup = GetTemplateChild("PART_Popup") as Popup;
         if (redialPopup == null) {
            return;
         }
         // Runs on every dependency property change; once the text is emptied while the field has
         // focus, the popup reopens with no keyboard position.
         if (IsSelectionActive && string.IsNullOrEmpty(Text)) {
            selectedIndex = -1;
            redialPopup.IsOpen = true;
         }
      }

      private void OnRedialNumberListBoxSelectionChanged(object sender, SelectionChangedEventArgs e) {
         if (redialNumberListBox.SelectedItem == null) {
            return;
         }
         var call = (Call)redialNumberListBox.SelectedItem;
         Text = call.CalledNumber;
         Focus();
         SelectionStart = Text.Length;
      }
   }
}
