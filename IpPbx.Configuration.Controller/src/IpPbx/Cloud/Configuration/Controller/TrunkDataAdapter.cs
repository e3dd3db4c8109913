namespace IpPbx.Cloud.Configuration.Controller
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Linq;

    using IpPbx.Configuration.Controller.Common;
    using IpPbx.Configuration.Controller.Info;
    using IpPbx.Configuration.Controller.Model;
    using IpPbx.Configuration.Model;
    using IpPbx.Configuration.Model.Info;
    using PortBundleType = IpPbx.Cloud.RegistrationApi.Model.PortBundleType;
    using IpPbx.Web.Model;

    /// <summary>
    /// Data access for trunks (Ports), trunk groups (PortBundles), public number ranges and the
    /// free public number pool. Every method opens its own context and rethrows any failure through
    /// HandleException.
    /// </summary>
    public class TrunkDataAdapter : IpPbx.Configuration.Controller.Common.Controller
    {
        /// <summary>Constructor to create the DataAdapter with default connection string</summary>
        public TrunkDataAdapter()
        {
        }

        /// <summary>Constructor to create the DataAdapter with connection string</summary>
        /// <param name="connectionString">connection string</param>
        public TrunkDataAdapter(string connectionString)
            : base(connectionString)
        {
            this.ConnectionString = connectionString;
        }

        /// <summary>Get the trunk ID by trunk name</summary>
        /// <param name="name">Name of the trunk</param>
        /// <returns>id of the trunk</returns>
        public int GetTrunkGroupIdByName(string name)
        {
            try
            {
                using (var db = this.CreateContext())
                {
                    db.Configuration.LazyLoadingEnabled = true;
                    db.Configuration.AutoDetectChangesEnabled = false;

                    // An unknown name yields 0, not an exception, so callers must treat 0 as not
                    // found.
                    return (from x in db.PortBundles where x.Name == name select x.PortBundleID).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                throw this.HandleException(ex);
            }
        }

        /// <summary>Get the trunk ID by trunk name</summary>
        /// <param name="name">Name of the trunk</param>
        /// <returns>id of the trunk</returns>
        public int GetTrunkIdByName(string name)
        {
            try
            {
                using (var db = this.CreateContext())
                {
                    db.Configuration.LazyLoadingEnabled = true;
                    db.Configuration.AutoDetectChangesEnabled = false;

                    // This returns the PortID of the matching port. An
                    // unknown name yields 0, because FirstOrDefault on an int projection returns
                    // 0.
                    return (from x in db.Ports where x.Name == name select x.PortID).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                throw this.HandleException(ex);
            }
        }

        /// <summary>Returns all the currently configured trunks</summary>
        /// <returns>list of all trunk infos</returns>
        public ICollection<TrunkInfo> GetAllTrunkInfos()
        {
            try
            {
                using (var db = this.CreateContext())
                {
                    db.Configuration.LazyLoadingEnabled = true;
                    db.Configuration.AutoDetectChangesEnabled = false;

                    return (from trunk in db.Ports
                            select new TrunkInfo
                                {
                                    LocationId = trunk.PortBundle.LocationID,
                                    Name = trunk.Name,
                                    TrunkId = trunk.PortID,
                                    TrunkType = (PortBundleType)trunk.PortBundle.PortBundleType,
                                    TrunkGroupId = trunk.PortBundleID
                                }).ToList();
                }
            }
            catch (Exception ex)
            {
                throw this.HandleException(ex);
            }
        }

        /// <summary>Get the list of trunk channel config items which has all the currently installed and enabled trunks</summary>
        /// <returns>list of currently installed, configured and available trunks</returns>
        public ICollection<TrunkChannelInfo> GetTrunkChannelInfos()
        {
            try
            {
                using (var db = this.CreateContext())
                {
                    db.Configuration.LazyLoadingEnabled = true;
                    db.Configuration.AutoDetectChangesEnabled = false;

                    return (from trunk in db.Ports
                            select new TrunkChannelInfo { TrunkId = trunk.PortID, Enabled = trunk.Enabled, ChannelCount = trunk.MaxCalls }).ToList();
                }
            }
            catch (Exception ex)
            {
                throw this.HandleException(ex);
            }
        }

        /// <summary>Returns the sum of all TrunkChannels on the device (regardless if they are enabled or disabled)</summary>
        /// <returns>number of trunk channels</returns>
        public int GetAllTrunkChannels()
        {
            try
            {
                using (var db = this.CreateContext())
                {
                    db.Configuration.LazyLoadingEnabled = true;

                    // We need to first create a list from DB and then summate it in an other step. 
                    // Otherwise the expression tree cannot be compiled
                    List<int> channelCounts = (from x in db.Ports select x.MaxCalls).ToList();
                    return channelCounts.Sum();
                }
            }
            catch (Exception ex)
            {
                throw this.HandleException(ex);
            }
        }

        /// <summary>Checks the given number if it matches one of the number ranges of configured public numbers for the trunk</summary>
        /// <param name="number">number which is to be checked</param>
        /// <returns>true if the number is in a range configured for the trunk</returns>
        public bool CheckPublicNumberForMatchingRange(string number)
        {
            try
            {
                using (var db = this.CreateContext())
                {
                    db.Configuration.AutoDetectChangesEnabled = false;
                    db.Configuration.LazyLoadingEnabled = true;

                    // All ranges are loaded and checked in memory because IsNumberInRange cannot
                    // be translated to SQL. The method returns on the first match, and with no
                    // ranges it returns false.
                    foreach (PortNumberRange portNumberRange in db.PortNumberRanges.ToList())
                    {
                        if (portNumberRange.IsNumberInRange(number))
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                throw this.HandleException(ex);
            }
        }

        /// <summary>Checks the given number if it matches one of the number ranges of configured public numbers for the trunk</summary>
        /// <param name="ranges">range list already fetches from DB</param>
        /// <param name="number">number which is to be checked</param>
        /// <returns>true if the number is in a range configured for the trunk</returns>
        public bool CheckPublicNumberForMatchingRange(ICollection<PortNumberRange> ranges, string number)
        {
            try
            {
                // The context is opened here, but the check itself runs only on the passed ranges.
                using (var db = this.CreateContext())
                {
                    db.Configuration.AutoDetectChangesEnabled = false;
                    db.Configuration.LazyLoadingEnabled = true;

                    foreach (PortNumberRange portNumberRange in ranges)
                    {
                        if (portNumberRange.IsNumberInRange(number))
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                throw this.HandleException(ex);
            }
        }

        /// <summary>Returns list of all Public numbers ranges</summary>
        /// <returns>List of PublicNumberRanges</returns>
        public ICollection<PortNumberRange> GetPublicNumberRanges()
        {
            try
            {
                using (var db = this.CreateContext())
                {
                    db.Configuration.AutoDetectChangesEnabled = false;

                    return db.PortNumberRanges.ToList();
                }
            }
            catch (Exception ex)
            {
                throw this.HandleException(ex);
            }
        }

        /// <summary>Returns the next public number wich is not yet mapped and located in a range attached to the given trunk</summary>
        /// <param name="portNumberRangeId">id of the trunk it must belong to</param>
        /// <returns>A public number which is still not mapped to an internal number</returns>
        public string GetFirstFreePublicNumberFromRange(int portNumberRangeId)
        {
            try
            {
                using (var db = this.CreateContext())
                {
                    db.Configuration.AutoDetectChangesEnabled = false;

                    PortNumberRange portNumberRange =
                        db.PortNumberRanges.FirstOrDefault(x => x.PortNumberRangeID == portNumberRangeId);

                    if (portNumberRange == null)
                    {
                        return null;
                    }

                    // We need speedup. Therefore we load the first free public number to get an idea about the last number in use
                    // If no entry is found, there definitely no free published number in the DB, so we create one from the 
                    // given range
                    IQueryable<FreePublicNumber> freeNumbers = (from x in db.FreePublicNumbers where x.PortNumberRangeID == portNumberRangeId select x);

                    // We now have an idea where we can safely continue
                    foreach (string freeNumber in (from x in freeNumbers select x.Number).ToList())
                    {
                        if (!string.IsNullOrEmpty(freeNumber) && portNumberRange.IsNumberInRange(freeNumber))
                        {
                            if ((from x in db.PublicNumbers where x.Number == freeNumber select x).Count() == 0)
                            {
                                return freeNumber;
                            }
                        }
                    }

                    // Sigh, we are still here. go iterating the range now
                    int tryId = 0;

                    string publicNumber = null;

                    do
                    {
                        // tryId walks the range from its start, and each database hit costs one
                        // more query. An empty result means the range is exhausted, and then null
                        // is returned.
                        publicNumber = portNumberRange.GetPossibleMappingFromRange(tryId++);

                        if (string.IsNullOrEmpty(publicNumber))
                        {
                            return null;
                        }
                    }
                    while ((from x in db.PublicNumbers where x.Number == publicNumber select x).Count() > 0);

                    return publicNumber;
                }
            }
            catch (Exception ex)
            {
                throw this.HandleException(ex);
            }
        }

        /// <summary>Generates up to 10 new numbers from the range defined by the given id. These numbers are written into the free number pool</summary>
        /// <param name="portNumberRangeId">id of the number range to use</param>
        /// <param name="freeNumberListLength">overall length of the free number list</param>
        /// <param name="reset">reset the list before refilling</param>
        /// <returns>Returns the number of persisted free numbers</returns>
        public int FindAndPersistFreeNumbers(int portNumberRangeId, int freeNumberListLength, bool reset)
        {
            try
            {
                using (var db = this.CreateContext())
                {
                    db.Configuration.AutoDetectChangesEnabled = true;

                    // Reset the list if necessary
                    if (reset)
                    {
                        // Existing pool entries for this range are removed and saved first, so the
                        // count below sees an empty pool.
                        foreach (FreePublicNumber freePublicNumber in (from x in db.FreePublicNumbers where x.PortNumberRangeID == portNumberRangeId select x).ToList())
                        {
                            db.FreePublicNumbers.Remove(freePublicNumber);
                        }

                        db.SaveChanges();
                    }

                    PortNumberRange portNumberRange =
                        db.PortNumberRanges.FirstOrDefault(x => x.PortNumberRangeID == portNumberRangeId);

                    if (portNumberRange == null)
                    {
                        return 0;
                    }

                    // missing is the gap to the requested length. For example, a length of 10 with
                    // 3 pooled numbers gives 7.
                    int count = (from x in db.FreePublicNumbers where x.PortNumberRangeID == portNumberRangeId select x).Count();
                    int missing = freeNumberListLength - count;
                    int persisted = 0;

                    int tryId = 0;

                    // The loop generates numbers only when the pool holds at most one entry. For
                    // example, with 3 pooled numbers nothing is added and 0 is returned. The
                    // condition is evaluated only on entry, because count is not updated inside
                    // the loop.
                    while (count <= 1 && missing > 0)
                    {
                        string publicNumber = portNumberRange.GetPossibleMappingFromRange(tryId++);

                        if (string.IsNullOrEmpty(publicNumber))
                        {
                            break;
                        }

                        // Numbers already in PublicNumbers are skipped, and only missing decreases
                        // on an add, so tryId keeps advancing until enough free numbers are found
                        // or the range runs out.
                        if ((from x in db.PublicNumbers where x.Number == publicNumber select x).Count() == 0)
                        {
                            missing--;
                            persisted++;
                            db.FreePublicNumbers.Add(new FreePublicNumber { Number = publicNumber, PortNumberRangeID = portNumberRangeId });
                        }
                    }

                    // All new pool entries are written in a single save.
                    db.SaveChanges();

                    return persisted;
                }
            }
            catch (Exception ex)
            {
                throw this.HandleException(ex);
            }
        }

        /// <summary>Removes the number form the free number list, if it was free, and returns the id of the trunk it is located in</summary>
        /// <param name="publicNumber">public number to be removed</param>
        /// <returns>trunkId of the trunk it is located in</returns>
        public int DeleteFromFreeNumbers(string publicNumber)
        {
            try
            {
                using (var db = this.CreateContext())
                {
                    db.Configuration.AutoDetectChangesEnabled = true;

                    // Only the first pool row with this number is removed. If the number is not in
                    // the pool, 0 is returned and nothing is saved.
                    FreePublicNumber freePublicNumber = (from x in db.FreePublicNumbers where x.Number == publicNumber select x).FirstOrDefault();

                    if (freePublicNumber != null)
                    {
                        int portNumberRangeId = freePublicNumber.PortNumberRangeID;

                        db.FreePublicNumbers.Remove(freePublicNumber);

                        db.SaveChanges();

                        return portNumberRangeId;
                    }

                    return 0;
                }
            }
            catch (Exception ex)
            {
                throw this.HandleException(ex);
            }
        }

        /// <summary>
        /// trunkId is not used here: every range id is passed as the exclude list, so the result
        /// covers all ranges.
        /// </summary>
        public ICollection<string> GetAbandonedPublicNumbersByTrunkId(int trunkId)
        {
            try
            {
                ICollection<int> portNumberRanges;
                using (var db = this.CreateContext())
                {
                    db.Configuration.AutoDetectChangesEnabled = false;
                    db.Configuration.LazyLoadingEnabled = true;

                    // The ids are read in a separate context, which is closed before
                    // GetAbandonedPublicNumbers opens its own.
                    portNumberRanges =
                        (from x in db.PortNumberRanges select x.PortNumberRangeID).ToList();
                }

                return this.GetAbandonedPublicNumbers(portNumberRanges);
            }
            catch (Exception ex)
            {
                throw this.HandleException(ex);
            }
        }

        /// <summary>Returns all abandoned public numbers which is a public number that is not related to any port number range not defined by the excludeRanges list</summary>
        /// <param name="excludeRanges">list of ranges not to be used</param>
        /// <returns>list of all public numbers which are not in any of the defined number ranges</returns>
        public ICollection<string> GetAbandonedPublicNumbers(ICollection<int> excludeRanges)
        {
            try
            {
                using (var db = this.CreateContext())
                {
                    db.Configuration.AutoDetectChangesEnabled = false;
                    db.Configuration.LazyLoadingEnabled = true;

                    List<string> abandonedPublicNumbers = new List<string>();
                    
                    // Load all number defined in the give number space
                    List<PortNumberRange> numberRanges = (from x in db.PortNumberRanges
                                                          where excludeRanges.Contains(x.PortNumberRangeID) == false
                                                          select x).ToList();

                    // Load all public numbers in the original range set up for the port
                    List<string> publicNumbers = (from x in db.PublicNumberInPortRanges
                                                  where excludeRanges.Contains(x.PortNumberRangeID)
                                                  select x.Number).ToList();

                    // No ranges on trunk => return all range numbers
                    if (numberRanges.Count == 0)
                    {
                        return publicNumbers;
                    }

                    foreach (string publicNumber in publicNumbers)
                    {
                        // check if the number falls in any of the new number spaces
                        if (numberRanges.All(portNumberRange => portNumberRange.IsNumberInRange(publicNumber) == false))
                        {
                            abandonedPublicNumbers.Add(publicNumber);
                        }
                    }

                    return abandonedPublicNumbers;
                }
            }
            catch (Exception ex)
            {
                throw this.HandleException(ex);
            }
        }

        /// <summary>Deletes all PublicNumberInPortRange enties with the given number if existing</summary>
        /// <param name="publicNumbers">number to delete</param>
        /// <returns>all deleted numbers. Remember! These entries are a copy of the table and cannot be updated in place at the DB level</returns>
        public ICollection<PublicNumberInPortRange> DeletePublicNumbers(ICollection<string> publicNumbers)
        {
            try
            {
                using (var db = this.CreateContext())
                {
                    db.Configuration.AutoDetectChangesEnabled = false;
                    db.Configuration.LazyLoadingEnabled = true;

                    // The rows are read before the procedure deletes them, so the returned
                    // entities are detached copies of the deleted rows. Duplicate input numbers
                    // are matched once per row.
                    List<PublicNumberInPortRange> deletedPublicNumbers = (from x in db.PublicNumberInPortRanges where publicNumbers.Contains(x.Number) select x).ToList();

                    var idList = IdList.CreateIdList(deletedPublicNumbers.Select(x => x.PublicNumberID).ToList());

                    // The ids are passed as a table-valued parameter of type [dbo].[IdList] to the
                    // stored procedure, which performs the deletion.
                    SqlParameter idListParam = new SqlParameter("@IdList", SqlDbType.Structured);
                    idListParam.TypeName = "[dbo].[IdList]";
                    idListParam.Value = idList;

                    db.Database.ExecuteSqlCommand("[dbo].[ixtenex_DeletePublicNumbers] @IdList", idListParam);

                    // Change tracking is off and nothing is tracked as modified, so this save
                    // writes nothing. The deletion is done by the procedure above.
                    db.SaveChanges();

                    return deletedPublicNumbers;
                }
            }
            catch (Exception ex)
            {
                throw this.HandleException(ex);
            }
        }
    }
}
