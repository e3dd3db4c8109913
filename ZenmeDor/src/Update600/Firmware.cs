/*
 * Replaces the firmware entries held through the library manager with the Firmware rows of the 501
 * dataset. It loads every existing entry, empties the collection, adds one entry per dataset row
 * and saves everything with a single update call.
 */
using ZenmeDor.DataManager._501;
using SWConfigDataClientLib;
using SWConfigDataClientLib.Data;
using System.Diagnostics;

namespace ZenmeDor.Update600
{
    class Firmware
    {
        DataSet501 ds;
        LibManager m_LibManager;

        public Firmware(LibManager libManager,DataSet501 ds)
        {
            m_LibManager = libManager;

            this.ds = ds;
        }

        public void updateFirmware()
        {
            try
            {
                var f = m_LibManager.GetFirmwareEnum();

                // An empty OrderByList applies no ordering, and all entries are loaded so the loop
                // below can clear them.
                f.ExecuteFilterAll(new OrderByList());

                // Removing index 0 until the count reaches zero clears the collection whatever its
                // size.
                while (f.PrimaryCollection.Count>0)
                {
                    f.PrimaryCollection.RemoveAt(0);

                }
                SWConfigDataClientLib.Proxies.Firmware.FirmwareEntry e;

                foreach (DataSet501.FirmwareRow r in ds.Firmware.Rows)
                {
                    e = new SWConfigDataClientLib.Proxies.Firmware.FirmwareEntry();

                    e.Enabled = r.Enabled;
                    e.FirmwareFile = r.FirmwareFile;
                    e.FirmwareVersion = r.FirmwareVersion;
                    e.PhoneID = r.PhoneID;

                    f.PrimaryCollection.Add(e);
                }

                // The removals and additions are applied together in this one call, after the
                // collection has been rebuilt.
                f.Update();
            }
            catch(SWConfigDataSharedLib.Exceptions.SBaseException e)
            {
                // Library failures are written to the trace listeners and then passed on to the
                // caller.
                Trace.WriteLine("Updating Firmware Table Failed");
                Trace.WriteLine(e.MessageSummary);

                throw e;
            }
        }

    }
}
