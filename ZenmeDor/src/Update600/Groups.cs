/*
 * Migrates telephone groups from a DataSet501 source into the configuration store reached through
 * LibManager. The constructor reads the first public access prefix of the default location.
 * updateGroups deletes the groups matched by a "%" name filter, then creates one GroupEntry per
 * distinct source name. It then gives each created group its memberships and internal numbers,
 * built from MSN and extension rows, with public numbers prefixed by the GlobalConfig country and
 * area codes. updateGroupSignalRelations needs the groups and users to exist already in the
 * target, because it maps source IDs to target IDs through names.
 */
using System;
using System.Data;
using System.Diagnostics;

using SWConfigDataClientLib;
using SWConfigDataClientLib.Proxies.Admin;
using SWConfigDataClientLib.Proxies.Groups;
using SWConfigDataClientLib.Proxies.InternalNumbers;
using SWConfigDataClientLib.Proxies.Locations;
using SWConfigDataClientLib.Proxies.Users;
using SWConfigDataSharedLib.Exceptions;
using ZenmeDor.DataManager._501;
using SWConfigDataClientLib.Data;


namespace ZenmeDor.Update600
{
    class Groups
    {
        private DataSet501 ds;
        private LibManager m_LibManager;
        private UpdateReport m_Report;
        private LocationEntry m_defaultLocation;
        /// <summary>
        /// Prefix of the default location's first public access prefix entry. Extension rows whose
        /// number equals it get no internal number of their own; they only add an extra public
        /// number to the group's other extensions.
        /// </summary>
        private string m_firstPAP;


        /// <summary>
        /// Assumes the default-location filter returns at least one location and that this location
        /// has at least one public access prefix, because both collections are indexed at [0].
        /// </summary>
        public Groups(LibManager libManager, DataSet501 ds, UpdateReport report)
        {
            m_LibManager = libManager;
            this.ds = ds;
            m_Report = report;
            LocationEnum  le = libManager.GetLocationEnum();
            le.ExecuteFilterDefaultLocation();
            m_defaultLocation = le.PrimaryCollection[0];
            m_firstPAP = m_defaultLocation.PublicAccessPrefixEntryCollection[0].Prefix;
        }


        /// <summary>
        /// Loads every group matched by "%", removes each one from the local collection, and
        /// commits the deletions with a single Update.
        /// </summary>
        public void removeAllGroups()
        {
            GroupEnum groupEnum = m_LibManager.GetGroupEnum();
            m_LibManager.GetInternalNumberEnum();
            // Get all groups
            groupEnum.ExecuteNameFilter("%", new OrderByList());
            // Removing index 0 until the collection is empty avoids changing the collection while
            // enumerating it.
            while (groupEnum.PrimaryCollection.Count > 0)
            {
                groupEnum.PrimaryCollection.RemoveAt(0);
            }
            groupEnum.Update();
        }

        /// <summary>
        /// m_NonDeliverableNumber is changed only while it equals m_firstPAP. It then takes the
        /// internal number of the first extension that receives an operator public number, and
        /// after that it no longer matches.
        /// </summary>
        public void updateGroups(ref string m_NonDeliverableNumber)
        {
            try
            {
                // Exactly one GlobalConfig row is required, because its CountryCode and AreaCode
                // prefix every public number built below.
                if (ds.GlobalConfig.Rows.Count != 1)
                {
                    throw new SSystemException("Source database has none or more than one entries in GlobalConfig");
                }
                DataSet501.GlobalConfigRow gcr = (DataSet501.GlobalConfigRow)ds.GlobalConfig.Rows[0];
                // get groups
                GroupEnum groupEnum = m_LibManager.GetGroupEnum();
                InternalNumberEnum inEnum = m_LibManager.GetInternalNumberEnum();
                // Get all groups
                groupEnum.ExecuteNameFilter("%", new OrderByList());
                while (groupEnum.PrimaryCollection.Count > 0)
                {
                    groupEnum.PrimaryCollection.RemoveAt(0);
                }
                // The deletions are committed before new groups are added. Because the collection
                // starts empty, the name check below only finds names added earlier in this loop,
                // so a repeated source name keeps its first row.
                groupEnum.Update();
                // Get internalnumbers
                inEnum.ExecuteFilter(new OrderByList());
                // Get Users
                UserEnum uEnum = m_LibManager.GetUserEnum();
                uEnum.ExecuteNameFilter("%", new OrderByList());

                // Start Parsing

                foreach (DataSet501.GroupsRow row in ds.Groups.Rows)
                {
                    if (groupEnum.containsGroupByName(row.Name))
                    {
                        Trace.WriteLine(string.Format("A group with name {0} already exists.", row.Name));
                        continue;
                    }

                    GroupEntry grp = new GroupEntry();
                    grp.Name = row.Name;
                    if (row.IsCommentNull())
                        grp.SetCommentNull();
                    else
                        grp.Comment = row.Comment;

                    if (row.IsInternalNameNull())
                        grp.SetInternalNameNull();
                    else
                        grp.InternalName = row.InternalName;

                    // A null IsEveryoneGroup in the source becomes false.
                    if (row.IsIsEveryoneGroupNull())
                        grp.IsEveryoneGroup = false;
                    else
                        grp.IsEveryoneGroup = row.IsEveryoneGroup;

                    // These three settings are fixed defaults and are not copied from the source
                    // row.
                    grp.CallingTimeout = 5000;
                    grp.CallingType = GroupCallingType.Parallel;
                    grp.LastCalledPosition = 0;
                    groupEnum.PrimaryCollection.Add(grp);
                }
                // The new groups are saved before the second loop, which reads grp.GroupID when it
                // builds internal numbers.
                groupEnum.Update();

                // Start Parsing
                foreach (GroupEntry grp in groupEnum.PrimaryCollection)
                {
                    // This throws if no source row has this name; for a duplicated name the first
                    // matching row is used. Since all groups
                    // were removed above, the collection holds only the groups added from the
                    // source.
                    DataSet501.GroupsRow grdr = GetGroupRowByName(grp.Name);

                    // Member positions are 0, 1, 2 and so on, in the order GetMembershipRows
                    // returns the rows. The user is matched by name among the target users loaded
                    // above.
                    int position = 0;
                    foreach (DataSet501.MembershipRow mr in grdr.GetMembershipRows())
                    {
                        MembershipEntry mship = new MembershipEntry();
                        mship.Position = position++;
                        mship.UserID = uEnum.PrimaryCollection.GetEntryFromLocalCollectionByName(mr.Name).UserID;
                        grp.MembershipEntryCollection.Add(mship);
                    }

                    #region InternalNumbers for the group
                    // inserting GroupMSN s

                    foreach (DataSet501.GroupMSNsRow grmr in grdr.GetGroupMSNsRows())
                    {
                        InternalNumberEntry inNumber = null;
                        try
                        {
                            // The internal number enumerator is cleared before each number, so the
                            // collection holds only the new entry when Update runs.
                            inEnum.Clear();
                            inNumber = new InternalNumberEntry();
                            inNumber.Number = grmr.MSN;
                            inNumber.Hide = grmr.Hide;
                            inNumber.GroupID = grp.GroupID;

                            PublicNumberEntry pe = new PublicNumberEntry();
                            // Example: CountryCode "49", AreaCode "30" and MSN "123456" give
                            // "+4930123456".
                            pe.Number = "+" + gcr.CountryCode + gcr.AreaCode + grmr.MSN;
                            pe.Hide = grmr.Hide;
                            inNumber.PublicNumberEntryCollection.Add(pe);

                            inEnum.PrimaryCollection.Add(inNumber);
                            inEnum.Update();
                            string publicNumber = "";
                            // The report shows the first public number, or an empty string if
                            // there is none.
                            if (inNumber.PublicNumberEntryCollection.Count > 0)
                            {
                                publicNumber = inNumber.PublicNumberEntryCollection[0].Number;
                            }

                            m_Report.AddMessage(ReportEntryType.Info, "Update of MSN: " + grmr.MSN + " Goup: " + grp.Name + " InternalNumber: " + inNumber.Number + " PublicNumber: " + publicNumber);
                        }
                        catch (Exception ex)
                        {
                            // A failure on one MSN is logged and reported as a warning, and the
                            // loop goes on to the next MSN.
                            Trace.WriteLine("InternalNumber from (MSN) failed:" + ex.Message);
                            Trace.WriteLine(inNumber.Verbose());
                            m_Report.AddMessage(ReportEntryType.Warning, "Update of MSN: " + grmr.MSN + " Group: " + grp.Name + " Failure: " + ex.Message);
                        }
                    }
                    #endregion

                    #region Insert Group Extension
                    // inserting GroupExtensions
                    foreach (DataSet501.GroupExtensionsRow gxer in grdr.GetGroupExtensionsRows())
                    {
                        // An extension equal to the first public access prefix is used only as the
                        // operator number in the loop below.
                        if (gxer.Number.Equals(m_firstPAP))
                            continue;

                        InternalNumberEntry inNumber = null;
                        try
                        {
                            inEnum.Clear();
                            inNumber = new InternalNumberEntry();
                            inNumber.Number = gxer.Number;
                            inNumber.Hide = gxer.Hide;
                            inNumber.GroupID = grp.GroupID;

                            // Each gateway line that has a subscriber number adds public numbers
                            // to this extension. If a line's subscriber plus extension number is
                            // already present, as with two lines sharing a subscriber number, that
                            // line is skipped entirely.
                            foreach (DataSet501.GatewayLinesRow glr in ds.GatewayLines.Rows)
                            {
                                if (!glr.IsSubscriberNumNull())
                                {
                                    if (inNumber.PublicNumberEntryCollection.ContainsEntryInLocalCollectionByNumber("+" + gcr.CountryCode + gcr.AreaCode + glr.SubscriberNum + gxer.Number))
                                        continue;
                                }

                                // When the group also has an extension equal to m_firstPAP, each
                                // line adds that operator number to the current extension before
                                // its own number. Example: CC "49", AC "30", subscriber "5550",
                                // prefix "0", extension "12" add "+493055500" and then
                                // "+4930555012".
                                foreach (DataSet501.GroupExtensionsRow gxer_all in grdr.GetGroupExtensionsRows())
                                {
                                    if (gxer_all.Number.Equals(m_firstPAP) && !glr.IsSubscriberNumNull())
                                    {
                                        if (m_NonDeliverableNumber.Equals(m_firstPAP))
                                            m_NonDeliverableNumber = inNumber.Number;

                                        PublicNumberEntry pe = new PublicNumberEntry();
                                        pe.Number = "+" + gcr.CountryCode + gcr.AreaCode + glr.SubscriberNum + gxer_all.Number;
                                        pe.Hide = gxer_all.Hide;
                                        inNumber.PublicNumberEntryCollection.Add(pe);
                                        Trace.WriteLine("Assign Operator Number :" + pe.Number);
                                        Trace.Flush();
                                    }
                                }

                                // Because the operator number is added first,
                                // PublicNumberEntryCollection[0], and so the reported number, is
                                // the operator number whenever one exists.
                                if (!glr.IsSubscriberNumNull())
                                {
                                    PublicNumberEntry pe = new PublicNumberEntry();
                                    pe.Number = "+" + gcr.CountryCode + gcr.AreaCode + glr.SubscriberNum + gxer.Number;
                                    pe.Hide = gxer.Hide;
                                    inNumber.PublicNumberEntryCollection.Add(pe);
                                }
                            }

                            inEnum.PrimaryCollection.Add(inNumber);
                            inEnum.Update();
                            string publicNumber = "";
                            if (inNumber.PublicNumberEntryCollection.Count > 0)
                            {
                                publicNumber = inNumber.PublicNumberEntryCollection[0].Number;
                            }

                            m_Report.AddMessage(ReportEntryType.Info, "Update of Extension: " + gxer.Number + " Goup: " + grp.Name + " InternalNumber: " + inNumber.Number + " PublicNumber: " + publicNumber);
                        }
                        catch (Exception ex)
                        {
                            // As with MSNs, a failed extension becomes a warning and does not stop
                            // the other extensions or groups.
                            Trace.WriteLine("InternalNumber from (Extension) failed:" + ex.Message);
                            Trace.WriteLine(inNumber.Verbose());
                            m_Report.AddMessage(ReportEntryType.Warning, "Update of Extension: " + gxer.Number + " Group: " + grp.Name + " Failure: " + ex.Message);
                        }
                    }
                    #endregion
                }
                // This second group update saves the membership entries attached to the group
                // entries above.
                groupEnum.Update();

            }
            catch (SBaseException sbex)
            {
                Trace.WriteLine("Updating Group Table Failed");
                Trace.WriteLine(sbex.MessageSummary);
                // Only SBaseException is caught here. It is logged with its summary and then
                // passed on to the caller.
                throw sbex;
            }
        }


        /// <summary>
        /// Copies each source group's signal relations to the target group with the same name.
        /// Source group and user IDs are translated to target IDs through the source row's name, so
        /// this must run after groups and users have been migrated.
        /// </summary>
        public void updateGroupSignalRelations()
        {
            try
            {


                if (ds.GlobalConfig.Rows.Count != 1)
                {
                    throw new SSystemException("Source database has none or more than one entries in GlobalConfig");
                }
                DataSet501.GlobalConfigRow gcr = (DataSet501.GlobalConfigRow)ds.GlobalConfig.Rows[0];
                UserEnum uEnum = m_LibManager.GetUserEnum();
                uEnum.ExecuteNameFilter("%", new OrderByList());
                GroupEnum grEnum = m_LibManager.GetGroupEnum();
                grEnum.ExecuteNameFilter("%", new OrderByList());
                AdminFacade af = m_LibManager.GetAdminFacade();

                // Start Parsing
                foreach (GroupEntry grp in grEnum.PrimaryCollection)
                {
                    // A target group that has no source row of the same name makes
                    // GetGroupRowByName throw, which ends the whole method.
                    DataSet501.GroupsRow grdr = GetGroupRowByName(grp.Name);


                    foreach (DataSet501.GroupSignalRelationsRow gsrr in grdr.GetGroupSignalRelationsRows())
                    {
                        SignalRelationEntry si = new SignalRelationEntry();
                        try
                        {
                            int id = gsrr.SignalToGroupId;
                            // Any exception here, such as a source ID with no unique row or a name
                            // missing in the target, leaves the target reference null instead of
                            // failing.
                            si.SignalToGroupId = grEnum.PrimaryCollection.GetEntryFromLocalCollectionByName(GetGroupRowByID(id).Name).GroupID;
                        }
                        catch
                        {
                            si.SetSignalToGroupIdNull();
                        }

                        try
                        {
                            int id = gsrr.SignalToUserId;
                            // User references are resolved the same way: the source UserID gives a
                            // source name, and that name gives the target UserID. Any failure
                            // stores null.
                            si.SignalToUserId = uEnum.PrimaryCollection.GetEntryFromLocalCollectionByName(GetUserRowByID(id).Name).UserID;
                        }
                        catch
                        {
                            si.SetSignalToUserIdNull();
                        }
                        // The numeric source value is cast directly, so source and target signal
                        // type numbers must match.
                        si.Type = (SignalType)gsrr.Type;
                        si.GroupId = grp.GroupID;
                        af.AddSignalRelation(si);
                    }
                }
                // Called once, after every relation has been passed to AddSignalRelation.
                af.FreeForReuse();
            }
            catch (SBaseException sbex)
            {
                Trace.WriteLine("Updating Users SignalRelation Table Failed");
                Trace.WriteLine(sbex.MessageSummary);
                throw sbex;
            }
        }

        /// <summary> get the corresponding GroupsRow by name </summary>
        private DataSet501.GroupsRow GetGroupRowByName(string name)
        {
            // The name is escaped before it goes inside the quoted Select filter. If several rows
            // match, the first one is returned; if none match, an exception is thrown.
            DataRow[] rows = ds.Groups.Select("Name='" + DatabaseManager.DatabaseManager.EscapeDataSet(name) + "'");
            if (rows.Length == 0)
            {
                throw new SSystemException("Cannont find group by name.");
            }

            return (DataSet501.GroupsRow)rows[0];
        }

        /// <summary> get the corresponding UsersRow by id </summary>
        private DataSet501.UsersRow GetUserRowByID(int id)
        {
            // Unlike the name lookup, both ID lookups require exactly one matching row, so
            // duplicates also throw.
            DataRow[] rows = ds.Users.Select("UserID=" + id);
            if (rows.Length != 1)
            {
                throw new SSystemException("Cannont find user by UserID.");
            }

            return (DataSet501.UsersRow)rows[0];
        }

        /// <summary> get the corresponding GroupsRow by GroupID </summary>
        private DataSet501.GroupsRow GetGroupRowByID(int id)
        {
            // Callers in updateGroupSignalRelations catch this exception and store a null group
            // reference.
            DataRow[] rows = ds.Groups.Select("GroupID=" + id);
            if (rows.Length != 1)
            {
                throw new SSystemException("Cannont find group by GroupID.");
            }

            return (DataSet501.GroupsRow)rows[0];
        }
    }
}
