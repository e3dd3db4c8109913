namespace RenviLix.Transport.Admin {
    
    
    // The following sample is specific to the DataContractSerializer. To
    // use the schema with another serializer, change the information within
    // the DataContractAttribute.
    /// <summary>
    /// Specifies the contract for serializing a TTrunkGroupAdminView1Enum
    /// object. A TTrunkGroupAdminView1Entry class is a model
    /// class used to transfer TrunkGroupAdminView1 rows
    /// across service boundaries. This class is a model
    /// class used to hold a collection of these entries
    /// in memory.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class TTrunkGroupAdminView1Enum : TEnum {
        
        /// <summary>
        ///A public member variable of type TTrunkGroupAdminView1Enum.TTrunkGroupAdminView1Entry[] that represents the items of the collection.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TTrunkGroupAdminView1Entry[] TrunkGroupAdminView1Entries;
        
        /// <summary>
        ///A public member variable of type TTrunkGroupAdminView1Enum.TTrunkGroupAdminView1Entry[] that represents the deleted items of the collection.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TTrunkGroupAdminView1Entry[] TrunkGroupAdminView1DeletedEntries;
        
        /// <summary>
        /// A public default constructor for class TTrunkGroupAdminView1Enum.
        /// </summary>
        public TTrunkGroupAdminView1Enum() {
        }
        
        /// <summary>
        /// A public constructor for class TTrunkGroupAdminView1Enum
        /// that takes a DataSetAdmin and creates its entries for update.
        /// </summary>
        /// <param name = "dataSet">The typed DataSetAdmin instance to use when creating the collection.</param>
        public TTrunkGroupAdminView1Enum(LanvaNex.Datamanager.DataSetAdmin dataSet) : 
                this(dataSet, true) {
        }
        
        /// <summary>
        /// A public constructor for class TTrunkGroupAdminView1Enum
        /// that takes a SW Config DM DataSet for updating the
        ///Transport DataSet.
        /// </summary>
        /// <param name = "dataSet">The DataTable to use when creating the collection. It is a
        ///typed SW Config DM DataSet instance.</param>
        /// <param name = "forUpdate">The bool to indicate whether this TTrunkGroupAdminView1Enum is for Update.</param>
        public TTrunkGroupAdminView1Enum(LanvaNex.Datamanager.DataSetAdmin dataSet, bool forUpdate) {
            for (int i = 0; (i < dataSet.TrunkGroupAdminView1.Rows.Count); i = (i + 1)) {
                // Each row is cast to TrunkGroupAdminView1Row. A row from any other table would
                // throw InvalidCastException.
                this.objectList.Add(new TTrunkGroupAdminView1Entry(((LanvaNex.Datamanager.DataSetAdmin.TrunkGroupAdminView1Row)(dataSet.TrunkGroupAdminView1.Rows[i])), forUpdate));
            }
            // objectList, inherited from TEnum, is copied into a typed array because only the
            // array fields are data members and get serialized.
            this.TrunkGroupAdminView1Entries = new TTrunkGroupAdminView1Entry[this.objectList.Count];
            for (int i = 0; (i < this.objectList.Count); i = (i + 1)) {
                this.TrunkGroupAdminView1Entries[i] = ((TTrunkGroupAdminView1Entry)(this.objectList[i]));
            }
            // The deleted list starts as an empty array, not null. UpdateDataSet and Delete read
            // its Length without a null check.
            this.TrunkGroupAdminView1DeletedEntries = new TTrunkGroupAdminView1Entry[0];
        }
        
        /// <summary>
        /// A public constructor for class TTrunkGroupAdminView1Enum
        /// that takes an array of DataRow from the db for updating the
        ///Transport DataSet.
        /// </summary>
        /// <param name = "rows">An array of DataRow from the DB.</param>
        public TTrunkGroupAdminView1Enum(System.Data.DataRow[] rows) {
            for (int i = 0; (i < rows.Length); i = (i + 1)) {
                // The one-argument entry constructor calls Init with forUpdate set to true.
                this.objectList.Add(new TTrunkGroupAdminView1Entry(((LanvaNex.Datamanager.DataSetAdmin.TrunkGroupAdminView1Row)(rows[i]))));
            }
            this.TrunkGroupAdminView1Entries = new TTrunkGroupAdminView1Entry[this.objectList.Count];
            for (int i = 0; (i < this.objectList.Count); i = (i + 1)) {
                this.TrunkGroupAdminView1Entries[i] = ((TTrunkGroupAdminView1Entry)(this.objectList[i]));
            }
            // The deleted list starts as an empty array so that UpdateDataSet and Delete can loop
            // over it safely.
            this.TrunkGroupAdminView1DeletedEntries = new TTrunkGroupAdminView1Entry[0];
        }
        
        /// <summary>
        /// A public constructor for class TTrunkGroupAdminView1Enum
        /// that takes an array of DataRow from the db for updating the
        ///Transport DataSet.
        /// </summary>
        /// <param name = "rows">An array of DataRow from the DB.</param>
        /// <param name = "forUpdate">The bool to indicate whether this TTrunkGroupAdminView1Enum is for Update.</param>
        public TTrunkGroupAdminView1Enum(System.Data.DataRow[] rows, bool forUpdate) {
            for (int i = 0; (i < rows.Length); i = (i + 1)) {
                this.objectList.Add(new TTrunkGroupAdminView1Entry(((LanvaNex.Datamanager.DataSetAdmin.TrunkGroupAdminView1Row)(rows[i])), forUpdate));
            }
            this.TrunkGroupAdminView1Entries = new TTrunkGroupAdminView1Entry[this.objectList.Count];
            for (int i = 0; (i < this.objectList.Count); i = (i + 1)) {
                this.TrunkGroupAdminView1Entries[i] = ((TTrunkGroupAdminView1Entry)(this.objectList[i]));
            }
            // The deleted list starts empty here as well. Only a caller or deserialization fills
            // it.
            this.TrunkGroupAdminView1DeletedEntries = new TTrunkGroupAdminView1Entry[0];
        }
        
        /// <summary>
        /// A public function works with TTrunkGroupAdminView1Enum (list of TTrunkGroupAdminView1EnumEntries) that takes a
        ///Transport DataSet instance. It fills a DataSet instance with data
        ///from the TTrunkGroupAdminView1Enum
        ///for inserting or updating to Db.
        /// </summary>
        /// <param name = "ds">The DataSetAdmin instance that receives the TTrunkGroupAdminView1Enum collection.</param>
        public virtual void UpdateDataSet(ref LanvaNex.Datamanager.DataSetAdmin ds) {
            for (int i = 0; (i < this.TrunkGroupAdminView1Entries.Length); i = (i + 1)) {
                // An empty m_DataRowId means the entry is not bound to a row in DataRowStore, so
                // it is added to ds as a new row. Any other id is looked up in the store and the
                // entry's values are applied to that stored row instead. Init always leaves the id
                // empty, so a non-empty id comes only from a caller or from deserialization.
                if (this.TrunkGroupAdminView1Entries[i].m_DataRowId.Equals(System.Guid.Empty)) {
                    this.TrunkGroupAdminView1Entries[i].AddToDataSet(ref ds);
                }
                else {
                    // The returned row is discarded. The call is made for its side effect:
                    // GetBoundDataRow() runs ExecuteChanges on the stored row, unless that row is
                    // already in the Deleted state.
                    this.TrunkGroupAdminView1Entries[i].GetBoundDataRow();
                }
            }
            // Deletions run after all inserts and updates, so a deleted entry is never re-added by
            // the loop above.
            for (int i = 0; (i < this.TrunkGroupAdminView1DeletedEntries.Length); i = (i + 1)) {
                // A deleted entry with an empty id was never bound to a stored row, so there is
                // nothing to delete. Calling Delete on it would look up the store with an empty
                // id.
                if (!this.TrunkGroupAdminView1DeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty)) {
                    this.TrunkGroupAdminView1DeletedEntries[i].Delete();
                }
            }
        }
        
        /// <summary>
        /// A public function works with TTrunkGroupAdminView1Enum (list of TTrunkGroupAdminView1EnumEntries) that takes nothing. It deletes the rows of all entries in TrunkGroupAdminView1Entries and TrunkGroupAdminView1DeletedEntries from the DataStore.
        /// </summary>
        public virtual void Delete() {
            // Every entry is deleted through its stored row, whatever its id. An entry whose id is
            // not in DataRowStore fails on lookup.
            for (int i = 0; (i < this.TrunkGroupAdminView1Entries.Length); i = (i + 1)) {
                this.TrunkGroupAdminView1Entries[i].Delete();
            }
            // Entries already listed as deleted are deleted again through their stored rows. They
            // are not checked for an empty id as they are in UpdateDataSet.
            for (int i = 0; (i < this.TrunkGroupAdminView1DeletedEntries.Length); i = (i + 1)) {
                this.TrunkGroupAdminView1DeletedEntries[i].Delete();
            }
        }
        
        /// <summary>
        /// A public function works with TTrunkGroupAdminView1Enum (list of TTrunkGroupAdminView1EnumEntries) that takes nothing. It calls SetForeignKey on all entries in TrunkGroupAdminView1Entries.
        /// </summary>
        public virtual void SetForeignKey() {
            // Each entry's SetForeignKey is empty for this view, so this loop changes nothing.
            for (int i = 0; (i < this.TrunkGroupAdminView1Entries.Length); i = (i + 1)) {
                this.TrunkGroupAdminView1Entries[i].SetForeignKey();
            }
        }
        
        /// <summary>
        /// A TTrunkGroupAdminView1Entry class is an model class used to transfer
        ///a TrunkGroupAdminView1 row
        /// across service boundaries.
        /// </summary>
        [System.Runtime.Serialization.DataContractAttribute()]
        public class TTrunkGroupAdminView1Entry {
            
            /// <summary>
            /// A public variable of type System.Guid.
            /// Note: updatable.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public System.Guid m_DataRowId;
            
            /// <summary>
            /// A public variable of type int.
            /// Note: updatable.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public int m_PortBundleID;
            
            /// <summary>
            /// A public variable of type bool.
            /// Note: updatable.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_PortBundleID_Is_Null;
            
            /// <summary>
            /// A public variable of type string.
            /// Note: updatable.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string m_Name;
            
            /// <summary>
            /// A public variable of type bool.
            /// Note: updatable.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_Name_Is_Null;
            
            /// <summary>
            /// A public variable of type int.
            /// Note: updatable.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public int m_LocationID;
            
            /// <summary>
            /// A public variable of type bool.
            /// Note: updatable.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_LocationID_Is_Null;
            
            /// <summary>
            /// A public variable of type int.
            /// Note: updatable.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public int m_ProfileID;
            
            /// <summary>
            /// A public variable of type bool.
            /// Note: updatable.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_ProfileID_Is_Null;
            
            /// <summary>
            /// A public variable of type bool.
            /// Note: updatable.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_EnableLCR;
            
            /// <summary>
            /// A public variable of type bool.
            /// Note: updatable.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_EnableLCR_Is_Null;
            
            /// <summary>
            /// A public variable of type string.
            /// Note: updatable.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string m_AccessPrefix;
            
            /// <summary>
            /// A public variable of type bool.
            /// Note: updatable.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_AccessPrefix_Is_Null;
            
            /// <summary>
            /// A public variable of type short.
            /// Note: updatable.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public short m_PortBundleType;
            
            /// <summary>
            /// A public variable of type bool.
            /// Note: updatable.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_PortBundleType_Is_Null;
            
            /// <summary>
            /// A public variable of type string.
            /// Note: updatable.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string m_ProviderID;
            
            /// <summary>
            /// A public variable of type bool.
            /// Note: updatable.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_ProviderID_Is_Null;
            
            /// <summary>
            /// A public variable of type bool.
            /// Note: updatable.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_CustomProviderSettingsEnabled;
            
            /// <summary>
            /// A public variable of type bool.
            /// Note: updatable.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_CustomProviderSettingsEnabled_Is_Null;
            
            /// <summary>
            /// A public variable of type string.
            /// Note: updatable.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string m_ProviderSettingsName;
            
            /// <summary>
            /// A public variable of type bool.
            /// Note: updatable.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_ProviderSettingsName_Is_Null;
            
            /// <summary>
            /// A public variable of type string.
            /// Note: updatable.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string m_Description;
            
            /// <summary>
            /// A public variable of type bool.
            /// Note: updatable.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_Description_Is_Null;
            
            /// <summary>
            /// A public variable of type string.
            /// Note: updatable.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string m_OutBoundCalledNumberConversion;
            
            /// <summary>
            /// A public variable of type bool.
            /// Note: updatable.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_OutBoundCalledNumberConversion_Is_Null;
            
            /// <summary>
            /// A public variable of type string.
            /// Note: updatable.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string m_OutBoundCallingNumberConversion;
            
            /// <summary>
            /// A public variable of type bool.
            /// Note: updatable.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_OutBoundCallingNumberConversion_Is_Null;
            
            /// <summary>
            /// A public variable of type string.
            /// Note: updatable.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string m_InBoundCalledNumberConversion;
            
            /// <summary>
            /// A public variable of type bool.
            /// Note: updatable.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_InBoundCalledNumberConversion_Is_Null;
            
            /// <summary>
            /// A public variable of type string.
            /// Note: updatable.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string m_InBoundCallingNumberConversion;
            
            /// <summary>
            /// A public variable of type bool.
            /// Note: updatable.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_InBoundCallingNumberConversion_Is_Null;
            
            /// <summary>
            /// A public variable of type bool.
            /// Note: updatable.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_EnableCallRecording;
            
            /// <summary>
            /// A public variable of type bool.
            /// Note: updatable.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_EnableCallRecording_Is_Null;
            
            /// <summary>
            /// A public variable of type string.
            /// Note: updatable.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string m_MasterPBXPublicAccessPrefix;
            
            /// <summary>
            /// A public variable of type bool.
            /// Note: updatable.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_MasterPBXPublicAccessPrefix_Is_Null;
            
            /// <summary>
            /// A public variable of type string.
            /// Note: updatable.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string m_LocationName;
            
            /// <summary>
            /// A public variable of type bool.
            /// Note: updatable.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_LocationName_Is_Null;
            
            /// <summary>
            /// A public variable of type string.
            /// Note: updatable.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string m_AccessProfileName;
            
            /// <summary>
            /// A public variable of type bool.
            /// Note: updatable.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool m_AccessProfileName_Is_Null;
            
            /// <summary>
            /// A public constructor for TTrunkGroupAdminView1Entry.
            /// </summary>
            public TTrunkGroupAdminView1Entry() {
            }
            
            /// <summary>
            /// A public constructor for TTrunkGroupAdminView1Entry that takes a dataRow as a parameter.
            /// </summary>
            /// <param name = "dataRow"> dataRow with DataSetAdmin.TrunkGroupAdminView1Row datatype.</param>
            public TTrunkGroupAdminView1Entry(LanvaNex.Datamanager.DataSetAdmin.TrunkGroupAdminView1Row dataRow) {
                // This constructor behaves the same as passing true for forUpdate.
                this.Init(dataRow, true);
            }
            
            /// <summary>
            /// A public constructor for TTrunkGroupAdminView1Entry that takes a dataRow as a parameter.
            /// </summary>
            /// <param name = "dataRow"> dataRow with DataSetAdmin.TrunkGroupAdminView1Row datatype.</param>
            /// <param name = "forUpdate">The bool to indicate whether this TTrunkGroupAdminView1Entry is for Update.</param>
            public TTrunkGroupAdminView1Entry(LanvaNex.Datamanager.DataSetAdmin.TrunkGroupAdminView1Row dataRow, bool forUpdate) {
                this.Init(dataRow, forUpdate);
            }
            
            /// <summary>
            /// A function to initialize properties of TTrunkGroupAdminView1Entry with values of dataRow passed.
            /// </summary>
            /// <param name = "dataRow">dataRow with DataSetAdmin.TrunkGroupAdminView1Row datatype.</param>
            public virtual void Init(LanvaNex.Datamanager.DataSetAdmin.TrunkGroupAdminView1Row dataRow) {
                // This overload is Init with forUpdate set to true.
                this.Init(dataRow, true);
            }
            
            /// <summary>
            /// A function to initialize properties of TTrunkGroupAdminView1Entry with values of dataRow passed.
            /// </summary>
            /// <param name = "dataRow">dataRow with DataSetAdmin.TrunkGroupAdminView1Row datatype.</param>
            public virtual void Init(LanvaNex.Datamanager.DataSetAdmin.TrunkGroupAdminView1Row dataRow, bool forUpdate) {
                // The id is reset on every Init, so a reused entry is treated as unbound until a
                // caller sets the id.
                this.m_DataRowId = System.Guid.Empty;
                // Columns without an IsXxxNull check are read directly. A typed row getter throws
                // StrongTypingException when such a column holds DBNull.
                this.m_PortBundleID = dataRow.PortBundleID;
                this.m_Name = dataRow.Name;
                this.m_LocationID = dataRow.LocationID;
                this.m_ProfileID = dataRow.ProfileID;
                this.m_EnableLCR = dataRow.EnableLCR;
                // Nullable columns are read only when not null. Otherwise the value field keeps
                // its earlier content, and only the flag marks it as absent.
                this.m_AccessPrefix_Is_Null = dataRow.IsAccessPrefixNull();
                if ((dataRow.IsAccessPrefixNull() == false)) {
                    this.m_AccessPrefix = dataRow.AccessPrefix;
                }
                this.m_PortBundleType = dataRow.PortBundleType;
                this.m_ProviderID = dataRow.ProviderID;
                this.m_CustomProviderSettingsEnabled = dataRow.CustomProviderSettingsEnabled;
                this.m_ProviderSettingsName = dataRow.ProviderSettingsName;
                this.m_Description_Is_Null = dataRow.IsDescriptionNull();
                if ((dataRow.IsDescriptionNull() == false)) {
                    this.m_Description = dataRow.Description;
                }
                this.m_OutBoundCalledNumberConversion_Is_Null = dataRow.IsOutBoundCalledNumberConversionNull();
                if ((dataRow.IsOutBoundCalledNumberConversionNull() == false)) {
                    this.m_OutBoundCalledNumberConversion = dataRow.OutBoundCalledNumberConversion;
                }
                this.m_OutBoundCallingNumberConversion_Is_Null = dataRow.IsOutBoundCallingNumberConversionNull();
                if ((dataRow.IsOutBoundCallingNumberConversionNull() == false)) {
                    this.m_OutBoundCallingNumberConversion = dataRow.OutBoundCallingNumberConversion;
                }
                this.m_InBoundCalledNumberConversion_Is_Null = dataRow.IsInBoundCalledNumberConversionNull();
                if ((dataRow.IsInBoundCalledNumberConversionNull() == false)) {
                    this.m_InBoundCalledNumberConversion = dataRow.InBoundCalledNumberConversion;
                }
                this.m_InBoundCallingNumberConversion_Is_Null = dataRow.IsInBoundCallingNumberConversionNull();
                if ((dataRow.IsInBoundCallingNumberConversionNull() == false)) {
                    this.m_InBoundCallingNumberConversion = dataRow.InBoundCallingNumberConversion;
                }
                this.m_EnableCallRecording = dataRow.EnableCallRecording;
                this.m_MasterPBXPublicAccessPrefix_Is_Null = dataRow.IsMasterPBXPublicAccessPrefixNull();
                if ((dataRow.IsMasterPBXPublicAccessPrefixNull() == false)) {
                    this.m_MasterPBXPublicAccessPrefix = dataRow.MasterPBXPublicAccessPrefix;
                }
                // LocationName and AccessProfileName are copied like every other column. Their
                // _Is_Null flags are not set by Init.
                this.m_LocationName = dataRow.LocationName;
                this.m_AccessProfileName = dataRow.AccessProfileName;
            }
            
            /// <summary>
            /// A function to create a new TrunkGroupAdminView1Row instance and to initialize properties.
            /// </summary>
            /// <param name = "dataTable">The TrunkGroupAdminView1DataTable in which the row is created.</param>
            /// <returns>The method returns DataSetAdmin.TrunkGroupAdminView1Row datatype.</returns>
            public virtual LanvaNex.Datamanager.DataSetAdmin.TrunkGroupAdminView1Row CreateDataRow(LanvaNex.Datamanager.DataSetAdmin.TrunkGroupAdminView1DataTable dataTable) {
                // The new row stays detached until it is added to a table, so the constraints of
                // dataTable are not checked here.
                LanvaNex.Datamanager.DataSetAdmin.TrunkGroupAdminView1Row dataRow = dataTable.NewTrunkGroupAdminView1Row();
                // PortBundleID is not assigned here, so the new row gets whatever default the
                // table defines for that column.
                dataRow.Name = this.m_Name;
                dataRow.LocationID = this.m_LocationID;
                dataRow.ProfileID = this.m_ProfileID;
                dataRow.EnableLCR = this.m_EnableLCR;
                // For nullable columns, the entry's _Is_Null flag, not the value field, decides
                // whether the column is stored as DBNull.
                if ((this.m_AccessPrefix_Is_Null == true)) {
                    dataRow.SetAccessPrefixNull();
                }
                else {
                    dataRow.AccessPrefix = this.m_AccessPrefix;
                }
                dataRow.PortBundleType = this.m_PortBundleType;
                dataRow.ProviderID = this.m_ProviderID;
                dataRow.CustomProviderSettingsEnabled = this.m_CustomProviderSettingsEnabled;
                dataRow.ProviderSettingsName = this.m_ProviderSettingsName;
                if ((this.m_Description_Is_Null == true)) {
                    dataRow.SetDescriptionNull();
                }
                else {
                    dataRow.Description = this.m_Description;
                }
                if ((this.m_OutBoundCalledNumberConversion_Is_Null == true)) {
                    dataRow.SetOutBoundCalledNumberConversionNull();
                }
                else {
                    dataRow.OutBoundCalledNumberConversion = this.m_OutBoundCalledNumberConversion;
                }
                if ((this.m_OutBoundCallingNumberConversion_Is_Null == true)) {
                    dataRow.SetOutBoundCallingNumberConversionNull();
                }
                else {
                    dataRow.OutBoundCallingNumberConversion = this.m_OutBoundCallingNumberConversion;
                }
                if ((this.m_InBoundCalledNumberConversion_Is_Null == true)) {
                    dataRow.SetInBoundCalledNumberConversionNull();
                }
                else {
                    dataRow.InBoundCalledNumberConversion = this.m_InBoundCalledNumberConversion;
                }
                if ((this.m_InBoundCallingNumberConversion_Is_Null == true)) {
                    dataRow.SetInBoundCallingNumberConversionNull();
                }
                else {
                    dataRow.InBoundCallingNumberConversion = this.m_InBoundCallingNumberConversion;
                }
                dataRow.EnableCallRecording = this.m_EnableCallRecording;
                if ((this.m_MasterPBXPublicAccessPrefix_Is_Null == true)) {
                    dataRow.SetMasterPBXPublicAccessPrefixNull();
                }
                else {
                    dataRow.MasterPBXPublicAccessPrefix = this.m_MasterPBXPublicAccessPrefix;
                }
                dataRow.LocationName = this.m_LocationName;
                dataRow.AccessProfileName = this.m_AccessProfileName;
                return dataRow;
            }
            
            /// <summary>
            /// An internal function to execute the changes on DataRow associated with the entry. This function is just used by the Framework.
            /// </summary>
            /// <param name = "dataRow">The DataSetAdmin.TrunkGroupAdminView1Row to be updated.</param>
            internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetAdmin.TrunkGroupAdminView1Row dataRow) {
                // By default, optional columns that the entry marks as null are cleared in the
                // row.
                this.ExecuteChanges(ref dataRow, true);
            }
            
            /// <summary>
            /// An internal function to execute the changes on DataRow associated with the entry. This function is just used by the Framework.
            /// </summary>
            /// <param name = "dataRow">The DataSetAdmin.TrunkGroupAdminView1Row to be updated.</param>
            /// <param name = "SetNull">The bool to indicate whether to set the empty variable of TTrunkGroupAdminView1Entry to Null in DataRow to update.</param>
            internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetAdmin.TrunkGroupAdminView1Row dataRow, bool SetNull) {
                // The cast expects the row to belong to a DataSetAdmin. A row with no table would
                // fail here before any column is touched.
                LanvaNex.Datamanager.DataSetAdmin dataSet = ((LanvaNex.Datamanager.DataSetAdmin)(dataRow.Table.DataSet));
                try {
                    // Each column is written only when its value differs from the row. Columns
                    // that already match are left untouched. m_Name and the other reference fields
                    // are dereferenced here, so these comparisons expect them to be non-null.
                    if ((this.m_Name.Equals(dataRow.Name) == false)) {
                        dataRow.Name = this.m_Name;
                    }
                    if ((this.m_LocationID.Equals(dataRow.LocationID) == false)) {
                        dataRow.LocationID = this.m_LocationID;
                    }
                    if ((this.m_ProfileID.Equals(dataRow.ProfileID) == false)) {
                        dataRow.ProfileID = this.m_ProfileID;
                    }
                    if ((this.m_EnableLCR.Equals(dataRow.EnableLCR) == false)) {
                        dataRow.EnableLCR = this.m_EnableLCR;
                    }
                    // Nullable columns follow one rule. When the entry holds a value, it is
                    // written if the row is null or holds a different value. When the entry is
                    // null, the row is cleared only if it currently has a value and SetNull is
                    // true. For example, with SetNull false, an entry with a null AccessPrefix
                    // leaves an existing "9" in the row.
                    if ((this.m_AccessPrefix_Is_Null == false)) {
                        if (((dataRow.IsAccessPrefixNull() == true) 
                                    || (this.m_AccessPrefix.Equals(dataRow.AccessPrefix) == false))) {
                            dataRow.AccessPrefix = this.m_AccessPrefix;
                        }
                    }
                    else {
                        // Clearing happens only when SetNull is true. Callers passing false can
                        // send partial entries without wiping optional columns they did not fill
                        // in.
                        if ((dataRow.IsAccessPrefixNull() == false)) {
                            if ((SetNull == true)) {
                                dataRow.SetAccessPrefixNull();
                            }
                        }
                    }
                    // PortBundleType and the other non-nullable columns are compared and written
                    // without looking at their _Is_Null flags.
                    if ((this.m_PortBundleType.Equals(dataRow.PortBundleType) == false)) {
                        dataRow.PortBundleType = this.m_PortBundleType;
                    }
                    if ((this.m_ProviderID.Equals(dataRow.ProviderID) == false)) {
                        dataRow.ProviderID = this.m_ProviderID;
                    }
                    if ((this.m_CustomProviderSettingsEnabled.Equals(dataRow.CustomProviderSettingsEnabled) == false)) {
                        dataRow.CustomProviderSettingsEnabled = this.m_CustomProviderSettingsEnabled;
                    }
                    if ((this.m_ProviderSettingsName.Equals(dataRow.ProviderSettingsName) == false)) {
                        dataRow.ProviderSettingsName = this.m_ProviderSettingsName;
                    }
                    if ((this.m_Description_Is_Null == false)) {
                        if (((dataRow.IsDescriptionNull() == true) 
                                    || (this.m_Description.Equals(dataRow.Description) == false))) {
                            dataRow.Description = this.m_Description;
                        }
                    }
                    else {
                        if ((dataRow.IsDescriptionNull() == false)) {
                            if ((SetNull == true)) {
                                dataRow.SetDescriptionNull();
                            }
                        }
                    }
                    if ((this.m_OutBoundCalledNumberConversion_Is_Null == false)) {
                        if (((dataRow.IsOutBoundCalledNumberConversionNull() == true) 
                                    || (this.m_OutBoundCalledNumberConversion.Equals(dataRow.OutBoundCalledNumberConversion) == false))) {
                            dataRow.OutBoundCalledNumberConversion = this.m_OutBoundCalledNumberConversion;
                        }
                    }
                    else {
                        if ((dataRow.IsOutBoundCalledNumberConversionNull() == false)) {
                            if ((SetNull == true)) {
                                dataRow.SetOutBoundCalledNumberConversionNull();
                            }
                        }
                    }
                    if ((this.m_OutBoundCallingNumberConversion_Is_Null == false)) {
                        if (((dataRow.IsOutBoundCallingNumberConversionNull() == true) 
                                    || (this.m_OutBoundCallingNumberConversion.Equals(dataRow.OutBoundCallingNumberConversion) == false))) {
                            dataRow.OutBoundCallingNumberConversion = this.m_OutBoundCallingNumberConversion;
                        }
                    }
                    else {
                        if ((dataRow.IsOutBoundCallingNumberConversionNull() == false)) {
                            if ((SetNull == true)) {
                                dataRow.SetOutBoundCallingNumberConversionNull();
                            }
                        }
                    }
                    if ((this.m_InBoundCalledNumberConversion_Is_Null == false)) {
                        if (((dataRow.IsInBoundCalledNumberConversionNull() == true) 
                                    || (this.m_InBoundCalledNumberConversion.Equals(dataRow.InBoundCalledNumberConversion) == false))) {
                            dataRow.InBoundCalledNumberConversion = this.m_InBoundCalledNumberConversion;
                        }
                    }
                    else {
                        if ((dataRow.IsInBoundCalledNumberConversionNull() == false)) {
                            if ((SetNull == true)) {
                                dataRow.SetInBoundCalledNumberConversionNull();
                            }
                        }
                    }
                    if ((this.m_InBoundCallingNumberConversion_Is_Null == false)) {
                        if (((dataRow.IsInBoundCallingNumberConversionNull() == true) 
                                    || (this.m_InBoundCallingNumberConversion.Equals(dataRow.InBoundCallingNumberConversion) == false))) {
                            dataRow.InBoundCallingNumberConversion = this.m_InBoundCallingNumberConversion;
                        }
                    }
                    else {
                        if ((dataRow.IsInBoundCallingNumberConversionNull() == false)) {
                            if ((SetNull == true)) {
                                dataRow.SetInBoundCallingNumberConversionNull();
                            }
                        }
                    }
                    if ((this.m_EnableCallRecording.Equals(dataRow.EnableCallRecording) == false)) {
                        dataRow.EnableCallRecording = this.m_EnableCallRecording;
                    }
                    if ((this.m_MasterPBXPublicAccessPrefix_Is_Null == false)) {
                        if (((dataRow.IsMasterPBXPublicAccessPrefixNull() == true) 
                                    || (this.m_MasterPBXPublicAccessPrefix.Equals(dataRow.MasterPBXPublicAccessPrefix) == false))) {
                            dataRow.MasterPBXPublicAccessPrefix = this.m_MasterPBXPublicAccessPrefix;
                        }
                    }
                    else {
                        if ((dataRow.IsMasterPBXPublicAccessPrefixNull() == false)) {
                            if ((SetNull == true)) {
                                dataRow.SetMasterPBXPublicAccessPrefixNull();
                            }
                        }
                    }
                    // LocationName and AccessProfileName are compared without null handling. A
                    // null value in the entry throws here, and the catch block then rolls back the
                    // row.
                    if ((this.m_LocationName.Equals(dataRow.LocationName) == false)) {
                        dataRow.LocationName = this.m_LocationName;
                    }
                    if ((this.m_AccessProfileName.Equals(dataRow.AccessProfileName) == false)) {
                        dataRow.AccessProfileName = this.m_AccessProfileName;
                    }
                }
                catch(System.Exception) {
                    // RejectChanges rolls the row back to its state at the last AcceptChanges.
                    // That undoes every pending edit on the row, including edits made before this
                    // call, not just the columns set in this pass.
                    if ((dataRow != null)) {
                        dataRow.RejectChanges();
                    }
                    // The bare throw rethrows the original exception with its stack trace after
                    // the row has been rolled back.
                    throw;
                }
            }
            
            /// <summary>
            /// A public function works with TTrunkGroupAdminView1Entry that takes nothing. It returns the DataSetAdmin.TrunkGroupAdminView1Row bound to this entry from the DataStore after applying the changes.
            /// </summary>
            /// <returns>The method returns the bound DataSetAdmin.TrunkGroupAdminView1Row.</returns>
            public virtual LanvaNex.Datamanager.DataSetAdmin.TrunkGroupAdminView1Row GetBoundDataRow() {
                // The parameterless call always applies the entry's changes to the stored row
                // before returning it.
                return this.GetBoundDataRow(true);
            }
            
            /// <summary>
            /// A public function works with TTrunkGroupAdminView1Entry that takes an bool. It returns a DataSetAdmin.TrunkGroupAdminView1Row from the DataStore
            ///for getting the data in memory and applies changes if indicated by the flag.
            /// </summary>
            /// <param name = "applyChanges">The bool to indicate if we need to applay the changes or not.</param>
            /// <returns>The method returns the bound DataSetAdmin.TrunkGroupAdminView1Row.</returns>
            public virtual LanvaNex.Datamanager.DataSetAdmin.TrunkGroupAdminView1Row GetBoundDataRow(bool applyChanges) {
                // The row is found in the shared DataRowStore by m_DataRowId. The entry itself
                // holds no reference to the row.
                LanvaNex.Datamanager.DataSetAdmin.TrunkGroupAdminView1Row dataRow = ((LanvaNex.Datamanager.DataSetAdmin.TrunkGroupAdminView1Row)(LanvaNex.Datamanager.DataRowStore.Instance[this.m_DataRowId].dataRow));
                // A detached row has been removed from its table, so the entry no longer maps to
                // stored data. This is reported as a concurrency failure rather than returning a
                // row that cannot be saved.
                if ((dataRow.RowState == System.Data.DataRowState.Detached)) {
                    throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TTrunkGroupAdminView1Entry is no longer valid.",false);
                }
                // With applyChanges false, the stored row is returned exactly as held in
                // DataRowStore.
                if ((applyChanges == true)) {
                    // A row already marked Deleted is returned as it is. Writing values to a
                    // deleted row would throw, so changes are applied only to live rows.
                    if ((dataRow.RowState != System.Data.DataRowState.Deleted)) {
                        this.ExecuteChanges(ref dataRow);
                    }
                }
                return dataRow;
            }
            
            /// <summary>
            /// A public function works with TTrunkGroupAdminView1Entry that takes nothing. It returns a DataSetAdmin instance containing DataSetAdmin.TrunkGroupAdminView1Row from the DataStore.
            /// </summary>
            /// <returns>The method returns the DataSetAdmin instance from the DataStore.</returns>
            public virtual LanvaNex.Datamanager.DataSetAdmin GetBoundDataSet() {
                try {
                    // Any failure in the lookup, such as an id missing from the store or a row
                    // with no table or data set, is reported as the same concurrency exception
                    // used by GetBoundDataRow.
                    return ((LanvaNex.Datamanager.DataSetAdmin)(LanvaNex.Datamanager.DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet));
                }
                catch(System.Exception) {
                    throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TTrunkGroupAdminView1Entry is no longer valid.",false);
                }
            }
            
            /// <summary>
            /// A public function works with TTrunkGroupAdminView1Entry that takes nothing. It returns a DataSetAdmin.TrunkGroupAdminView1Row from the the function CreateDataRow.
            ///It is used when a new record is to be created.
            /// </summary>
            /// <returns>The method returns a new TrunkGroupAdminView1Row when adding a new record.</returns>
            public virtual LanvaNex.Datamanager.DataSetAdmin.TrunkGroupAdminView1Row GetUnboundDataRow() {
                // A new DataSetAdmin is built on every call. The returned row belongs to that
                // set's table, but it is never added to it, so it stays detached.
                LanvaNex.Datamanager.DataSetAdmin dataSet = new LanvaNex.Datamanager.DataSetAdmin();
                return this.CreateDataRow(dataSet.TrunkGroupAdminView1);
            }
            
            /// <summary>
            /// A public function works with TTrunkGroupAdminView1Entry that takes the current dataSet as a parameter. It creates and adds a DataSetAdmin.TrunkGroupAdminView1Row to the passed dataset.
            /// </summary>
            /// <param name = "dataSet">The dataSet to be passed in which TrunkGroupAdminView1 Entry is to be added.</param>
            /// <returns>The method returns the added TrunkGroupAdminView1Row when adding a new record</returns>
            public virtual LanvaNex.Datamanager.DataSetAdmin.TrunkGroupAdminView1Row AddToDataSet(ref LanvaNex.Datamanager.DataSetAdmin dataSet) {
                // Unlike GetUnboundDataRow, this attaches the new row to the caller's data set, so
                // the row takes part in that set's later update.
                LanvaNex.Datamanager.DataSetAdmin.TrunkGroupAdminView1Row dataRow = this.CreateDataRow(dataSet.TrunkGroupAdminView1);
                // Adding the row puts it in the Added state. A typed add method can throw if table
                // constraints reject the row.
                dataSet.TrunkGroupAdminView1.AddTrunkGroupAdminView1Row(dataRow);
                return dataRow;
            }
            
            /// <summary>
            /// A public function works with TTrunkGroupAdminView1Entry that takes nothing. It deletes the bound DataSetAdmin.TrunkGroupAdminView1Row in the DataStore.
            /// </summary>
            public virtual void Delete() {
                // GetBoundDataRow() applies the entry's values before the delete. For a row that
                // was only Added, DataRow.Delete removes it outright; for other rows, it marks
                // them Deleted so the removal can be written back.
                this.GetBoundDataRow().Delete();
            }
            
            /// <summary>
            /// A public function works with TTrunkGroupAdminView1Entry that takes nothing. This entry has no foreign keys to set.
            /// </summary>
            public virtual void SetForeignKey() {
            }
        }
    }
}
