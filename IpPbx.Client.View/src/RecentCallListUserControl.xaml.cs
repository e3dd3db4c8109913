/*
 * Filters the recent-calls list so it shows only calls of the employee behind the currently
 * selected call, narrowed further by that employee's chosen call category. The filter is hooked
 * onto the CollectionViewSource taken from the RecentCallsListBox resources. This happens whenever
 * the bound CallListViewModel reports a new SelectedCall or the category combo box changes.
 * DataContextChanged is wired in the constructor so the view can listen to the view model's
 * property changes.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using IpPbx.Client.ViewModel;

namespace IpPbx.Client.View
{
    public partial class RecentCallListUserControl
    {
        private readonly CollectionViewSource recentCallListDataView;

        public RecentCallListUserControl()
        {
            this.InitializeComponent();

            this.recentCallListDataView = (CollectionViewSource) this.RecentCallsListBox.Resources["RecentCallListDataView"];

            this.DataContextChanged += this.OnDataContextChanged;
        }

        private void FilterRecentCallList(object sender, FilterEventArgs e)
        {
            var callViewModel = e.Item as CallViewModel;
            var callListViewModel = this.DataContext as CallListViewModel;

            if (callViewModel == null)
            {
                return;
            }

            if (callListViewModel == null)
            {
                return;
            }

            // With no selected call, the item keeps its default acceptance.
            if (callListViewModel.SelectedCall == null)
            {
                return;
            }

            // Employee identity is decided by EmployeeViewModel.Equals; calls of other employees
            // are hidden whatever the category.
            if (!callListViewModel.SelectedCall.EmployeeViewModel.Equals(callViewModel.EmployeeViewModel))
            {
                e.Accepted = false;
                return;
            }


            // The category comes from the selected employee's view model, not from the
            // CallListViewModel itself.
            if (callListViewModel.SelectedCall.EmployeeViewModel.SelectedCallCategory == CallCategory.AllCalls)
            {
                e.Accepted = true;
                return;
            }

            if (callListViewModel.SelectedCall.EmployeeViewModel.SelectedCallCategory == callViewModel.CallCategory)
            {
                e.Accepted = true;
                return;
            }

            e.Accepted = false;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var callListViewModel = this.DataContext as CallListViewModel;

            if (callListViewModel != null)
            {
                callListViewModel.PropertyChanged += this.OnPropertyChanged;
            }
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only SelectedCall changes matter, since the filter depends on the selected call's
            // employee.
            if (e.PropertyName != "SelectedCall")
            {
                return;
            }

            this.recentCallListDataView.Filter += this.FilterRecentCallList;
        }

        private void OnRecentCallListComboBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.recentCallListDataView.Filter += this.FilterRecentCallList;
        }
    }
}
