/*
 * Detects and reports what changed in port bundle configuration between a snapshot taken at
 * construction and the later state of a DataSetPortBundle. A constructor copies each bundle, port,
 * bundle parameter, port parameter, line-out number replacement and number range row into a typed
 * config object keyed by its ID. It also seeds per-port "removed" lists with every child entry
 * that existed. DetectChanges then walks the current rows, re-applies their values onto the stored
 * snapshots while a ChangeTracker listens to PropertyChanged, and strikes every child it still
 * finds from the removed lists. notifyChanges logs whatever is left as removed and calls
 * ChangeManager.NotifyPortChanged once per affected port with the collected property names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RenviLix.ChangeManagement.Logging;
using RenviLix.Transport.PortBundle;
using LanvaNex.Datamanager;

namespace RenviLix.ChangeManagement.Detection
{
    /// <summary>
    /// Holds one before/after comparison per instance: the maps and removed collections are filled
    /// once by a constructor, then read and trimmed by detectChanges and read by notifyChanges, so
    /// the constructor must run before the rows are edited.
    /// </summary>
    public class PortChangeDetection
    {
        /// <summary>
        /// Receives added, modified and removed entries and the port and bundle display names; the
        /// changed* methods overwrite its CurrentID, CurrentName and CurrentOwner fields as context
        /// before each comparison.
        /// </summary>
        private PortChangeLog changeLog;

		/// <summary>
		/// Snapshots of the starting configuration keyed by database ID (bundle, port, entry or
		/// range ID). Each map also serves as the test for "added": a current row whose ID is
		/// missing from it did not exist at construction.
		/// </summary>
		private Dictionary<int, TPortBundle> OriginalsBundleMap;
		private Dictionary<int, TPort> OriginalsPortMap;
		private Dictionary<int, TPortBundleParameter> OriginalsPortBundleParameterMap;
		private Dictionary<int, TPortParameter> OriginalsPortParameterMap;
		/// <summary>
		/// Line-out number replacements are bundle-level rows keyed by EntryID, like bundle
		/// parameters.
		/// </summary>
		private Dictionary<int, TPortBundleLineOutNumRepl> OriginalsPortBundleLineOutNumReplMap;		
		/// <summary>
		/// Keyed by PortNumberRangeID; each range row also carries the PortID it belongs to.
		/// </summary>
		private Dictionary<int, TPortNumberRange> OriginalsPortNumberRanges;

		/// <summary>
		/// Per port ID, every bundle parameter that existed at construction; detectChanges removes
		/// each one it still finds, so what remains is reported as removed. A bundle parameter is
		/// listed under every port of its bundle, so one deleted parameter yields one entry per
		/// port.
		/// </summary>
		private Dictionary<int, List<TPortBundleParameter>> removedPortBundleParameters = new Dictionary<int, List<TPortBundleParameter>>();
		/// <summary>
		/// Same scheme as removedPortBundleParameters, for the line-out number replacements of each
		/// port's bundle.
		/// </summary>
		private Dictionary<int, List<TPortBundleLineOutNumRepl>> removedPortBundleLineOutNumRepls = new Dictionary<int, List<TPortBundleLineOutNumRepl>>();
		/// <summary>
		/// Port parameters belong to a single port, so each entry is listed only under its own
		/// PortID.
		/// </summary>
		private Dictionary<int, List<TPortParameter>> removedPortParameters = new Dictionary<int, List<TPortParameter>>();		
		private Dictionary<int, List<TPortNumberRange>> removedPortNumberRanges = new Dictionary<int, List<TPortNumberRange>>();
		/// <summary>
		/// Filled only by the dataset constructor from the enum's deleted bundle entries, and
		/// logged as removed bundles in notifyChanges.
		/// </summary>
		private Dictionary<int, TPortBundle> removedPortBundles = new Dictionary<int, TPortBundle>();
		/// <summary>
		/// Ports known to be deleted, either with their bundle or individually. They are not logged
		/// themselves; detectChanges uses them to empty the removed-child lists of those ports so
		/// their children are not reported one by one.
		/// </summary>
		private Dictionary<int, TPort> removedPorts = new Dictionary<int, TPort>();

		/// <summary>
		/// Snapshots a whole dataset, with the enum naming which bundles and ports were deleted.
		/// Every ID the enum names must exist in the dataset, because the lookups use the indexer
		/// and throw KeyNotFoundException otherwise; a duplicate ID within one table throws
		/// ArgumentException from Dictionary.Add.
		/// </summary>
		public PortChangeDetection(DataSetPortBundle ds, TPortBundleEnum tEnum, PortChangeLog changeLog)
        {
            this.changeLog = changeLog;
            OriginalsBundleMap = new Dictionary<int, TPortBundle>(ds.PortBundle.Count);
            foreach (DataSetPortBundle.PortBundleRow row in ds.PortBundle)
                OriginalsBundleMap.Add(row.PortBundleID, PortChangeDetection.getBundleConfig(row));
            // Deleted bundles are taken from the snapshot just built, so the logged object shows
            // the bundle as it was.
            foreach (TPortBundleEnum.TPortBundleEntry bundleEntry in tEnum.PortBundleDeletedEntries)
            {
                removedPortBundles[bundleEntry.m_PortBundleID] = OriginalsBundleMap[bundleEntry.m_PortBundleID];
            }

            // Ports are snapshotted before the removed-port loops below because those loops index
            // into this map.
            OriginalsPortMap = new Dictionary<int, TPort>(ds.Port.Count);
            foreach (DataSetPortBundle.PortRow row in ds.Port)
            {
                // Port names are registered with the log before any comparison runs, including
                // ports that are about to be reported as deleted.
                this.changeLog.AddPortName(row.PortID, row.Name);
                OriginalsPortMap.Add(row.PortID, getPortConfig(row));
            }
            // A port counts as removed if its whole bundle was deleted (this loop) or if it was
            // deleted from a bundle that still exists (next loop); the indexer assignment makes a
            // port found by both loops harmless.
            foreach (TPortBundleEnum.TPortBundleEntry bundleEntry in tEnum.PortBundleDeletedEntries)
            {
                foreach (TPortEnum.TPortEntry portEntry in bundleEntry.m_TPortEnum.PortEntries)
                {
                    removedPorts[portEntry.m_PortID] = OriginalsPortMap[portEntry.m_PortID];
                }
            }
            // Ports deleted individually from bundles that still exist.
            foreach (TPortBundleEnum.TPortBundleEntry bundleEntry in tEnum.PortBundleEntries)
            {
                foreach (TPortEnum.TPortEntry portEntry in bundleEntry.m_TPortEnum.PortDeletedEntries)
                {
                    removedPorts[portEntry.m_PortID] = OriginalsPortMap[portEntry.m_PortID];
                }
            }

            // Each bundle parameter is added to the removed list of every port attached to its
            // bundle, e.g. a bundle with ports 7 and 8 and parameters 30 and 31 gives
            // removedPortBundleParameters[7] = [30, 31] and [8] = [30, 31], holding the same
            // instances as the map.
            OriginalsPortBundleParameterMap = new Dictionary<int, TPortBundleParameter>(ds.PortBundleParameters.Count);
            foreach (DataSetPortBundle.PortBundleParametersRow row in ds.PortBundleParameters)
            {
                OriginalsPortBundleParameterMap.Add(row.EntryID, PortChangeDetection.getPortBundleParameterConfig(row));

                foreach (DataSetPortBundle.PortRow portRow in row.PortBundleRow.GetPortRows())
                {
                    if (!removedPortBundleParameters.ContainsKey(portRow.PortID))
                    {
                        removedPortBundleParameters[portRow.PortID] = new List<TPortBundleParameter>();
                    }
                    removedPortBundleParameters[portRow.PortID].Add(OriginalsPortBundleParameterMap[row.EntryID]);
                }
            }
            // Line-out replacements, like bundle parameters, go into the removed list of every
            // port of their bundle.
            OriginalsPortBundleLineOutNumReplMap = new Dictionary<int, TPortBundleLineOutNumRepl>(ds.PortBundleLineOutNumRepls.Count);
            foreach (DataSetPortBundle.PortBundleLineOutNumReplsRow row in ds.PortBundleLineOutNumRepls)
            {
                OriginalsPortBundleLineOutNumReplMap.Add(row.EntryID, PortChangeDetection.getPortBundleLineOutNumReplConfig(row));

                foreach (DataSetPortBundle.PortRow portRow in row.PortBundleRow.GetPortRows())
                {
                    if (!removedPortBundleLineOutNumRepls.ContainsKey(portRow.PortID))
                    {
                        removedPortBundleLineOutNumRepls[portRow.PortID] = new List<TPortBundleLineOutNumRepl>();
                    }
                    removedPortBundleLineOutNumRepls[portRow.PortID].Add(OriginalsPortBundleLineOutNumReplMap[row.EntryID]);
                }
            }                        

            // Port parameters carry their own PortID, so the list key comes straight from the row
            // rather than from the bundle's ports.
            OriginalsPortParameterMap = new Dictionary<int, TPortParameter>(ds.PortParameters.Count);
            foreach (DataSetPortBundle.PortParametersRow row in ds.PortParameters)
            {
                OriginalsPortParameterMap.Add(row.EntryID, PortChangeDetection.getPortParameterConfig(row));
                if (!removedPortParameters.ContainsKey(row.PortID))
                {
                    removedPortParameters[row.PortID] = new List<TPortParameter>();
                }
                removedPortParameters[row.PortID].Add(OriginalsPortParameterMap[row.EntryID]);
            }
            // Number ranges follow the same pattern, keyed by PortNumberRangeID in the map and by
            // PortID in the removed lists.
            OriginalsPortNumberRanges = new Dictionary<int, TPortNumberRange>(ds.PortNumberRanges.Count);
            foreach (DataSetPortBundle.PortNumberRangesRow row in ds.PortNumberRanges)
            {
                OriginalsPortNumberRanges.Add(row.PortNumberRangeID, PortChangeDetection.getPortNumberRangeConfig(row));
                if (!removedPortNumberRanges.ContainsKey(row.PortID))
                {
                    removedPortNumberRanges[row.PortID] = new List<TPortNumberRange>();
                }
                removedPortNumberRanges[row.PortID].Add(OriginalsPortNumberRanges[row.PortNumberRangeID]);
            }
		}		

        /// <summary>
        /// Snapshots a single bundle and its children. Unlike the dataset constructor it records no
        /// removed bundles, and a deleted port named by the entry is recorded only when it is among
        /// this bundle's rows.
        /// </summary>
        public PortChangeDetection(DataSetPortBundle.PortBundleRow bundleRow, TPortBundleEnum.TPortBundleEntry tEnumEntry, PortChangeLog changeLog)
        {
            this.changeLog = changeLog;
            OriginalsBundleMap = new Dictionary<int, TPortBundle>(1);
            OriginalsBundleMap.Add(bundleRow.PortBundleID, PortChangeDetection.getBundleConfig(bundleRow));

            OriginalsPortMap = new Dictionary<int, TPort>(bundleRow.GetPortRows().Length);
            foreach (DataSetPortBundle.PortRow row in bundleRow.GetPortRows())
            {
                this.changeLog.AddPortName(row.PortID, row.Name);
                OriginalsPortMap.Add(row.PortID, PortChangeDetection.getPortConfig(row));
            }
            // The ContainsKey guard skips deleted entries whose port is not among this bundle's
            // rows instead of throwing.
            foreach (TPortEnum.TPortEntry portEntry in tEnumEntry.m_TPortEnum.PortDeletedEntries)
            {
                if (OriginalsPortMap.ContainsKey(portEntry.m_PortID))
                {
                    removedPorts[portEntry.m_PortID] = OriginalsPortMap[portEntry.m_PortID];
                }
            }

			OriginalsPortBundleParameterMap = new Dictionary<int, TPortBundleParameter>();
			foreach (DataSetPortBundle.PortBundleParametersRow row in bundleRow.GetPortBundleParametersRows())
			{
				OriginalsPortBundleParameterMap.Add(row.EntryID, PortChangeDetection.getPortBundleParameterConfig(row));
				// row.PortBundleRow is the parent of a child row of bundleRow, so each parameter
				// lands in the list of every port of this bundle.
				foreach (DataSetPortBundle.PortRow portRow in row.PortBundleRow.GetPortRows())
				{
					if (!removedPortBundleParameters.ContainsKey(portRow.PortID))
					{
						removedPortBundleParameters[portRow.PortID] = new List<TPortBundleParameter>();
					}
					removedPortBundleParameters[portRow.PortID].Add(OriginalsPortBundleParameterMap[row.EntryID]);
				}
			}
            OriginalsPortBundleLineOutNumReplMap = new Dictionary<int, TPortBundleLineOutNumRepl>(bundleRow.GetPortBundleLineOutNumReplsRows().Length);
            foreach (DataSetPortBundle.PortBundleLineOutNumReplsRow row in bundleRow.GetPortBundleLineOutNumReplsRows())
            {
                OriginalsPortBundleLineOutNumReplMap.Add(row.EntryID, PortChangeDetection.getPortBundleLineOutNumReplConfig(row));

                foreach (DataSetPortBundle.PortRow portRow in row.PortBundleRow.GetPortRows())
                {
                    if (!removedPortBundleLineOutNumRepls.ContainsKey(portRow.PortID))
                    {
                        removedPortBundleLineOutNumRepls[portRow.PortID] = new List<TPortBundleLineOutNumRepl>();
                    }
                    removedPortBundleLineOutNumRepls[portRow.PortID].Add(OriginalsPortBundleLineOutNumReplMap[row.EntryID]);
                }
            }
			// The capacities are only starting sizes; the dictionaries grow if a port has more
			// parameters or ranges.
			OriginalsPortParameterMap = new Dictionary<int, TPortParameter>(bundleRow.GetPortRows().Length * 5);
			foreach (DataSetPortBundle.PortRow portRow in bundleRow.GetPortRows())
			{
				foreach (DataSetPortBundle.PortParametersRow row in portRow.GetPortParametersRows())
				{
					OriginalsPortParameterMap.Add(row.EntryID, PortChangeDetection.getPortParameterConfig(row));
					if (!removedPortParameters.ContainsKey(row.PortID))
					{
						removedPortParameters[row.PortID] = new List<TPortParameter>();
					}
					removedPortParameters[row.PortID].Add(OriginalsPortParameterMap[row.EntryID]);
				}
			}
            OriginalsPortNumberRanges = new Dictionary<int, TPortNumberRange>(bundleRow.GetPortRows().Length * 2);
            foreach (DataSetPortBundle.PortRow portRow in bundleRow.GetPortRows())
            {
                foreach (DataSetPortBundle.PortNumberRangesRow row in portRow.GetPortNumberRangesRows())
                {
                    OriginalsPortNumberRanges.Add(row.PortNumberRangeID, PortChangeDetection.getPortNumberRangeConfig(row));
                    if (!removedPortNumberRanges.ContainsKey(row.PortID))
                    {
                        removedPortNumberRanges[row.PortID] = new List<TPortNumberRange>();
                    }
                    removedPortNumberRanges[row.PortID].Add(OriginalsPortNumberRanges[row.PortNumberRangeID]);
                }
            }
        }
		
		/// <summary>
		/// Compares one bundle row and then reports. notifyChanges reads the removed collections
		/// whole, so after the dataset constructor the children of bundles not passed here are
		/// still listed and get reported as removed.
		/// </summary>
		public void DetectChanges(DataSetPortBundle.PortBundleRow bundleRow)
        {
            // Per port ID, the property names to pass to ChangeManager.NotifyPortChanged.
            Dictionary<int, List<string>> modifiedProps = new Dictionary<int, List<string>>();

            detectChanges(bundleRow, modifiedProps);

			notifyChanges(modifiedProps);
        }
		
		/// <summary>
		/// Every bundle row shares one modifiedProps map, so a port touched by several checks
		/// collects all its property names and is notified once.
		/// </summary>
		public void DetectChanges(DataSetPortBundle ds)
        {
            Dictionary<int, List<string>> modifiedProps = new Dictionary<int, List<string>>();
			
			foreach (DataSetPortBundle.PortBundleRow bundleRow in ds.PortBundle)
			{
				detectChanges(bundleRow, modifiedProps);
			}

			notifyChanges(modifiedProps);
		}		

		/// <summary>
		/// Logs what is left in the removed collections, adds a name per removed entry to the
		/// owning port's list, then notifies each port once. Removed ports themselves are not
		/// logged here.
		/// </summary>
		private void notifyChanges(Dictionary<int, List<string>> modifiedProps)
		{
			// Removed bundles are logged before any child removals.
			foreach (TPortBundle tPortBundle in removedPortBundles.Values)
			{
                changeLog.LogPortBundleRemoved(tPortBundle);
			}
			// Lists emptied by detectChanges, because every entry was still present or the port
			// was deleted, add nothing.
			foreach (int portId in removedPortBundleParameters.Keys)
			{
                if (removedPortBundleParameters[portId] != null && removedPortBundleParameters[portId].Count > 0)
                {
                    foreach (TPortBundleParameter tPortBdlPara in removedPortBundleParameters[portId])
                    {
                        if (!modifiedProps.ContainsKey(portId))
                        {
                            modifiedProps[portId] = new List<string>(1);
                        }
                        // Uses the same "TPortBundleParameter." plus name form as a modified
                        // parameter. Because a bundle parameter sits in the list of every port of
                        // its bundle, it is logged once per port.
                        modifiedProps[portId].Add("TPortBundleParameter." + tPortBdlPara.Name);
                        changeLog.LogPortBundleParameterRemoved(tPortBdlPara, null);
                    }
                }
			}
            foreach (int portId in removedPortBundleLineOutNumRepls.Keys)
            {
                if (removedPortBundleLineOutNumRepls[portId] != null && removedPortBundleLineOutNumRepls[portId].Count > 0)
                {
                    foreach (TPortBundleLineOutNumRepl tPortBdlLineOut in removedPortBundleLineOutNumRepls[portId])
                    {
                        if (!modifiedProps.ContainsKey(portId))
                        {
                            modifiedProps[portId] = new List<string>(1);
                        }
                        // The EntryID is appended to the name: entry 12 gives
                        // "TPortBundleLineOutNumRepl.Deleted12", matching the "Added" form in
                        // detectChanges.
                        modifiedProps[portId].Add("TPortBundleLineOutNumRepl.Deleted" + tPortBdlLineOut.EntryID);
                        changeLog.LogPortBundleNumReplRemoved(tPortBdlLineOut, null);
                    }
                }
            }
            // Each port parameter sits in a single port's list, so it is logged once.
            foreach (int portId in removedPortParameters.Keys)
            {
                if (removedPortParameters[portId] != null && removedPortParameters[portId].Count > 0)
                {
                    foreach (TPortParameter tPortParameter in removedPortParameters[portId])
                    {
                        if (!modifiedProps.ContainsKey(portId))
                        {
                            modifiedProps[portId] = new List<string>(1);
                        }
                        modifiedProps[portId].Add("TPortParameter." + tPortParameter.Name);
                        changeLog.LogPortParameterRemoved(tPortParameter, null);
                    }
                }
            }
			foreach (int portId in removedPortNumberRanges.Keys)
			{
                if (removedPortNumberRanges[portId] != null && removedPortNumberRanges[portId].Count > 0)
                {
                    foreach (TPortNumberRange tPortNumberRange in removedPortNumberRanges[portId])
                    {
                        if (!modifiedProps.ContainsKey(portId))
                        {
                            modifiedProps[portId] = new List<string>(1);
                        }
                        // Range 42 gives "TPortNumberRange.Deleted42", matching the "Added" form
                        // used in detectChanges.
                        modifiedProps[portId].Add("TPortNumberRange.Deleted" + tPortNumberRange.PortNumberRangeID);
                        changeLog.LogPortNumberRangeRemoved(tPortNumberRange, null);
                    }
                }
			}

			// One call per port, with property names in the order they were collected; a name can
			// appear more than once when several checks add it.
			foreach (int portId in modifiedProps.Keys)
			{
				ChangeManager.NotifyPortChanged(portId, modifiedProps[portId]);
			}
		}
		
		/// <summary>
		/// Compares one bundle row and its children against the snapshot, adding property names to
		/// modifiedProps per port ID. Only ports already in OriginalsPortMap are compared or get
		/// entries; a port added since the snapshot only has its name registered. Every child still
		/// present is struck from the removed lists, which is what turns the leftovers into
		/// removals.
		/// </summary>
		private void detectChanges(DataSetPortBundle.PortBundleRow bundleRow, Dictionary<int, List<string>> modifiedProps)
		{
            // A bundle missing from the snapshot is new: it is logged as added and none of its
            // children are examined.
            if (!OriginalsBundleMap.ContainsKey(bundleRow.PortBundleID))
            {
                //added PortBundle
                changeLog.AddBundleName(bundleRow.PortBundleID, bundleRow.Name);
                this.changeLog.LogPortBundleAdded(PortChangeDetection.getBundleConfig(bundleRow));
                return;
            }

            // changedPortBundle applies the current values onto the stored snapshot, and every
            // bundle-level property name it reports is copied to each existing port of the bundle.
            List<string> bundlePropertyNames = new List<string>();
            if (changedPortBundle(OriginalsBundleMap[bundleRow.PortBundleID], bundleRow, bundlePropertyNames))
            {
                foreach (DataSetPortBundle.PortRow portRow in bundleRow.GetPortRows())
                {
                    if (OriginalsPortMap.ContainsKey(portRow.PortID))
                    {
                        if (!modifiedProps.ContainsKey(portRow.PortID))
                        {
                            // Each port gets its own copy of the list, so later additions for
                            // one port do not appear in the other ports' lists.
                            modifiedProps.Add(portRow.PortID, new List<string>(bundlePropertyNames));
                        }
                        else
                        {
                            modifiedProps[portRow.PortID].AddRange(bundlePropertyNames);
                        }
                    }
                }
            }
            // Bundle parameters: a new one is logged and named on every existing port, and a
            // changed one adds the name from changedPortBundleParameter. Either way the entry is
            // then struck from the removed lists of all ports of this bundle.
            foreach (DataSetPortBundle.PortBundleParametersRow portBundleParamRow in bundleRow.GetPortBundleParametersRows())
            {
                List<string> modifiedPropNames = new List<string>();
                if (!OriginalsPortBundleParameterMap.ContainsKey(portBundleParamRow.EntryID))
                {
                    //added TPortBundleParameter
                    this.changeLog.LogPortBundleParameterAdded(PortChangeDetection.getPortBundleParameterConfig(portBundleParamRow), bundleRow.Name);
                    // An added bundle parameter is named on every existing port of the bundle;
                    // ports added after the snapshot are skipped.
                    foreach (DataSetPortBundle.PortRow portRow in portBundleParamRow.PortBundleRow.GetPortRows())
                    {
                        if (OriginalsPortMap.ContainsKey(portRow.PortID))
                        {
                            if (!modifiedProps.ContainsKey(portRow.PortID))
                            {
                                modifiedProps.Add(portRow.PortID, new List<string>());
                            }
                            modifiedProps[portRow.PortID].Add("TPortBundleParameter." + portBundleParamRow.Name);
                        }                        
                    }
                }
                else if (changedPortBundleParameter(OriginalsPortBundleParameterMap[portBundleParamRow.EntryID], portBundleParamRow, modifiedPropNames))
                {
                    foreach (DataSetPortBundle.PortRow portRow in portBundleParamRow.PortBundleRow.GetPortRows())
                    {
                        if (OriginalsPortMap.ContainsKey(portRow.PortID))
                        {
                            if (!modifiedProps.ContainsKey(portRow.PortID))
                            {
                                modifiedProps.Add(portRow.PortID, new List<string>(modifiedPropNames));
                            }
                            else
                            {
                                modifiedProps[portRow.PortID].AddRange(modifiedPropNames);
                            }
                        }
                    }
                }
                // Runs for new, changed and unchanged entries alike; the map check skips new
                // entries, which were never in a removed list.
                foreach (DataSetPortBundle.PortRow portRow in portBundleParamRow.PortBundleRow.GetPortRows())
                {
                    if (removedPortBundleParameters.ContainsKey(portRow.PortID) &&
                        OriginalsPortBundleParameterMap.ContainsKey(portBundleParamRow.EntryID))
                    {
                        removedPortBundleParameters[portRow.PortID].Remove(OriginalsPortBundleParameterMap[portBundleParamRow.EntryID]);
                    }
				}
			}
            // Ports: the name is re-registered from the current row, then the port's own
            // properties, its parameters and its number ranges are compared.
            foreach (DataSetPortBundle.PortRow portRow in bundleRow.GetPortRows())
            {
                this.changeLog.AddPortName(portRow.PortID, portRow.Name);

                List<string> portPropertyNames = new List<string>();
                if (OriginalsPortMap.ContainsKey(portRow.PortID))
                {
                    if (changedPort(OriginalsPortMap[portRow.PortID], portRow, portPropertyNames))
                    {
                        if (!modifiedProps.ContainsKey(portRow.PortID))
                        {
                            // The tracker's list is stored directly because it is local to this
                            // port; later AddRange calls extend that same list.
                            modifiedProps.Add(portRow.PortID, portPropertyNames);
                        }
                        else
                        {
                            modifiedProps[portRow.PortID].AddRange(portPropertyNames);
                        }
                    }
                    // Port parameters follow the same add, change and strike-from-removed pattern
                    // as bundle parameters, but affect this port only.
                    foreach (DataSetPortBundle.PortParametersRow portParamRow in portRow.GetPortParametersRows())
                    {
                        List<string> modifiedPropName = new List<string>();
                        if (!OriginalsPortParameterMap.ContainsKey(portParamRow.EntryID))
                        {
                            if (OriginalsPortMap.ContainsKey(portRow.PortID))
                            {
                                if (!modifiedProps.ContainsKey(portRow.PortID))
                                {
                                    modifiedProps.Add(portRow.PortID, new List<string>());
                                }
                                modifiedProps[portRow.PortID].Add("TPortParameter." + portParamRow.Name);
                            }
                            //added TPortParameter
                            this.changeLog.LogPortParameterAdded(PortChangeDetection.getPortParameterConfig(portParamRow), portParamRow.PortRow.Name);
                        }
                        else if (changedPortParameter(OriginalsPortParameterMap[portParamRow.EntryID], portParamRow, modifiedPropName))
                        {
                            if (OriginalsPortMap.ContainsKey(portRow.PortID))
                            {
                                if (!modifiedProps.ContainsKey(portRow.PortID))
                                {
                                    modifiedProps.Add(portRow.PortID, modifiedPropName);
                                }
                                else
                                {
                                    modifiedProps[portRow.PortID].AddRange(modifiedPropName);
                                }
                            }
                        }
                        // Only entries from the snapshot are in the removed lists, so a new
                        // parameter is skipped here.
                        if (removedPortParameters.ContainsKey(portRow.PortID) &&
                            OriginalsPortParameterMap.ContainsKey(portParamRow.EntryID))
                        {
                            removedPortParameters[portRow.PortID].Remove(OriginalsPortParameterMap[portParamRow.EntryID]);
                        }
                    }
                    // Number ranges: an added range is named by its ID, e.g. range 42 gives
                    // "TPortNumberRange.Added42"; a changed range contributes the property names
                    // reported by the tracker.
                    foreach (var pnRow in portRow.GetPortNumberRangesRows())
                    {
                        List<string> modifiedPropName = new List<string>();
                        if (!this.OriginalsPortNumberRanges.ContainsKey(pnRow.PortNumberRangeID))
                        {
                            changeLog.LogPortNumberRangeAdded(PortChangeDetection.getPortNumberRangeConfig(pnRow), pnRow.PortRow.Name);
                            if (OriginalsPortMap.ContainsKey(portRow.PortID))
                            {
                                if (!modifiedProps.ContainsKey(portRow.PortID))
                                {
                                    modifiedProps.Add(portRow.PortID, new List<string>());
                                }
                                modifiedProps[portRow.PortID].Add("TPortNumberRange.Added" + pnRow.PortNumberRangeID);
                            }
                        }
                        else if (changedPortNumberRange(OriginalsPortNumberRanges[pnRow.PortNumberRangeID], pnRow, modifiedPropName))
                        {
                            if (OriginalsPortMap.ContainsKey(portRow.PortID))
                            {
                                if (!modifiedProps.ContainsKey(portRow.PortID))
                                {
                                    modifiedProps.Add(portRow.PortID, modifiedPropName);
                                }
                                else
                                {
                                    modifiedProps[portRow.PortID].AddRange(modifiedPropName);
                                }
                            }
                        }
                        // As with parameters, only ranges from the snapshot can be struck from the
                        // removed list.
                        if (removedPortNumberRanges.ContainsKey(portRow.PortID) &&
                            OriginalsPortNumberRanges.ContainsKey(pnRow.PortNumberRangeID))
                        {
                            removedPortNumberRanges[portRow.PortID].Remove(OriginalsPortNumberRanges[pnRow.PortNumberRangeID]);
                        }
                    }
				}
			}
            // Line-out number replacements are bundle-level like bundle parameters and follow the
            // same pattern; an added one is named "TPortBundleLineOutNumRepl.Added" plus its
            // EntryID on every existing port.
            foreach (DataSetPortBundle.PortBundleLineOutNumReplsRow lineOutRow in bundleRow.GetPortBundleLineOutNumReplsRows())
            {
                List<string> modifiedPropNames = new List<string>();
                if (!OriginalsPortBundleLineOutNumReplMap.ContainsKey(lineOutRow.EntryID))
                {
                    //added TPortBundleLineOutNumRepl
                    this.changeLog.LogPortBundleNumReplAdded(PortChangeDetection.getPortBundleLineOutNumReplConfig(lineOutRow), lineOutRow.PortBundleRow.Name);
                    foreach (DataSetPortBundle.PortRow portRow in lineOutRow.PortBundleRow.GetPortRows())
                    {
                        if (OriginalsPortMap.ContainsKey(portRow.PortID))
                        {
                            if (!modifiedProps.ContainsKey(portRow.PortID))
                            {
                                modifiedProps.Add(portRow.PortID, new List<string>());
                            }
                            modifiedProps[portRow.PortID].Add("TPortBundleLineOutNumRepl.Added" + lineOutRow.EntryID);
                        }
                    }
                }
                else if (changedPortBundleLineOutNumReplsRow(OriginalsPortBundleLineOutNumReplMap[lineOutRow.EntryID], lineOutRow, modifiedPropNames))
                {
                    foreach (DataSetPortBundle.PortRow portRow in lineOutRow.PortBundleRow.GetPortRows())
                    {
                        if (OriginalsPortMap.ContainsKey(portRow.PortID))
                        {
                            if (!modifiedProps.ContainsKey(portRow.PortID))
                            {
                                modifiedProps.Add(portRow.PortID, new List<string>(modifiedPropNames));
                            }
                            else
                            {
                                modifiedProps[portRow.PortID].AddRange(modifiedPropNames);
                            }
                        }
                    }
                }
                // Struck from the removed lists of all ports of the bundle, whether unchanged or
                // changed; new entries fail the map check.
                foreach (DataSetPortBundle.PortRow portRow in lineOutRow.PortBundleRow.GetPortRows())
                {
                    if (removedPortBundleLineOutNumRepls.ContainsKey(portRow.PortID) &&
                        OriginalsPortBundleLineOutNumReplMap.ContainsKey(lineOutRow.EntryID))
                    {
                        removedPortBundleLineOutNumRepls[portRow.PortID].Remove(OriginalsPortBundleLineOutNumReplMap[lineOutRow.EntryID]);
                    }                    
				}
            }
			// Children of deleted ports are not reported separately; their removed lists are
			// emptied. This runs at the end of every call, so with several bundles the lists are
			// emptied again, which changes nothing further.
			foreach (int portId in removedPorts.Keys)
			{
				if (removedPortBundleParameters.ContainsKey(portId))
				{
                    removedPortBundleParameters[portId].Clear();
				}
				if (removedPortParameters.ContainsKey(portId))
				{
                    removedPortParameters[portId].Clear();
				}
				if (removedPortNumberRanges.ContainsKey(portId))
				{
                    removedPortNumberRanges[portId].Clear();
				}
                if (removedPortBundleLineOutNumRepls.ContainsKey(portId))
                {
                    removedPortBundleLineOutNumRepls[portId].Clear();
                }
			}
		}
		
		/// <summary>
		/// The get* methods build a fresh config object and fill it from the row; the constructors
		/// use them for snapshots, and detectChanges uses them for the objects it logs as added.
		/// </summary>
		internal static TPortBundle getBundleConfig(DataSetPortBundle.PortBundleRow portBundleRow)
        {
            TPortBundle config = new TPortBundle();
			PortChangeDetection.applyPortBundleConfig(config, portBundleRow);
            return config;
        }

        internal static TPort getPortConfig(DataSetPortBundle.PortRow portRow)
        {
            TPort config = new TPort();
			PortChangeDetection.applyPortConfig(config, portRow);
            return config;
        }
		
		internal static TPortBundleParameter getPortBundleParameterConfig(DataSetPortBundle.PortBundleParametersRow row)
        {
            TPortBundleParameter config = new TPortBundleParameter();
			PortChangeDetection.applyPortBundleParamterConfig(config, row);
            return config;
        }		
		
		internal static TPortParameter getPortParameterConfig(DataSetPortBundle.PortParametersRow row)
        {
            TPortParameter config = new TPortParameter();
			PortChangeDetection.applyPortParamterConfig(config, row);
            return config;
        }
        internal static TPortBundleLineOutNumRepl getPortBundleLineOutNumReplConfig(DataSetPortBundle.PortBundleLineOutNumReplsRow row)
        {
            TPortBundleLineOutNumRepl config = new TPortBundleLineOutNumRepl();
            PortChangeDetection.applyPortBundleLineOutNumRepl(config, row);
            return config;
        }

        internal static TPortNumberRange getPortNumberRangeConfig(DataSetPortBundle.PortNumberRangesRow row)
        {
            TPortNumberRange config = new TPortNumberRange();
            PortChangeDetection.applyPortNumberRange(config, row);
            return config;
        }
		
        /// <summary>
        /// Each apply* method hands the copy to Helper.ApplyPropertyValues; the changed* methods
        /// call them on a snapshot with a tracker attached, so the PropertyChanged events raised
        /// during the copy are what reveal a change.
        /// </summary>
        private static void applyPortBundleConfig(TPortBundle config, DataSetPortBundle.PortBundleRow bundleRow)
        {
			Helper.ApplyPropertyValues(config, bundleRow);
        }

        private static void applyPortConfig(TPort config, DataSetPortBundle.PortRow portRow)
        {
			Helper.ApplyPropertyValues(config, portRow);
        }
		
		private static void applyPortBundleParamterConfig(TPortBundleParameter config, DataSetPortBundle.PortBundleParametersRow row)
        {
			Helper.ApplyPropertyValues(config, row);
        }
		
		private static void applyPortParamterConfig(TPortParameter config, DataSetPortBundle.PortParametersRow row)
        {
			Helper.ApplyPropertyValues(config, row);
        }
        private static void applyPortBundleLineOutNumRepl(TPortBundleLineOutNumRepl config, DataSetPortBundle.PortBundleLineOutNumReplsRow row)
        {
			Helper.ApplyPropertyValues(config, row);
        }

        private static void applyPortNumberRange(TPortNumberRange config, DataSetPortBundle.PortNumberRangesRow row)
        {
			Helper.ApplyPropertyValues(config, row);
        }

		/// <summary>
		/// Re-applies the current row onto the stored snapshot while the tracker listens, appends
		/// the tracker's modified property names and returns whether anything changed. The map's
		/// own object is passed in, so whatever values the apply writes stay in the snapshot for
		/// later comparisons.
		/// </summary>
		internal bool changedPortBundle(TPortBundle config, DataSetPortBundle.PortBundleRow portBundleRow, List<string> propertyNames)
        {
            ChangeTracker tracker = new ChangeTracker(true);
            // The log context is read from the snapshot before the apply, so CurrentName is the
            // bundle name as it was before this comparison.
            this.changeLog.CurrentID = config.PortBundleID;
            this.changeLog.CurrentName = config.Name;
            config.Log = this.changeLog;
            // Subscribing only around the apply keeps the tracker from seeing later changes to
            // this snapshot, which stays in the map and may be compared again.
            config.PropertyChanged += tracker.PropertyChangedEventHandler;
			PortChangeDetection.applyPortBundleConfig(config, portBundleRow);
            config.PropertyChanged -= tracker.PropertyChangedEventHandler;
            propertyNames.AddRange(tracker.ModifiedProperties);
            // Setting config.Log before and calling StopLog after brackets the same span as the
            // tracker subscription.
            config.StopLog();

            return tracker.HasBeenChanged;
        }

        /// <summary>
        /// Same scheme as changedPortBundle, with the port's bundle as owner: the owner ID comes
        /// from the snapshot and the owner name from the current bundle row.
        /// </summary>
        internal bool changedPort(TPort config, DataSetPortBundle.PortRow portRow, List<string> propertyNames)
        {
            ChangeTracker tracker = new ChangeTracker(true);
            config.Log = this.changeLog;
            this.changeLog.CurrentID = config.PortID;
            this.changeLog.CurrentName = config.Name;
            this.changeLog.CurrentOwnerID = config.PortBundleID;
            this.changeLog.CurrentOwnerName = portRow.PortBundleRow.Name;
            config.PropertyChanged += tracker.PropertyChangedEventHandler;
            PortChangeDetection.applyPortConfig(config, portRow);
            config.PropertyChanged -= tracker.PropertyChangedEventHandler;
            propertyNames.AddRange(tracker.ModifiedProperties);
            config.StopLog();

            return tracker.HasBeenChanged;
        }
		
		/// <summary>
		/// No log is attached and the tracker is built with false, unlike the logging comparisons.
		/// The single name "TPortBundleParameter." plus Name is added whether or not anything
		/// changed, but callers use it only when true is returned; it is read after the apply, so
		/// it is the current name.
		/// </summary>
		internal bool changedPortBundleParameter(TPortBundleParameter config, DataSetPortBundle.PortBundleParametersRow row, List<string> propertyNames)
        {
            ChangeTracker tracker = new ChangeTracker(false);
            config.PropertyChanged += tracker.PropertyChangedEventHandler;
			PortChangeDetection.applyPortBundleParamterConfig(config, row);
            config.PropertyChanged -= tracker.PropertyChangedEventHandler;
            propertyNames.Add("TPortBundleParameter." + config.Name);

            return tracker.HasBeenChanged;
        }

        /// <summary>
        /// Same bracketing as changedPortBundle, with the bundle as owner, taken from the
        /// snapshot's PortBundleID and the current bundle row's name.
        /// </summary>
        internal bool changedPortBundleLineOutNumReplsRow(TPortBundleLineOutNumRepl config, DataSetPortBundle.PortBundleLineOutNumReplsRow row, List<string> propertyNames)
        {
            ChangeTracker tracker = new ChangeTracker(true);
            this.changeLog.CurrentOwnerID = config.PortBundleID;
            this.changeLog.CurrentOwnerName = row.PortBundleRow.Name;
            // The name is built from the current row as "Number: ReplacementType, PartyType", with
            // the two integers cast to their enum types so ToString gives the member name, or the
            // number when no member matches.
            this.changeLog.CurrentName = string.Format("{0}: {1}, {2}", row.Number, ((ReplacementType)row.ReplacementType).ToString(), ((PartyType)row.PartyType).ToString());
            config.Log = this.changeLog;
            config.PropertyChanged += tracker.PropertyChangedEventHandler;
            PortChangeDetection.applyPortBundleLineOutNumRepl(config, row);
            config.PropertyChanged -= tracker.PropertyChangedEventHandler;
            propertyNames.AddRange(tracker.ModifiedProperties);
            config.StopLog();

            return tracker.HasBeenChanged;
        }
		
		/// <summary>
		/// Like changedPortBundleParameter: no log, and a single "TPortParameter." plus Name entry
		/// instead of the tracker's property list.
		/// </summary>
		internal bool changedPortParameter(TPortParameter config, DataSetPortBundle.PortParametersRow row, List<string> propertyNames)
        {
            ChangeTracker tracker = new ChangeTracker(false);
            config.PropertyChanged += tracker.PropertyChangedEventHandler;
			PortChangeDetection.applyPortParamterConfig(config, row);
            config.PropertyChanged -= tracker.PropertyChangedEventHandler;
            propertyNames.Add("TPortParameter." + config.Name);

            return tracker.HasBeenChanged;
        }

        /// <summary>
        /// Compares a number range with its port as owner; CurrentName is the range's Value read
        /// from the snapshot before the apply, so it is the value as it was before this comparison.
        /// </summary>
        internal bool changedPortNumberRange(TPortNumberRange config, DataSetPortBundle.PortNumberRangesRow row, List<string> propertyNames)
        {            
            ChangeTracker tracker = new ChangeTracker(true);

            this.changeLog.CurrentOwnerName = row.PortRow.Name;
            this.changeLog.CurrentOwnerID = config.PortID;
            this.changeLog.CurrentName = config.Value;
            this.changeLog.CurrentID = config.PortNumberRangeID;
            config.Log = this.changeLog;

            config.PropertyChanged += tracker.PropertyChangedEventHandler;
            PortChangeDetection.applyPortNumberRange(config, row);
            config.PropertyChanged -= tracker.PropertyChangedEventHandler;
            propertyNames.AddRange(tracker.ModifiedProperties);
            config.StopLog();

            return tracker.HasBeenChanged;
        }
	}
}
