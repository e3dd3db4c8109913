/*
 * Routes the dial, open and copy menu items of a profile to the matching commands of the selected
 * call's employee view model. Each handler reads the EmployeeNumber bound to the clicked MenuItem
 * and passes its Number to the command. Senders that are not menu items, or items whose
 * DataContext is not an EmployeeNumber, do nothing.
 */
using System.Windows;
using System.Windows.Controls;
using IpPbx.Client.ViewModel;
using IpPbx.Web.Model;

namespace IpPbx.Client.View
{
	public partial class ProfileUserControl
	{
		public ProfileUserControl()
		{
			this.InitializeComponent();
		}

		private void OnDialClick(object sender, RoutedEventArgs e)
		{
			var menuItem = sender as MenuItem;

			if (menuItem == null)
			{
				return;
			}

			var employeeNumber = menuItem.DataContext as EmployeeNumber;

			// DataContext must be a CallListViewModel with a selected call; otherwise the cast or
			// the member access throws.
			if (employeeNumber != null)
			{
				((CallListViewModel) this.DataContext).SelectedCall.EmployeeViewModel.OnDialCommand.Execute(employeeNumber.Number);
			}
		}

		private void OnOpenClick(object sender, RoutedEventArgs e)
		{
			var menuItem = sender as MenuItem;

			if (menuItem == null)
			{
				return;
			}

			var employeeNumber = menuItem.DataContext as EmployeeNumber;

			if (employeeNumber != null)
			{
				((CallListViewModel) this.DataContext).SelectedCall.EmployeeViewModel.OnOpenCommand.Execute(employeeNumber.Number);
			}
		}

		private void OnCopyClick(object sender, RoutedEventArgs e)
		{
			var menuItem = sender as MenuItem;

			if (menuItem == null)
			{
				return;
			}

			var employeeNumber = menuItem.DataContext as EmployeeNumber;

			if (employeeNumber != null)
			{
				((CallListViewModel) this.DataContext).SelectedCall.EmployeeViewModel.OnCopyCommand.Execute(employeeNumber.Number);
			}
		}
	}
}
