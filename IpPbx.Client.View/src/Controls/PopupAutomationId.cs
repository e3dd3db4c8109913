/*
 * Popup that passes its AutomationId on to the root of the visual tree holding its content, which
 * WPF hosts apart from the popup's own parent chain. An id set on an open popup is copied at once,
 * while on a closed popup the copy waits for the next Opened event.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace IpPbx.Client.View.Controls {
   internal class PopupAutomationId : Popup {

      static PopupAutomationId() {
         AutomationProperties.AutomationIdProperty
            .OverrideMetadata(typeof(PopupAutomationId), new FrameworkPropertyMetadata(
            (sender, e) => {
               var ctrl = (PopupAutomationId)sender;


               if (ctrl.IsOpen) {
                  ctrl.SetAutomationIdToLogicalChild();
               } else {
                  ctrl.Opened += ctrl.SetAutomationIdToLogicalChildOnLoad;
               }
            }));
      }

      private void SetAutomationIdToLogicalChildOnLoad(object sender, System.EventArgs e) {
         SetAutomationIdToLogicalChild();
      }

      private void SetAutomationIdToLogicalChild() {
         // Only the first logical child is used; a popup with no child, or with a child that is
         // not a FrameworkElement, leaves nothing to update.
         System.Collections.IEnumerator logicalChildEnumerator = LogicalTreeHelper.GetChildren(this).GetEnumerator();
         if (logicalChildEnumerator == null) {
            return;
         }
         if (!logicalChildEnumerator.MoveNext()) {
            return;
         }
         var logicalChild = logicalChildEnumerator.Current as FrameworkElement;

         var visualChild = GetVisualParentRoot(logicalChild);

         if (visualChild == null) {
            return;
         }
         visualChild.SetValue(AutomationProperties.AutomationIdProperty, GetValue(AutomationProperties.AutomationIdProperty));
      }

      /// <summary>
      /// Climbs VisualTreeHelper parents until none is left and returns the topmost element; a null
      /// start returns null.
      /// </summary>
      private Visual GetVisualParentRoot(Visual child) {
         Visual visual = child;
         Visual parent;
         for (; visual != null; visual = parent) {
            parent = VisualTreeHelper.GetParent(visual) as Visual;
            if (parent == null) {
               return visual;
            }
         }
         return visual;
      }
   }
}
