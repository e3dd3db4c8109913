/*
 * Filters the call list in CallsListBox by the call category chosen in the bound
 * CallListViewModel. The constructor takes the CollectionViewSource from the list box resources.
 * Changing the combo box selection hooks FilterCallList onto that source, so the list is
 * unfiltered until a category is first picked. After that, each CallViewModel is shown if its
 * category matches the selected one, and every call is shown when AllCalls is chosen.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using IpPbx.Client.ViewModel;

namespace IpPbx.Client.View
{
    public partial class CallListUserControl
    {
        private readonly CollectionViewSource callListDataView;

        public CallListUserControl()
        {
            this.InitializeComponent();

            // The cast throws if the resource is missing or of another type, so the markup must
            // declare CallListDataView under CallsListBox.
            this.callListDataView = (CollectionViewSource) this.CallsListBox.Resources["CallListDataView"];
        }

        private void FilterCallList(object sender, FilterEventArgs e)
        {
            var callViewModel = e.Item as CallViewModel;
            var callListViewModel = this.DataContext as CallListViewModel;

            // Items that are not call view models, or a missing view model, leave Accepted at its
            // default.
            if (callViewModel == null)
            {
                return;
            }

            if (callListViewModel == null)
            {
                return;
            }

            if (callListViewModel.SelectedCallCategory == CallCategory.AllCalls)
            {
                e.Accepted = true;
                return;
            }

            if (callViewModel.CallCategory == callListViewModel.SelectedCallCategory)
            {
                e.Accepted = true;
                return;
            }

            e.Accepted = false;
        }

        private void OnCallListComboBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.callListDataView.Filter += FilterCallList;
        }
    }
}
