namespace LanvaNex.Datamanager
{
    // Designer part of DMPortBundle: the components its code uses, with the parameters it sets.
    // The command texts are lost (see DesignerComponents).
    public partial class DMPortBundle
    {
        private void InitializeComponent()
        {
            DesignerComponents.Create(this);
            DesignerComponents.Parameters(this.sqlDataAdapterRoutedNumberIDsByDescription.SelectCommand, "@Description");
            DesignerComponents.Parameters(this.sqlDataAdapterPortPSK.SelectCommand, "@Type", "@PortID");
            DesignerComponents.Parameters(this.sqlDataAdapterPortBundleByID.SelectCommand, "@PortBundleID");
            DesignerComponents.Parameters(this.sqlDataAdapterPortBundleByLocationID.SelectCommand, "@LocationID");
            DesignerComponents.Parameters(this.sqlDataAdapterPortBundleByName.SelectCommand, "@Name");
            DesignerComponents.Parameters(this.sqlDataAdapterPortBundleByType.SelectCommand, "@PortBundleType");
            DesignerComponents.Parameters(this.sqlDataAdapterRoutedNumbers.SelectCommand, "@PortBundleID");
            DesignerComponents.Parameters(this.sqlDataAdapterPort.SelectCommand, "@PortBundleID");
            DesignerComponents.Parameters(this.sqlDataAdapterOutNumRepl.SelectCommand, "@PortBundleID");
            DesignerComponents.Parameters(this.sqlDataAdapterPortBundleParameters.SelectCommand, "@PortBundleID");
            DesignerComponents.Parameters(this.sqlCommandDeleteRoutedNumber, "@RoutedNumbersEntryID");
            DesignerComponents.Parameters(this.sqlCommandDeleteTimeSlicesByPortBundleID, "@PortBundleID");
            DesignerComponents.Parameters(this.sqlCommandDeletePortBundles, "@PortBundleID");
        }
    }
}
