using SWConfigDataSharedLib.Config;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using static LanvaNex.Datamanager.DMGlobalConfig;
using SWConfigDataSharedLib.Exceptions;

namespace LanvaNex.Datamanager
{
    /// <summary>
    /// Datenmanager speziell für <see cref="DataSetGlobalConfig"/>.
    /// </summary>
    [System.ComponentModel.Localizable(true)]
    public partial class DMGlobalConfig : System.ComponentModel.Component
    {

        /// <summary>
        /// Stellt das Standard-Login-Gerät des Servers dar. Wenn der Wert -1 ist, muss die Datenbank erst nach der Einstellung aus der GlobalConfigTabelle abgefragt werden und anschließend diese in den statischen Member geschrieben werden.
        /// </summary>
        public static int DefaultLoginDeviceType
        {
            get
            {
                // -1 means the value has not been loaded yet. If the GlobalConfig table does not
                // hold exactly one row, the field stays -1, and every later read queries the
                // database again.
                if (_DefaultLoginDeviceType == -1)
                {
                    // This uses the parameterless constructor, so the lookup goes through the
                    // default ConnectionManager setup.
                    DMGlobalConfig dm = new DMGlobalConfig();
                    DataSetGlobalConfig ds = new DataSetGlobalConfig();
                    dm.fillDataSet(ref ds);
                    // fillDataSet already calls SetDefaultLoginDevice, so this second call sets
                    // the same value again.
                    SetDefaultLoginDevice(ds);
                }
                return _DefaultLoginDeviceType;
            }
        }
        private static int _DefaultLoginDeviceType = -1; 

        /// <summary>
        /// Setzt das Standard-Login-Gerät des Servers.
        /// </summary>
        private static void SetDefaultLoginDevice(DataSetGlobalConfig ds)
        {
            try
            {
                // The value is taken only when exactly one GlobalConfig row exists. With zero or
                // several rows, the cached value is left unchanged.
                if (ds.GlobalConfig.Rows.Count==1)
                    _DefaultLoginDeviceType = ds.GlobalConfig[0].LoginDeviceType;
            }
            catch { }
        }

        protected ConnectionManager connectionManager;
        private System.Data.SqlClient.SqlCommand sqlSelectCommand1;
        private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterGlobalConfig;
        private System.Data.SqlClient.SqlConnection sqlConnection1;
        private System.Data.SqlClient.SqlCommand sqlSelectCommand2;
        private System.Data.SqlClient.SqlCommand sqlInsertCommand2;
        private System.Data.SqlClient.SqlCommand sqlUpdateCommand1;
        private System.Data.SqlClient.SqlCommand sqlDeleteCommand1;
        private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterGlobalConfigItems;
        private DataSetGlobalConfig dataSetGlobalConfig1;
        private System.Data.SqlClient.SqlCommand sqlDeleteCommand;
        private System.Data.SqlClient.SqlCommand sqlUpdateCommand;
        private System.Data.SqlClient.SqlCommand sqlSelectCommand3;
        private System.Data.SqlClient.SqlCommand sqlUpdateCommand2;
        private System.Data.SqlClient.SqlCommand sqlDeleteCommand2;
        private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterGlobalConfigForAllAdmins;
        private System.Data.SqlClient.SqlCommand sqlSelectCommand4;
        private System.Data.SqlClient.SqlCommand sqlUpdateCommand3;
        private System.Data.SqlClient.SqlCommand sqlDeleteCommand3;
        private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterGlobalConfigSipAttributes;
        private System.Data.SqlClient.SqlCommand sqlSelectCommand5;
        private System.Data.SqlClient.SqlCommand sqlUpdateCommand4;
        private System.Data.SqlClient.SqlCommand sqlDeleteCommand4;
        private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterGlobalConfigRecording;
        private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterGlobalConfigReadOnly;
        private System.Data.SqlClient.SqlCommand sqlCommand1;
        private System.Data.SqlClient.SqlCommand sqlCommand3;
        private System.Data.SqlClient.SqlCommand sqlCommand4;
        private System.Data.SqlClient.SqlCommand sqlInsertCommand;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Initialisiert den Datenmanager.
        /// </summary>
        /// <param name="ConnectionString">Datenbankverbindung</param>
        public DMGlobalConfig(string ConnectionString)
        {
            // InitializeComponent runs first so that sqlConnection1 and the adapters exist when
            // sqlConnection1 is passed by reference.
            InitializeComponent();
            this.connectionManager = new ConnectionManager(ref sqlConnection1, ConnectionString);
        }

        public DMGlobalConfig()
        {
            InitializeComponent();
            // The parameterless form builds the ConnectionManager without a connection string or
            // connection type.
            this.connectionManager = new ConnectionManager(ref sqlConnection1);
        }

        /// <summary>
        /// <inheritdoc cref="ConnectionManager.ConnectionManager(ref SqlConnection, SDBConnection.ConnectionType, int)"/>
        /// </summary>
        public DMGlobalConfig(SDBConnection.ConnectionType type)
        {
            // InitializeComponent runs first so that sqlConnection1 exists when it is passed by
            // reference.
            InitializeComponent();
            this.connectionManager = new ConnectionManager(ref sqlConnection1, type);
        }

        public DMGlobalConfig(System.ComponentModel.IContainer container)
        {
            ///
            /// Erforderliche Unterstützung für Windows.Forms-Klassenkompositions-Designer
            ///
            container.Add(this);
            // In this constructor, ConnectionManager receives sqlConnection1 by reference after
            // InitializeComponent runs.
            InitializeComponent();
            this.connectionManager = new ConnectionManager(ref sqlConnection1);
        }

        /// <summary>
        /// Liest die Daten aus der Datenbank.
        /// </summary>
        /// <param name="ds">DataSetGlobalConfig mit Daten.</param>
        public void fillDataSet(ref DataSetGlobalConfig ds)
        {

            try
            {
                this.connectionManager.open();
                this.sqlDataAdapterGlobalConfig.Fill(ds);
                // Filling the typed dataset here also refreshes the static login-device cache as a
                // side effect.
                SetDefaultLoginDevice(ds); //Da der Login am Server häufig das einzige ist, was gelesen wird, wird diese Einstellung hier mit abgefüllt.
            }
            catch (System.InvalidOperationException e)
            {
                throw new UserDbException(UserDbException.Err.GENERAL_DB_READ_ERROR, e.Message);
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                throw new UserDbException(UserDbException.Err.GENERAL_DB_READ_ERROR, e.Message);
            }
            catch (System.Exception e)
            {
                throw new SWConfigDataSharedLib.Exceptions.SSystemException(e.Message, e);
            }
            finally
            {
                // The connection is closed on success and on every failure path.
                this.connectionManager.close();
            }
        }

        /// <summary>
        /// Schreibt die Änderungen in die Datenbank.
        /// </summary>
        /// <param name="ds">DataSetGlobalSettings mit geänderten Datensätzen (Update(this.dataSetGlobalSettings)).</param>
        public void updateDataSet(DataSetGlobalConfig ds)
        {
            try
            {
                this.connectionManager.open();
                this.sqlDataAdapterGlobalConfig.Update(ds);
                // Calling this after Update keeps the cached default login device in step with the
                // row just saved, without another query.
                SetDefaultLoginDevice(ds); //Da der Login am Server häufig das einzige ist, was gelesen wird, wird diese Einstellung hier mit abgefüllt.
            }
            catch (System.Data.DBConcurrencyException e)
            {
                throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException(e);
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                throw new UserDbException(UserDbException.Err.GENERAL_DB_ERROR, e.Message);
            }
            catch (System.Exception e)
            {
                throw new SWConfigDataSharedLib.Exceptions.SSystemException(e.Message, e);
            }
            finally
            {
                this.connectionManager.close();
            }
        }

        #region Zugriff auf GlobalConfigItems -----------------------------------------------------------------------------------

        /// <summary>
        /// Liest Tabelleneintrag.
        /// Datenbank-Schnittstelle
        /// </summary>
        /// <param name="section">Wert der Spalte Section des zu lesenden Eintrags.</param>
        /// <param name="subsection">Wert der Spalte SubSection des zu lesenden Eintrags.</param>
        /// <param name="key">Wert der Spalte KeyName des zu lesenden Eintrags.</param>
        /// <returns>Gibt Zeile der Tabelle oder null zurück</returns>
        protected DataSetGlobalConfig.GlobalConfigItemsRow getRow(string section, string subsection, string key)
        {
            // Vorbereitung
            this.dataSetGlobalConfig1.Clear();
            // The parameters are set on the adapter's SelectCommand only. Update later uses the
            // adapter's own insert, update and delete commands with the row values.
            this.sqlDataAdapterGlobalConfigItems.SelectCommand.Parameters["@Section"].Value = section;
            this.sqlDataAdapterGlobalConfigItems.SelectCommand.Parameters["@SubSection"].Value = subsection;
            this.sqlDataAdapterGlobalConfigItems.SelectCommand.Parameters["@KeyName"].Value = key;
            try
            {
                this.connectionManager.open(); 
                this.sqlDataAdapterGlobalConfigItems.Fill(this.dataSetGlobalConfig1);
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                throw new UserDbException(UserDbException.Err.GENERAL_DB_READ_ERROR, e.Message);
            }
            catch (System.Exception e)
            {
                throw new SSystemException(e.Message, e);
            }
            finally
            {
                this.connectionManager.close(); 
            }

            // ggf. Verlassen
            if (dataSetGlobalConfig1.GlobalConfigItems.Rows.Count == 0)
                return null;

            // Ausgabe
            DataSetGlobalConfig.GlobalConfigItemsRow currentRow = 
                (DataSetGlobalConfig.GlobalConfigItemsRow)dataSetGlobalConfig1.GlobalConfigItems.Rows[0];
            return currentRow;
        }

        /// <summary>
        /// Schreibt eine Einstellung in die Datenbank.
        /// Datenbank-Schnittstelle
        /// </summary>
        /// <param name="section">Section für diesen Eintrag.</param>
        /// <param name="subsection">SubSection für diesen Eintrag.</param>
        /// <param name="key">KeyName für diesen Eintrag.</param>
        /// <param name="Value">Wert der Einstellung - eingeschränkte Wertemenge in den Datentypen:
        /// <c>int, string, Guid, byte[], decimal, long, DateTime</c>.
        /// Strings mit mehr als 256 Zeichen werden als Text geschrieben (Typ TEXT), andernfalls
        /// als STR gekennzeichnet.
        /// </param>
        /// <exception cref="SSystemException">Fehler beim Zugriff auf die Datenquelle.</exception>
        /// <exception cref="SArgumentException">Ungültiger Datentyp</exception>
        public void WriteGlobalConfigItem(string section, string subsection, string key, object Value)
        {
            bool NewRecord = true;
            // getRow clears the shared dataSetGlobalConfig1, so any unsaved change in it is lost.
            // The returned row belongs to that dataset and is removed by the next getRow,
            // TryDeleteGlobalConfigItem or DeleteGlobalConfigItem.
            DataSetGlobalConfig.GlobalConfigItemsRow gcitem = getRow(section, subsection, key);
            // NewRecord is set to false when no row was found, so false means the row was created
            // here and still has to be added to the table before Update. True means an existing
            // row is changed in place.
            if (gcitem is null)
            {
                // neue Zeile anlegen
                NewRecord = false;
                gcitem = dataSetGlobalConfig1.GlobalConfigItems.NewGlobalConfigItemsRow();
                gcitem.Section = section;
                gcitem.SubSection = subsection;
                gcitem.KeyName = key;
            }

            // alle Werte löschen
            gcitem.SetValueBinaryNull();
            gcitem.SetValueDecimalNull();
            gcitem.SetValueGuidNull();
            gcitem.SetValueIntNull();
            gcitem.SetValueLongNull();
            gcitem.SetValueStringNull();
            gcitem.SetValueTextNull();
            gcitem.SetValueDateTimeNull();

            /// <list type="table">
            ///     <listheader>
            ///         <term>types</term>
            ///         <term>max value length</term>
            ///         <term>ValueType</term>
            ///     </listheader>
            /// <item><term>System.Guid</term><term>uniqueidentifier</term><description><see cref="GlobalConfigDataType.GUID"/></description></item>
            /// <item><term>long</term><term>bigint</term><description><see cref="GlobalConfigDataType.LONG"/></description></item>
            /// <item><term>int</term><term>int</term><description><see cref="GlobalConfigDataType.INT"/></description></item>
            /// <item><term>string (if less then 256 chars)</term><term>nvarchar(256)</term><description><see cref="GlobalConfigDataType.STR"/></description></item>
            /// <item><term>string (if longer then 256 chars)</term><term>ntext</term><description><see cref="GlobalConfigDataType.TEXT"/></description></item>
            /// <item><term>byte[]</term><term>binary(16)</term><description><see cref="GlobalConfigDataType.BIN"/></description></item>
            /// <item><term><see cref="System.DateTime"/></term><term>DateTime</term><description><see cref="GlobalConfigDataType.DATETIME"/></description></item>
            /// <item><term>decimal</term><term>decimal(38,0)</term><description><see cref="GlobalConfigDataType.DEC"/></description></item>
            /// </list>

            if (Value is System.Guid)
            {
                gcitem.ValueType = (int)LanvaNex.Datamanager.DMGlobalConfig.GlobalConfigDataType.GUID;
                gcitem.ValueGuid = (System.Guid)Value;
            } else if (Value is long)
            {
                gcitem.ValueType = (int)LanvaNex.Datamanager.DMGlobalConfig.GlobalConfigDataType.LONG;
                gcitem.ValueLong = (long)Value;
            }
            else if (Value is int)
            {
                gcitem.ValueType = (int)LanvaNex.Datamanager.DMGlobalConfig.GlobalConfigDataType.INT;
                gcitem.ValueInt = (int)Value;
            } else if (Value is System.String)
            {
                // The limit is strict: a string of exactly 256 characters is stored as STR, and
                // one of 257 or more, for example 300, goes to ValueText as TEXT. An empty string
                // is stored as STR.
                if (Value.ToString().Length > 256)
                {
                    gcitem.ValueType = (int)LanvaNex.Datamanager.DMGlobalConfig.GlobalConfigDataType.TEXT;
                    gcitem.ValueText = (string)Value;
                }
                else
                {
                    gcitem.ValueType = (int)LanvaNex.Datamanager.DMGlobalConfig.GlobalConfigDataType.STR;
                    gcitem.ValueString = (string)Value;
                }
            } else if (Value is decimal)
            {
                gcitem.ValueType = (int)LanvaNex.Datamanager.DMGlobalConfig.GlobalConfigDataType.DEC;
                gcitem.ValueDecimal = (decimal)Value;
            } else if (Value is byte[])
            {
                gcitem.ValueType = (int)LanvaNex.Datamanager.DMGlobalConfig.GlobalConfigDataType.BIN;
                gcitem.ValueBinary = (byte[])Value;
            } else if(Value is System.DateTime)
            {
                gcitem.ValueType = (int)LanvaNex.Datamanager.DMGlobalConfig.GlobalConfigDataType.DATETIME;
                gcitem.ValueDateTime = (DateTime)Value;
            }
            else
                throw new SWConfigDataSharedLib.Exceptions.SArgumentException("Not supported datatype in GlobalConfigItems.");

            // ggf. anhängen
            if (!NewRecord)
            {
                // The type checks above run before this point. For a null Value or an unsupported
                // type, such as a boxed short or uint, the SArgumentException leaves the new row
                // unattached and nothing is written. An existing row keeps its cleared columns
                // only in dataSetGlobalConfig1, and the next getRow discards them.
                dataSetGlobalConfig1.GlobalConfigItems.AddGlobalConfigItemsRow(gcitem);
            }

            // und die Datei in die Datenbank schreiben
            try
            {
                this.connectionManager.open();
                // Update sends an insert for the newly added row and an update for an existing
                // modified row, based on the row state.
                this.sqlDataAdapterGlobalConfigItems.Update(this.dataSetGlobalConfig1);
            }
            catch (System.Data.DBConcurrencyException e)
            {
                throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException(e);
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                throw new UserDbException(UserDbException.Err.GENERAL_DB_ERROR, e.Message);
            }
            catch (System.Exception e)
            {
                throw new SWConfigDataSharedLib.Exceptions.SSystemException(e.Message, e);
            }
            finally
            {
                this.connectionManager.close();
            }
        }

        /// <summary>
        /// Liest eine Einstellung aus der Datenbank.
        /// </summary>
        /// <param name="section">Section für diesen Eintrag.</param>
        /// <param name="subsection">SubSection für diesen Eintrag.</param>
        /// <param name="key">KeyName für diesen Eintrag.</param>
        /// <returns>Datentyp im Eintrag des Verzeichnisses:
        /// <c>int, string, Guid, byte[], decimal, long, DateTime</c></returns>
        /// <exception cref="SSystemException">Datentyp des Eintrages im Verzeichnis ist ungültig.</exception>
        public object ReadGlobalConfigItem(string section, string subsection, string key)
        {
            DataSetGlobalConfig.GlobalConfigItemsRow gcitem = getRow(section, subsection, key);
            object gciitem;

            // ggf. verlassen
            if (gcitem == null)
                gciitem = null;
            else
            {
                // holen
                switch ((DMGlobalConfig.GlobalConfigDataType)gcitem.ValueType)
                {
                    case GlobalConfigDataType.INT:
                        gciitem = gcitem.ValueInt;
                        break;

                    case GlobalConfigDataType.STR:
                        gciitem = gcitem.ValueString;
                        break;

                    case GlobalConfigDataType.GUID:
                        gciitem = gcitem.ValueGuid;
                        break;

                    case GlobalConfigDataType.BIN:
                        gciitem = gcitem.ValueBinary;
                        break;

                    case GlobalConfigDataType.DEC:
                        gciitem = gcitem.ValueDecimal;
                        break;

                    case GlobalConfigDataType.LONG:
                        gciitem = gcitem.ValueLong;
                        break;

                    case GlobalConfigDataType.TEXT:
                        gciitem = gcitem.ValueText;
                        break;
                    
                    case GlobalConfigDataType.DATETIME:
                        gciitem=gcitem.ValueDateTime;
                        break;

                    default:
                        throw new SSystemException("Unknown datatype in GlobalConfigItems");
                }
            }
            return gciitem;
        }

        /// <summary>
        /// Liest eine Einstellung aus der Datenbank.
        /// </summary>
        /// <param name="section">Section für diesen Eintrag.</param>
        /// <param name="subsection">SubSection für diesen Eintrag.</param>
        /// <param name="key">KeyName für diesen Eintrag.</param>
        /// <param name="defaultValue">Liefert diesen Wert, wenn der Eintrag nicht gefunden wird.</param>
        /// <param name="writeDefault">Wenn der Parameter <c>true</c> ist, wird der Standardwert, falls der Eintrag nicht gefunden wurde, direkt in die Datenbank geschrieben.</param>
        /// <returns>Datentyp im Eintrag des Verzeichnisses:
        /// <c>int, string, Guid, byte[], decimal, long, DateTime</c></returns>
        /// <exception cref="SSystemException">Fehler beim Zugriff auf die Datenquelle oder Datentyp des Eintrages im Verzeichnis ist ungültig.</exception>
        public object ReadGlobalConfigItem(string section, string subsection, string key, object defaultValue, bool writeDefault=false)
        {
            object value = ReadGlobalConfigItem(section, subsection, key);
            // A missing entry is the only case where the three-argument overload returns null, so
            // null here means the entry was not found.
            if (value is null)
            {
                // With writeDefault set, a null defaultValue or one of an unsupported type makes
                // WriteGlobalConfigItem throw SArgumentException, so nothing is returned.
                if(writeDefault)
                    WriteGlobalConfigItem(section, subsection, key, defaultValue);
                return defaultValue;

            }
            return value;
        }



        /// <summary>
        /// <para>
        /// Löscht einen Eintrag im Verzeichnis..
        /// Datenbank-Schnittstelle
        /// </para>
        /// </summary>
        /// <param name="section">Section für diesen Eintrag.</param>
        /// <param name="subsection">SubSection für diesen Eintrag.</param>
        /// <param name="key">KeyName für diesen Eintrag.</param>
        /// <returns><c>true</c>, wenn der Eintrag gelöscht wurde, <c>false</c> wenn kein Eintrag gefunden wurde.</returns>
        /// <exception cref="SSystemException">Fehler beim Löschen im Datenbank.</exception>
        public bool TryDeleteGlobalConfigItem(string section, string subsection, string key)
        {
            // vorbereitung
            this.dataSetGlobalConfig1.Clear();
            // The filter values go into the SelectCommand parameters that Fill uses below.
            System.Action<string, string> setParm = (param, value) => this.sqlDataAdapterGlobalConfigItems.SelectCommand.Parameters[param].Value = value;
            setParm("@Section", section); 
            setParm("@SubSection", subsection); 
            setParm("@KeyName", key);
            // The connection is opened outside the try, so a failure to open is not wrapped and
            // the finally does not run.
            this.connectionManager.open();

            // ausführen
            try
            {
                this.sqlDataAdapterGlobalConfigItems.Fill(this.dataSetGlobalConfig1);
                if (this.dataSetGlobalConfig1.GlobalConfigItems.Rows.Count==0)
                {
                    // Returning from inside the try still runs the finally, which closes the
                    // connection.
                    return false; 
                }

                // löschen und ausführen
                this.dataSetGlobalConfig1.GlobalConfigItems.Rows[0].Delete();
                this.sqlDataAdapterGlobalConfigItems.Update(this.dataSetGlobalConfig1);
                return true;
            }
            catch (System.Data.DBConcurrencyException e)
            {
                throw new SDBConcurrencyException(e);
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                throw new UserDbException(UserDbException.Err.GENERAL_DB_ERROR, e.Message);
            }
            catch (System.Exception e)
            {
                throw new SWConfigDataSharedLib.Exceptions.SSystemException(e.Message, e);
            }
            finally
            {
                this.connectionManager.close();
            }
        }

        /// <summary>
        /// <inheritdoc cref="DMGlobalConfig.TryDeleteGlobalConfigItem(string, string, string)"/>
        /// Wirft eine Exception wenn der Eintrag nicht gefunden wird.
        /// </summary>
        /// <param name="section">Section für diesen Eintrag.</param>
        /// <param name="subsection">SubSection für diesen Eintrag.</param>
        /// <param name="key">KeyName für diesen Eintrag.</param>
        public void DeleteGlobalConfigItem(string section, string subsection, string key)
        {
            // vorbereitung
            this.dataSetGlobalConfig1.Clear();
            System.Action<string, string> setParm = (param, value) => this.sqlDataAdapterGlobalConfigItems.SelectCommand.Parameters[param].Value = value;
            setParm("@Section", section);
            setParm("@SubSection", subsection);
            setParm("@KeyName", key);
            // The connection is opened outside the try, so a failure to open is neither wrapped
            // nor followed by close.
            this.connectionManager.open();

            // ausführen
            try
            {
                this.sqlDataAdapterGlobalConfigItems.Fill(this.dataSetGlobalConfig1);
                // This SSystemException is thrown inside the try, so the catch for
                // System.Exception below catches it. It is then rewrapped in a new
                // SSystemException with the same message, and the original becomes the inner
                // exception.
                if (this.dataSetGlobalConfig1.GlobalConfigItems.Rows.Count == 0)
                    throw new SSystemException(String.Format("Can not delete Global Config Item. Entry not found (Section: '{0}', Subsection: '{1}', Key: '{2}').", section, subsection, key));

                // löschen und ausführen
                this.dataSetGlobalConfig1.GlobalConfigItems.Rows[0].Delete();
                this.sqlDataAdapterGlobalConfigItems.Update(this.dataSetGlobalConfig1);
            }
            catch (System.Data.DBConcurrencyException e)
            {
                throw new SDBConcurrencyException(e);
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                throw new UserDbException(UserDbException.Err.GENERAL_DB_ERROR, e.Message);
            }
            catch (System.Exception e)
            {
                throw new SSystemException(e.Message, e);
            }
            finally
            {
                this.connectionManager.close();
            }
        }

        #endregion

        #region Daten holen (Einstellungen Dienstkonfiguration)

        /// <summary>
        /// <inheritdoc cref="DataSetGlobalConfig.ServerPropertiesGeneralDataTable"/>
        /// wird befüllt.
        /// </summary>
        /// <param name="ds">DataSetGlobalSettings mit ServerPropertiesGeneralDataTable.</param>
        public void fillDataSetWithServerProperties(DataSetGlobalConfig ds)
        {
            try
            {
                this.connectionManager.open();
                // The inner try closes the connection before any exception reaches the outer
                // catch. Every exception, including non-database ones, becomes a UserDbException
                // with GENERAL_DB_ERROR.
                try
                {
                    this.sqlDataAdapterGlobalConfigForAllAdmins.Fill(ds.ServerPropertiesGeneral);
                }
                finally
                {
                    this.connectionManager.close();
                }
            }
            catch (System.Exception e)
            {
                throw new UserDbException(UserDbException.Err.GENERAL_DB_ERROR, e.Message, false);
            }

        }

        /// <summary>
        /// <inheritdoc cref="DataSetGlobalConfig.ServerPropertiesGeneralDataTable"/>
        /// wird in die DB geschrieben.
        /// </summary>
        /// <param name="ds">DataSetGlobalSettings mit ServerPropertiesGeneralDataTable.</param>
        public void updateDataSetWithServerPropertiesGeneral(DataSetGlobalConfig ds)
        {
            try
            {
                this.connectionManager.open();
                // The inner try closes the connection before the outer catches run.
                try
                {
                    this.sqlDataAdapterGlobalConfigForAllAdmins.Update(ds.ServerPropertiesGeneral);
                }
                finally
                {
                    this.connectionManager.close();
                }
            }
            catch (System.Data.DBConcurrencyException e)
            {
                // DBConcurrencyException is caught before System.Exception, so concurrency
                // conflicts stay distinguishable from other update failures.
                throw new SDBConcurrencyException(e);
            }
            catch (System.Exception e)
            {
                // Every other failure becomes a UserDbException with GENERAL_DB_UPDATE_ERROR.
                throw new UserDbException(UserDbException.Err.GENERAL_DB_UPDATE_ERROR, e.Message, false);
            }
        }

        /// <summary>
        /// Liest Werte für SIP Server Properties in DataTable <see cref="DataSetGlobalConfig.ServerPropertiesSIP"/>
        /// </summary>
        /// <param name="ds">DataSetGlobalSettings mit <see cref="DataSetGlobalConfig.ServerPropertiesSIP"/>.</param>
        public void fillDataSetWithServerPropertiesSIP(DataSetGlobalConfig ds)
        {
            try
            {
                this.connectionManager.open();
                // The connection is closed before the exception is wrapped.
                try
                {
                    this.sqlDataAdapterGlobalConfigSipAttributes.Fill(ds.ServerPropertiesSIP);
                }
                finally
                {
                    this.connectionManager.close();
                }
            }
            catch (System.Exception e)
            {
                throw new UserDbException(UserDbException.Err.GENERAL_DB_ERROR, e.Message, false);
            }
        }

        /// <summary>
        /// Schreibt Werte für SIP Server Properties in die Datenbank.
        /// <see cref="DataSetGlobalConfig.ServerPropertiesSIP"/>
        /// </summary>
        /// <param name="ds">DataSetGlobalSettings mit ServerPropertiesSIP.</param>
        public void updateDataSetWithServerPropertiesSIP(DataSetGlobalConfig ds)
        {
            try
            {
                this.connectionManager.open();
                // The inner try closes the connection before the outer catches run.
                try
                {
                    this.sqlDataAdapterGlobalConfigSipAttributes.Update(ds.ServerPropertiesSIP);
                }
                finally
                {
                    this.connectionManager.close();
                }
            }
            catch (System.Data.DBConcurrencyException e)
            {
                // DBConcurrencyException is caught before System.Exception, so concurrency
                // conflicts are not reported as GENERAL_DB_UPDATE_ERROR.
                throw new SDBConcurrencyException(e);
            }
            catch (System.Exception e)
            {
                throw new UserDbException(UserDbException.Err.GENERAL_DB_UPDATE_ERROR, e.Message, false);
            }
        }

        /// <summary>
        /// Liest Werte für Recording Server Properties in DataTable <see cref="DataSetGlobalConfig.ServerPropertiesRecording"/>
        /// </summary>
        /// <param name="ds">DataSetGlobalSettings mit <see cref="DataSetGlobalConfig.ServerPropertiesRecording"/>.</param>
        public void fillDataSetWithServerPropertiesRecording(DataSetGlobalConfig ds)
        {
            try
            {
                this.connectionManager.open();
                // The connection is closed before the exception is wrapped.
                try
                {
                    this.sqlDataAdapterGlobalConfigRecording.Fill(ds.ServerPropertiesRecording);
                }
                finally
                {
                    this.connectionManager.close();
                }
            }
            catch (System.Exception e)
            {
                throw new UserDbException(UserDbException.Err.GENERAL_DB_ERROR, e.Message, false);
            }
        }

        /// <summary>
        /// Schreibt Werte für Recording Server Properties in die Datenbank.
        /// <see cref="DataSetGlobalConfig.ServerPropertiesRecording"/>
        /// </summary>
        /// <param name="ds">DataSetGlobalSettings mit ServerPropertiesRecording.</param>
        public void updateDataSetWithServerPropertiesRecording(DataSetGlobalConfig ds)
        {
            try
            {
                this.connectionManager.open();
                // The inner try closes the connection before the outer catches run.
                try
                {
                    this.sqlDataAdapterGlobalConfigRecording.Update(ds.ServerPropertiesRecording);
                }
                finally
                {
                    this.connectionManager.close();
                }
            }
            catch (System.Data.DBConcurrencyException e)
            {
                // DBConcurrencyException must stay ahead of the catch for System.Exception, or it
                // would be reported as GENERAL_DB_UPDATE_ERROR.
                throw new SDBConcurrencyException(e);
            }
            catch (System.Exception e)
            {
                throw new UserDbException(UserDbException.Err.GENERAL_DB_UPDATE_ERROR, e.Message, false);
            }
        }

        #endregion

        #region Value Lists

        /// <summary>
        /// Returns an empty DataSet for the given value list.
        /// </summary>
        /// <returns>DataSet</returns>
        public DMValueLists getValueLists(ValueLists valueLists)
        {
            DMValueLists valueListDS = new DMValueLists();
            try
            {
                return valueListDS;
            }
            catch (System.Exception e)
            {
                throw new UserDbException(UserDbException.Err.GENERAL_DB_ERROR, e.Message);
            }
        }
        #endregion

        #region DB Schema Version 

        /// <summary>
        /// Liefert die aktuelle Schemaversion aus der Datenbank <c>SchemaVersion.SchemaVersion</c>.
        /// </summary>
        /// <exception cref="UserDbException">Datenbankfehler.</exception>
        public int GetDBSchema()
        {
            try
            {
                // A separate SDBConnection is built from the connection string, so
                // connectionManager is not opened here.
                SDBConnection dbc = new SDBConnection(connectionManager.Connection.ConnectionString);
                return dbc.SchemaVersion;
            }
            catch (System.InvalidOperationException e)
            {
                throw new UserDbException(UserDbException.Err.GENERAL_DB_ERROR, e.Message);
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                throw new UserDbException(UserDbException.Err.GENERAL_DB_ERROR, e.Message);
            }
            catch(SBaseException)
            {
                // Exceptions derived from SBaseException are rethrown unchanged rather than
                // wrapped in SSystemException. This catch must stay ahead of the catch for
                // System.Exception.
                throw;
            }
            catch (System.Exception e)
            {
                throw new SSystemException(e.Message, e);
            }
        }

        /// <summary>
        /// Liefert das Datum der Datenbankschemaversion aus SchemaVersion.SchemaDate.
        /// Siehe auch <see cref="SDBConnection.SchemaDate"/>.
        /// </summary>
        public DateTime GetDateOfCurrentDBScheme()
        {
            try
            {
                // A separate SDBConnection is built from the connection string, so
                // connectionManager is not opened here.
                SDBConnection dbc = new SDBConnection(connectionManager.Connection.ConnectionString);
                return dbc.SchemaDate;
            }
            catch (System.InvalidOperationException e)
            {
                throw new UserDbException(UserDbException.Err.GENERAL_DB_ERROR, e.Message);
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                throw new UserDbException(UserDbException.Err.GENERAL_DB_ERROR, e.Message);
            }
            catch (SBaseException)
            {
                throw;
            }
            catch (System.Exception e)
            {
                throw new SSystemException(e.Message, e);
            }
        }

        #endregion

        /// <summary>
        /// Ruft die Edition von SQL für eine geöffnete Datenbank-Verbindung
        /// mittels <see cref="SDBConnection.ReadServerInformations(out string, out string, out int)"/> ab.
        /// </summary>
        /// <returns>Engine-Edition</returns>
        public int GetDatabaseEngineEdition()
        {
            try
            {
                // A separate SDBConnection is built from the connection string, so
                // connectionManager is not opened here.
                SDBConnection dbc = new SDBConnection(connectionManager.Connection.ConnectionString);
                // Only the engine edition is kept. The other two outputs are discarded.
                dbc.ReadServerInformations(out _, out _, out var engineEdition);

                return engineEdition;
            }
            catch (System.InvalidOperationException e)
            {
                throw new UserDbException(UserDbException.Err.GENERAL_DB_ERROR, e.Message);
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                // Here the whole SqlException is passed to UserDbException, not only its message.
                throw new UserDbException(e);
            }
            catch (System.Exception e)
            {
                // Unlike GetDBSchema and GetDateOfCurrentDBScheme, there is no SBaseException
                // catch here, so such exceptions are wrapped in SSystemException.
                throw new SSystemException(e.Message, e);
            }
        }

        #region Zugriff auf GlobalSettingsReadOnly -----------------------------------------------------------------------------------
        /// <summary>
        /// Liest die Daten aus der Datenbank.
        /// </summary>
        /// <param name="ds">DataSetGlobalConfig mit Daten.</param>
        public void fillDataSetReadOnlySettings(ref DataSetGlobalConfig ds)
        {
            try
            {
                this.connectionManager.open();
                // Only the GlobalConfigReadOnly table of ds is filled. The ref parameter is never
                // reassigned.
                this.sqlDataAdapterGlobalConfigReadOnly.Fill(ds.GlobalConfigReadOnly);
            }
            catch (System.InvalidOperationException e)
            {
                throw new UserDbException(UserDbException.Err.GENERAL_DB_READ_ERROR, e.Message);
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                throw new UserDbException(UserDbException.Err.GENERAL_DB_READ_ERROR, e.Message);
            }
            catch (System.Exception e)
            {
                throw new SSystemException(e.Message, e);
            }
            finally
            {
                this.connectionManager.close();
            }
        }

        /// <summary>
        /// Schreibt die Änderungen in die Datenbank.
        /// </summary>
        /// <param name="ds">DataSetGlobalSettings mit geänderten Datensätzen (Update(this.dataSetGlobalSettings)).</param>
        public void updateDataSetReadOnlySettings(DataSetGlobalConfig ds)
        {
            try
            {
                this.connectionManager.open();
                // Only the GlobalConfigReadOnly table is written. Changes in other tables of ds
                // are ignored here.
                this.sqlDataAdapterGlobalConfigReadOnly.Update(ds.GlobalConfigReadOnly);
            }
            catch (System.Data.DBConcurrencyException e)
            {
                throw new SDBConcurrencyException(e);
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                throw new UserDbException(UserDbException.Err.GENERAL_DB_ERROR, e.Message);
            }
            catch (System.Exception e)
            {
                throw new SSystemException(e.Message, e);
            }
            finally
            {
                this.connectionManager.close();
            }
        }
        #endregion

        /// <summary>
        /// Allgemeine Freigabe von Ressourcen
        /// </summary>
        /// <param name="disposing">True, wenn von Dispose() aufgerufen wurde, false, wenn von einem Finalizer aufgerufen.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer-created components are released only on an explicit Dispose, not from a
            // finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
