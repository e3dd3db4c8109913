using System;
using System.Data;
using System.IO;
using System.Runtime.Serialization;
using System.Xml.Schema;

namespace LanvaNex.Datamanager {

    public partial class DataSetUser {

        public partial class UserDataDataTable {

            [System.Diagnostics.DebuggerNonUserCode]
            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public static XmlSchemaComplexType GetTypedTableSchema(XmlSchemaSet xs) {
                XmlSchemaComplexType type = new XmlSchemaComplexType();
                XmlSchemaSequence sequence = new XmlSchemaSequence();
                DataSetUser ds = new DataSetUser();
                XmlSchemaAny schemaAny = new XmlSchemaAny();
                schemaAny.Namespace = "http://www.w3.org/2001/XMLSchema";
                schemaAny.MinOccurs = 0;
                schemaAny.MaxOccurs = decimal.MaxValue;
                schemaAny.ProcessContents = XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(schemaAny);
                XmlSchemaAny diffgramAny = new XmlSchemaAny();
                diffgramAny.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                diffgramAny.MinOccurs = 1;
                diffgramAny.ProcessContents = XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(diffgramAny);
                XmlSchemaAttribute namespaceAttribute = new XmlSchemaAttribute();
                namespaceAttribute.Name = "namespace";
                namespaceAttribute.FixedValue = ds.Namespace;
                type.Attributes.Add(namespaceAttribute);
                XmlSchemaAttribute tableTypeAttribute = new XmlSchemaAttribute();
                tableTypeAttribute.Name = "tableTypeName";
                tableTypeAttribute.FixedValue = "UserDataDataTable";
                type.Attributes.Add(tableTypeAttribute);
                type.Particle = sequence;
                XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (xs.Contains(dsSchema.TargetNamespace)) {
                    using (MemoryStream ownStream = new MemoryStream())
                    using (MemoryStream otherStream = new MemoryStream()) {
                        dsSchema.Write(ownStream);
                        foreach (XmlSchema schema in xs.Schemas(dsSchema.TargetNamespace)) {
                            otherStream.SetLength(0);
                            schema.Write(otherStream);
                            if (ownStream.Length == otherStream.Length) {
                                ownStream.Position = 0;
                                otherStream.Position = 0;
                                while (ownStream.Position != ownStream.Length && ownStream.ReadByte() == otherStream.ReadByte()) {
                                }
                                if (ownStream.Position == ownStream.Length) {
                                    return type;
                                }
                            }
                        }
                    }
                }
                xs.Add(dsSchema);
                return type;
            }
        }

        [Serializable]
        [System.Xml.Serialization.XmlSchemaProvider("GetTypedTableSchema")]
        public class InternalNumbersDataTable : TypedTableBase<InternalNumbersRow> {

            private DataColumn columnInternalNumberID;

            private DataColumn columnNumber;

            private DataColumn columnHide;

            private DataColumn columnUserID;

            private DataColumn columnIsFaxNumber;

            [System.Diagnostics.DebuggerNonUserCode]
            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public InternalNumbersDataTable() {
                this.TableName = "InternalNumbers";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            internal InternalNumbersDataTable(DataTable table) {
                this.TableName = table.TableName;
                if (table.CaseSensitive != table.DataSet.CaseSensitive) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if (table.Locale.ToString() != table.DataSet.Locale.ToString()) {
                    this.Locale = table.Locale;
                }
                if (table.Namespace != table.DataSet.Namespace) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected InternalNumbersDataTable(SerializationInfo info, StreamingContext context) :
                    base(info, context) {
                this.InitVars();
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public DataColumn InternalNumberIDColumn {
                get {
                    return this.columnInternalNumberID;
                }
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public DataColumn NumberColumn {
                get {
                    return this.columnNumber;
                }
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public DataColumn HideColumn {
                get {
                    return this.columnHide;
                }
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public DataColumn UserIDColumn {
                get {
                    return this.columnUserID;
                }
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public DataColumn IsFaxNumberColumn {
                get {
                    return this.columnIsFaxNumber;
                }
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            [System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public InternalNumbersRow this[int index] {
                get {
                    return (InternalNumbersRow)this.Rows[index];
                }
            }

            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public event InternalNumbersRowChangeEventHandler InternalNumbersRowChanging;

            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public event InternalNumbersRowChangeEventHandler InternalNumbersRowChanged;

            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public event InternalNumbersRowChangeEventHandler InternalNumbersRowDeleting;

            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public event InternalNumbersRowChangeEventHandler InternalNumbersRowDeleted;

            [System.Diagnostics.DebuggerNonUserCode]
            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public void AddInternalNumbersRow(InternalNumbersRow row) {
                this.Rows.Add(row);
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public InternalNumbersRow AddInternalNumbersRow(string Number, bool Hide, UsersRow parentUsersRowByUsers_InternalNumbers, bool IsFaxNumber) {
                InternalNumbersRow rowInternalNumbersRow = (InternalNumbersRow)this.NewRow();
                object[] columnValuesArray = new object[] {
                        null,
                        Number,
                        Hide,
                        null,
                        IsFaxNumber};
                if (parentUsersRowByUsers_InternalNumbers != null) {
                    columnValuesArray[3] = parentUsersRowByUsers_InternalNumbers[0];
                }
                rowInternalNumbersRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowInternalNumbersRow);
                return rowInternalNumbersRow;
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public InternalNumbersRow FindByInternalNumberID(int InternalNumberID) {
                return (InternalNumbersRow)this.Rows.Find(new object[] {
                            InternalNumberID});
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public override DataTable Clone() {
                InternalNumbersDataTable cln = (InternalNumbersDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected override DataTable CreateInstance() {
                return new InternalNumbersDataTable();
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            internal void InitVars() {
                this.columnInternalNumberID = this.Columns["InternalNumberID"];
                this.columnNumber = this.Columns["Number"];
                this.columnHide = this.Columns["Hide"];
                this.columnUserID = this.Columns["UserID"];
                this.columnIsFaxNumber = this.Columns["IsFaxNumber"];
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            private void InitClass() {
                this.columnInternalNumberID = new DataColumn("InternalNumberID", typeof(int), null, MappingType.Element);
                this.Columns.Add(this.columnInternalNumberID);
                this.columnNumber = new DataColumn("Number", typeof(string), null, MappingType.Element);
                this.Columns.Add(this.columnNumber);
                this.columnHide = new DataColumn("Hide", typeof(bool), null, MappingType.Element);
                this.Columns.Add(this.columnHide);
                this.columnUserID = new DataColumn("UserID", typeof(int), null, MappingType.Element);
                this.Columns.Add(this.columnUserID);
                this.columnIsFaxNumber = new DataColumn("IsFaxNumber", typeof(bool), null, MappingType.Element);
                this.Columns.Add(this.columnIsFaxNumber);
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnInternalNumberID}, true));
                this.columnInternalNumberID.AutoIncrement = true;
                this.columnInternalNumberID.AutoIncrementSeed = -1;
                this.columnInternalNumberID.AutoIncrementStep = -1;
                this.columnInternalNumberID.AllowDBNull = false;
                this.columnInternalNumberID.ReadOnly = true;
                this.columnInternalNumberID.Unique = true;
                this.columnNumber.AllowDBNull = false;
                this.columnNumber.MaxLength = 30;
                this.columnHide.AllowDBNull = false;
                this.columnIsFaxNumber.AllowDBNull = false;
                this.columnIsFaxNumber.DefaultValue = false;
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public InternalNumbersRow NewInternalNumbersRow() {
                return (InternalNumbersRow)this.NewRow();
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new InternalNumbersRow(builder);
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected override Type GetRowType() {
                return typeof(InternalNumbersRow);
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected override void OnRowChanged(DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if (this.InternalNumbersRowChanged != null) {
                    this.InternalNumbersRowChanged(this, new InternalNumbersRowChangeEvent((InternalNumbersRow)e.Row, e.Action));
                }
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected override void OnRowChanging(DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if (this.InternalNumbersRowChanging != null) {
                    this.InternalNumbersRowChanging(this, new InternalNumbersRowChangeEvent((InternalNumbersRow)e.Row, e.Action));
                }
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected override void OnRowDeleted(DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if (this.InternalNumbersRowDeleted != null) {
                    this.InternalNumbersRowDeleted(this, new InternalNumbersRowChangeEvent((InternalNumbersRow)e.Row, e.Action));
                }
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected override void OnRowDeleting(DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if (this.InternalNumbersRowDeleting != null) {
                    this.InternalNumbersRowDeleting(this, new InternalNumbersRowChangeEvent((InternalNumbersRow)e.Row, e.Action));
                }
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public void RemoveInternalNumbersRow(InternalNumbersRow row) {
                this.Rows.Remove(row);
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public static XmlSchemaComplexType GetTypedTableSchema(XmlSchemaSet xs) {
                XmlSchemaComplexType type = new XmlSchemaComplexType();
                XmlSchemaSequence sequence = new XmlSchemaSequence();
                DataSetUser ds = new DataSetUser();
                XmlSchemaAny schemaAny = new XmlSchemaAny();
                schemaAny.Namespace = "http://www.w3.org/2001/XMLSchema";
                schemaAny.MinOccurs = 0;
                schemaAny.MaxOccurs = decimal.MaxValue;
                schemaAny.ProcessContents = XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(schemaAny);
                XmlSchemaAny diffgramAny = new XmlSchemaAny();
                diffgramAny.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                diffgramAny.MinOccurs = 1;
                diffgramAny.ProcessContents = XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(diffgramAny);
                XmlSchemaAttribute namespaceAttribute = new XmlSchemaAttribute();
                namespaceAttribute.Name = "namespace";
                namespaceAttribute.FixedValue = ds.Namespace;
                type.Attributes.Add(namespaceAttribute);
                XmlSchemaAttribute tableTypeAttribute = new XmlSchemaAttribute();
                tableTypeAttribute.Name = "tableTypeName";
                tableTypeAttribute.FixedValue = "InternalNumbersDataTable";
                type.Attributes.Add(tableTypeAttribute);
                type.Particle = sequence;
                XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (xs.Contains(dsSchema.TargetNamespace)) {
                    using (MemoryStream ownStream = new MemoryStream())
                    using (MemoryStream otherStream = new MemoryStream()) {
                        dsSchema.Write(ownStream);
                        foreach (XmlSchema schema in xs.Schemas(dsSchema.TargetNamespace)) {
                            otherStream.SetLength(0);
                            schema.Write(otherStream);
                            if (ownStream.Length == otherStream.Length) {
                                ownStream.Position = 0;
                                otherStream.Position = 0;
                                while (ownStream.Position != ownStream.Length && ownStream.ReadByte() == otherStream.ReadByte()) {
                                }
                                if (ownStream.Position == ownStream.Length) {
                                    return type;
                                }
                            }
                        }
                    }
                }
                xs.Add(dsSchema);
                return type;
            }
        }

        [Serializable]
        [System.Xml.Serialization.XmlSchemaProvider("GetTypedTableSchema")]
        public partial class ParallelCallsDataTable : TypedTableBase<ParallelCallsRow> {

            private DataColumn columnEntryID;

            private DataColumn columnUserID;

            private DataColumn columnNumber;

            [System.Diagnostics.DebuggerNonUserCode]
            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public ParallelCallsDataTable() {
                this.TableName = "ParallelCalls";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            internal ParallelCallsDataTable(DataTable table) {
                this.TableName = table.TableName;
                if (table.CaseSensitive != table.DataSet.CaseSensitive) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if (table.Locale.ToString() != table.DataSet.Locale.ToString()) {
                    this.Locale = table.Locale;
                }
                if (table.Namespace != table.DataSet.Namespace) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected ParallelCallsDataTable(SerializationInfo info, StreamingContext context) :
                    base(info, context) {
                this.InitVars();
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public DataColumn EntryIDColumn {
                get {
                    return this.columnEntryID;
                }
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public DataColumn UserIDColumn {
                get {
                    return this.columnUserID;
                }
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public DataColumn NumberColumn {
                get {
                    return this.columnNumber;
                }
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            [System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public ParallelCallsRow this[int index] {
                get {
                    return (ParallelCallsRow)this.Rows[index];
                }
            }

            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public event ParallelCallsRowChangeEventHandler ParallelCallsRowChanging;

            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public event ParallelCallsRowChangeEventHandler ParallelCallsRowChanged;

            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public event ParallelCallsRowChangeEventHandler ParallelCallsRowDeleting;

            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public event ParallelCallsRowChangeEventHandler ParallelCallsRowDeleted;

            [System.Diagnostics.DebuggerNonUserCode]
            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public void AddParallelCallsRow(ParallelCallsRow row) {
                this.Rows.Add(row);
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public ParallelCallsRow AddParallelCallsRow(UsersRow parentUsersRowByFK_Users_ParallelCalls, string Number) {
                ParallelCallsRow rowParallelCallsRow = (ParallelCallsRow)this.NewRow();
                object[] columnValuesArray = new object[] {
                        null,
                        null,
                        Number};
                if (parentUsersRowByFK_Users_ParallelCalls != null) {
                    columnValuesArray[1] = parentUsersRowByFK_Users_ParallelCalls[0];
                }
                rowParallelCallsRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowParallelCallsRow);
                return rowParallelCallsRow;
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public ParallelCallsRow FindByEntryID(int EntryID) {
                return (ParallelCallsRow)this.Rows.Find(new object[] {
                            EntryID});
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public override DataTable Clone() {
                ParallelCallsDataTable cln = (ParallelCallsDataTable)base.Clone();
                cln.InitVars();
                return cln;
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected override DataTable CreateInstance() {
                return new ParallelCallsDataTable();
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            internal void InitVars() {
                this.columnEntryID = this.Columns["EntryID"];
                this.columnUserID = this.Columns["UserID"];
                this.columnNumber = this.Columns["Number"];
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            private void InitClass() {
                this.columnEntryID = new DataColumn("EntryID", typeof(int), null, MappingType.Element);
                this.Columns.Add(this.columnEntryID);
                this.columnUserID = new DataColumn("UserID", typeof(int), null, MappingType.Element);
                this.Columns.Add(this.columnUserID);
                this.columnNumber = new DataColumn("Number", typeof(string), null, MappingType.Element);
                this.Columns.Add(this.columnNumber);
                this.Constraints.Add(new UniqueConstraint("Constraint1", new DataColumn[] {
                                this.columnEntryID}, true));
                this.columnEntryID.AutoIncrement = true;
                this.columnEntryID.AutoIncrementSeed = -1;
                this.columnEntryID.AutoIncrementStep = -1;
                this.columnEntryID.AllowDBNull = false;
                this.columnEntryID.ReadOnly = true;
                this.columnEntryID.Unique = true;
                this.columnUserID.AllowDBNull = false;
                this.columnNumber.AllowDBNull = false;
                this.columnNumber.MaxLength = 256;
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            public ParallelCallsRow NewParallelCallsRow() {
                return (ParallelCallsRow)this.NewRow();
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new ParallelCallsRow(builder);
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected override Type GetRowType() {
                return typeof(ParallelCallsRow);
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected override void OnRowChanged(DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if (this.ParallelCallsRowChanged != null) {
                    this.ParallelCallsRowChanged(this, new ParallelCallsRowChangeEvent((ParallelCallsRow)e.Row, e.Action));
                }
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected override void OnRowChanging(DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if (this.ParallelCallsRowChanging != null) {
                    this.ParallelCallsRowChanging(this, new ParallelCallsRowChangeEvent((ParallelCallsRow)e.Row, e.Action));
                }
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected override void OnRowDeleted(DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if (this.ParallelCallsRowDeleted != null) {
                    this.ParallelCallsRowDeleted(this, new ParallelCallsRowChangeEvent((ParallelCallsRow)e.Row, e.Action));
                }
            }

            [System.Diagnostics.DebuggerNonUserCode]
            [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "17.0.0.0")]
            protected override void OnRowDeleting(DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if (this.ParallelCallsRowDeleting != null) {
                    this.ParallelCallsRowDeleting(this, new ParallelCallsRowChangeEvent((ParallelCallsRow)e.Row, e.Action));
                }
            }
        }
    }
}
