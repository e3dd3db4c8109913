/*
 * Moves one user's phone client settings, phone book, parallel call numbers, CRM rules, mobile
 * identification numbers and presence state between SQL Server and a typed DataSetPhoneClient,
 * plus a few lookups that span users. InitializeComponent builds every adapter and command on the
 * single sqlConnection1, and the constructors then hand that connection to ConnectionManager. Each
 * public method calls ConnectionManager to open and close around exactly one Fill, Update or
 * ExecuteScalar. Fill methods write their UserID or search inputs into a command's parameters and
 * load rows into the table the caller passes, and Update methods send that table's pending row
 * changes back. GetPresenceData works differently: it reads into a private DataSet and returns
 * plain out values.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.ComponentModel;

using LanvaNex.LowLevelProvider;
using SWConfigDataSharedLib.Exceptions;

namespace LanvaNex.Datamanager
{
  /// <summary>
  /// Data access component for one user's phone client data. Each public method opens the
  /// connection through connectionManager, runs one adapter or command, and closes it in a finally
  /// block. Failures are rethrown as UserDbException: a SqlException is kept as the inner
  /// exception, but from any other exception only the message survives.
  /// </summary>
  public class DMPhoneClient : System.ComponentModel.Component
  {
    /// <summary>
    /// ALL has every one of the 32 bits set (0xFFFFFFFF).
    /// </summary>
    public enum ValueLists : uint
    {
      ALL = 0xFFFFFFFF
    }

    /// <summary>
    /// Both constructors create this around sqlConnection1, which is passed by ref, so its open and
    /// close calls act on the connection that every command here uses. It is protected, so a
    /// derived class can call the same wrapper.
    /// </summary>
    protected ConnectionManager connectionManager;
    /// <summary>
    /// The adapter and command fields below are assigned only in InitializeComponent. Each
    /// adapter's SelectCommand, and where they are set its InsertCommand, UpdateCommand and
    /// DeleteCommand, is one of these command fields, and every command's Connection is
    /// sqlConnection1.
    /// </summary>
    private System.Data.SqlClient.SqlCommand sqlSelectCommand1;
    private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterClientMainView;
    /// <summary>
    /// This is the one connection behind all commands. Its connection string is fixed in
    /// InitializeComponent.
    /// </summary>
    private System.Data.SqlClient.SqlConnection sqlConnection1;
    private System.Data.SqlClient.SqlCommand sqlSelectCommand2;
    private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterUserNumberMappingsView;
    private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterUser;
    private System.Data.SqlClient.SqlCommand sqlCommand1;
    private System.Data.SqlClient.SqlCommand sqlDeleteCommand;
    private System.Data.SqlClient.SqlCommand sqlUpdateCommand;
    private System.Data.SqlClient.SqlCommand sqlSelectCommand4;
    private System.Data.SqlClient.SqlCommand sqlInsertCommand2;
    private System.Data.SqlClient.SqlCommand sqlUpdateCommand2;
    private System.Data.SqlClient.SqlCommand sqlDeleteCommand2;
    /// <summary>
    /// Fill and Update are handed ds.PhoneBook directly, so the dataset table name in this
    /// adapter's mapping does not decide where the rows go.
    /// </summary>
    private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterUserPhoneBookSP;
    private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterUserPhoneBookSingleEntry;
    private System.Data.SqlClient.SqlCommand sqlCommand4;
    private System.Data.SqlClient.SqlCommand sqlSelectCommand3;
    private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterPbxPhoneBook;
    private System.Data.SqlClient.SqlCommand sqlSelectCommand5;
    private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterGetNarrowUserList;
    private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterPbxPhoneBookLimited;
    private System.Data.SqlClient.SqlCommand sqlCommand2;
    private System.Data.SqlClient.SqlCommand sqlSelectCommand6;
    private System.Data.SqlClient.SqlCommand sqlInsertCommand1;
    private System.Data.SqlClient.SqlCommand sqlUpdateCommand1;
    private System.Data.SqlClient.SqlCommand sqlDeleteCommand1;
    private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterParallelCallsSP;
    private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterGetPBXPhoneBookEx;
    private System.Data.SqlClient.SqlCommand sqlCommand3;
    private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterGetPBXPhoneBookExLimited;
    private System.Data.SqlClient.SqlCommand sqlCommand5;
    private System.Data.SqlClient.SqlCommand sqlSelectCommand7;
    private System.Data.SqlClient.SqlCommand sqlInsertCommand3;
    private System.Data.SqlClient.SqlCommand sqlUpdateCommand3;
    private System.Data.SqlClient.SqlCommand sqlDeleteCommand3;
    private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterEnabledCRMRulesSP;
    private System.Data.SqlClient.SqlCommand sqlSelectCommand8;
    private System.Data.SqlClient.SqlCommand sqlInsertCommand4;
    private System.Data.SqlClient.SqlCommand sqlUpdateCommand4;
    private System.Data.SqlClient.SqlCommand sqlDeleteCommand4;
    private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterMINSP;
    private System.Data.SqlClient.SqlCommand sqlSelectCommand9;
    private System.Data.SqlClient.SqlCommand sqlUpdateCommand5;
    private System.Data.SqlClient.SqlCommand sqlDeleteCommand5;
    /// <summary>
    /// This reads users by PIN or by auto-login phone with a text query. It carries update and
    /// delete commands, but no insert command.
    /// </summary>
    private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterUserObleRoPINMACList;
    private System.Data.SqlClient.SqlCommand sqlSelectCommand10;
    private System.Data.SqlClient.SqlCommand sqlInsertCommand5;
    private System.Data.SqlClient.SqlCommand sqlUpdateCommand6;
    private System.Data.SqlClient.SqlCommand sqlDeleteCommand6;
    /// <summary>
    /// Select, insert, update and delete commands are all attached, but GetPresenceData reads only
    /// through the SelectCommand.
    /// </summary>
    private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterUserPresenceData;
    /// <summary>
    /// The two commands below have no adapter and are run with ExecuteScalar.
    /// </summary>
    private System.Data.SqlClient.SqlCommand sqlCommandGetUserIDByShortName;
    private System.Data.SqlClient.SqlCommand sqlCommandGetLocationIDByUserID;

    /// <summary>
    /// InitializeComponent never assigns this, so it stays null and Dispose skips it.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    public DMPhoneClient()
    {
      InitializeComponent();
      // This must follow InitializeComponent, because sqlConnection1 is only created there and
      // would still be null before it.
      connectionManager = new ConnectionManager(ref sqlConnection1);
    }

    /// <summary>
    /// The component is added to the container first, so the container's own Dispose later disposes
    /// this component too. The rest of the setup is the same as in the parameterless constructor.
    /// </summary>
    public DMPhoneClient(System.ComponentModel.IContainer container)
    {
      ///
      /// Required for Windows.Forms Class Composition Designer support
      ///
      container.Add(this);
      InitializeComponent();
      // The same ordering rule applies as in the other constructor: sqlConnection1 must exist
      // before it is wrapped.
      connectionManager = new ConnectionManager(ref sqlConnection1);
    }

    #region My Code

    #region PhoneClientView
    /// <summary>
    /// Reloads PhoneClientView for UserID from ixtenex_CreatePhoneClientView. ds is taken by ref
    /// but never reassigned, so afterwards the caller's variable still points to the same DataSet.
    /// </summary>
    public void fillDataSetWithPhoneClientView(ref DataSetPhoneClient ds, int UserID)
      {
        try
        {
          // The connection is opened before the table is cleared, so if opening fails the caller's
          // existing rows are left untouched.
          connectionManager.open();
          // Fill merges into the existing rows, so the table is emptied first to keep a previous
          // user's rows out.
          ds.PhoneClientView.Clear();
          // The nested try ties close to a successful open: if open itself throws, close is not
          // called and the exception goes straight to the catch blocks.
          try
          {
            // The parameter lives on a shared command field, so calls on one instance must not
            // overlap or they overwrite each other's UserID.
            this.sqlDataAdapterClientMainView.SelectCommand.Parameters["@UserID"].Value = UserID;
            this.sqlDataAdapterClientMainView.Fill(ds.PhoneClientView);
          }
          finally
          {
            // This finally runs before the outer catch blocks, so the connection is already closed
            // when a Fill failure gets wrapped.
            connectionManager.close();
          }
        }
      catch (System.Data.SqlClient.SqlException ex)
      {
        throw new UserDbException(UserDbException.Err.DB_CONNECTION_ERROR, ex);
      }
      catch (Exception ex)
      {
        // Unlike the other methods here, non-SQL failures in this method are reported as
        // DB_CONNECTION_ERROR rather than SECURITY_ISSUE.
        throw new UserDbException(UserDbException.Err.DB_CONNECTION_ERROR, ex.Message);
      }
    }
    #endregion

    #region UserNumberMappingView
    /// <summary>
    /// Reloads UserNumberMappingView for UserID. The adapter also maps a second result set named
    /// Table1, but Fill receives a single DataTable, so only the first result set is loaded into
    /// it.
    /// </summary>
    public void fillDataSetWithNumberMappings(ref DataSetPhoneClient ds, int UserID)
    {
      try
      {
        connectionManager.open();
        ds.UserNumberMappingView.Clear();
        try
        {
          this.sqlDataAdapterUserNumberMappingsView.SelectCommand.Parameters["@UserID"].Value = UserID;
          this.sqlDataAdapterUserNumberMappingsView.Fill(ds.UserNumberMappingView);
        }
        finally
        {
          connectionManager.close();
        }
      }
      catch (System.Data.SqlClient.SqlException ex)
      {
        throw new UserDbException(UserDbException.Err.DB_CONNECTION_ERROR, ex);
      }
      catch (Exception ex)
      {
        // Non-SQL failures end up here with only their message kept. For example, a missing
        // "@UserID" entry in Parameters would throw IndexOutOfRangeException, which is reported as
        // SECURITY_ISSUE.
        throw new UserDbException(UserDbException.Err.SECURITY_ISSUE, ex.Message);
      }
    }
    #endregion

    #region User
    /// <summary>
    /// Reloads ds.Users for UserID. The query text comes from the resource key
    /// sqlCommand1.CommandText, so its column list can only be read there. The adapter maps each
    /// column to the column of the same name.
    /// </summary>
    public void fillDataSetWithUser(ref DataSetPhoneClient ds, int UserID)
    {      
        try
        {
          connectionManager.open();
          ds.Users.Clear();
          try
          {
            this.sqlDataAdapterUser.SelectCommand.Parameters["@UserID"].Value = UserID;
            this.sqlDataAdapterUser.Fill(ds.Users);
          }
          finally
          {
            connectionManager.close();
          }
        }
        catch (System.Data.SqlClient.SqlException ex)
        {
          throw new UserDbException(UserDbException.Err.DB_CONNECTION_ERROR, ex);
        }
        catch (Exception ex)
        {
          throw new UserDbException(UserDbException.Err.SECURITY_ISSUE, ex.Message);
        }
    }

    public void updateDataSetWithUser(DataSetPhoneClient ds)
    {
      try
      {
        connectionManager.open();
        try
        {
          // The Users adapter has update and delete commands but no insert command. Rows added to
          // ds.Users therefore make Update throw, and that ends up as a SECURITY_ISSUE
          // UserDbException.
          this.sqlDataAdapterUser.Update(ds.Users);
        }
        finally
        {
          connectionManager.close();
        }
      }
      catch (System.Data.DBConcurrencyException ex)
      {
        // The update and delete commands match on the @Original_ values, so a row changed
        // elsewhere affects zero rows and raises DBConcurrencyException. This catch must stay
        // ahead of the general Exception catch.
        throw new SDBConcurrencyException(ex);
      }
      catch (System.Data.SqlClient.SqlException ex)
      {
        throw new UserDbException(UserDbException.Err.DB_CONNECTION_ERROR, ex);
      }
      catch (Exception ex)
      {
        throw new UserDbException(UserDbException.Err.SECURITY_ISSUE, ex.Message);
      }
    }
    #endregion User

    #region Phonebook Handling
    #region User Phonebook
    /// <summary>
    /// Reloads ds.PhoneBook with the user's own entries from ixtenex_GetUserPhoneBookEntry. ds is
    /// passed by value here, but because it is a reference type the caller's DataSet is still
    /// filled in place.
    /// </summary>
    public void fillDataSetWithUserPhonebook(DataSetPhoneClient ds, int UserID)
    {
      try
      {
        connectionManager.open();
        ds.PhoneBook.Clear();
        try
        {
          this.sqlDataAdapterUserPhoneBookSP.SelectCommand.Parameters["@UserID"].Value = UserID;
          this.sqlDataAdapterUserPhoneBookSP.Fill(ds.PhoneBook);
        }
        finally
        {
          connectionManager.close();
        }
      }
      catch (System.Data.SqlClient.SqlException ex)
      {
        throw new UserDbException(UserDbException.Err.DB_CONNECTION_ERROR, ex);
      }
      catch (Exception ex)
      {
        throw new UserDbException(UserDbException.Err.SECURITY_ISSUE, ex.Message);
      }
    }

    /// <summary>
    /// Loads one entry by EntryID into ds.PhoneBook without clearing it first, and returns that
    /// row. If no row matches, callers get a UserDbException (SECURITY_ISSUE) carrying the message
    /// "PhoneBook entry not found".
    /// </summary>
    public DataSetPhoneClient.PhoneBookRow fillDataSetWithSinglePhoneBookEntry(DataSetPhoneClient ds, int EntryID)
    {
      try
      {
        connectionManager.open();
        try
        {
          // @EntryID names EntryID as its source column, but on a select command its value comes
          // only from this assignment.
          this.sqlDataAdapterUserPhoneBookSingleEntry.SelectCommand.Parameters["@EntryID"].Value = EntryID;
          // Rows already in ds.PhoneBook stay, so the Select below searches old and new rows
          // together. For example, after fillDataSetWithUserPhonebook has loaded entry 7, a call
          // with EntryID 7 finds that row even if this Fill returned nothing.
          this.sqlDataAdapterUserPhoneBookSingleEntry.Fill(ds.PhoneBook);
          DataSetPhoneClient.PhoneBookRow e;
          try
          {
            // EntryID is an int, so the filter needs no quoting. When several rows share the id,
            // the first one is returned.
            e = (DataSetPhoneClient.PhoneBookRow)ds.PhoneBook.Select("EntryID = " + EntryID)[0];
          }
          catch
          {
            // This catches the empty result from Select and turns it into an argument error. The
            // outer catch then wraps it into a UserDbException.
            throw new SArgumentException("PhoneBook entry not found");
          }
          // Returning inside the try still runs the finally, so the connection is closed before
          // the caller gets the row.
          return e;
        }
        finally
        {
          connectionManager.close();
        }
      }
      catch (System.Data.SqlClient.SqlException ex)
      {
        throw new UserDbException(UserDbException.Err.DB_CONNECTION_ERROR, ex);
      }
      catch (Exception ex)
      {
        throw new UserDbException(UserDbException.Err.SECURITY_ISSUE, ex.Message);
      }
    }

    /// <summary>
    /// Update accepts each row it sends without error, so calling this again sends nothing for
    /// those rows. A DBConcurrencyException stops the update at the failing row, and the rows after
    /// it stay pending.
    /// </summary>
    public void updateDataSetWithUserPhoneBook(DataSetPhoneClient ds)
    {
      try
      {
        connectionManager.open();
        // Every save empties PhoneClientView rather than the table being saved, so callers must
        // refill that view afterwards. The same holds for the other update methods below.
        ds.PhoneClientView.Clear();
        try
        {
          // Added, changed and deleted rows go through the add, set and delete stored procedures.
          // Set and delete receive the row's original values for matching.
          this.sqlDataAdapterUserPhoneBookSP.Update(ds.PhoneBook);
        }
        finally
        {
          connectionManager.close();
        }
      }
      catch (System.Data.DBConcurrencyException ex)
      {
        throw new SDBConcurrencyException(ex);
      }
      catch (System.Data.SqlClient.SqlException ex)
      {
        throw new UserDbException(UserDbException.Err.DB_CONNECTION_ERROR, ex);
      }
      catch (Exception ex)
      {
        throw new UserDbException(UserDbException.Err.SECURITY_ISSUE, ex.Message);
      }
    }
    #endregion  

    #region User Parallel Calls
    /// <summary>
    /// Reloads ParallelCalls for UserID from ixtenex_GetUserParallelCalls. Each row holds EntryID,
    /// UserID and Number.
    /// </summary>
    public void fillDataSetWithUserParallelCalls(DataSetPhoneClient ds, int UserID)
    {
      try
      {
        connectionManager.open();
        ds.ParallelCalls.Clear();
        try
        {
          this.sqlDataAdapterParallelCallsSP.SelectCommand.Parameters["@UserID"].Value = UserID;
          this.sqlDataAdapterParallelCallsSP.Fill(ds.ParallelCalls);
        }
        finally
        {
          connectionManager.close();
        }
      }
      catch (System.Data.SqlClient.SqlException ex)
      {
        throw new UserDbException(UserDbException.Err.DB_CONNECTION_ERROR, ex);
      }
      catch (Exception ex)
      {
        throw new UserDbException(UserDbException.Err.SECURITY_ISSUE, ex.Message);
      }
    }

    /// <summary>
    /// Saves ParallelCalls through ixtenex_AddUserParallelCalls, ixtenex_SetUserParallelCalls and
    /// ixtenex_DeleteUserParallelCalls. Set and Delete receive the row's original EntryID, UserID
    /// and Number. Add is sent only UserID and Number, so a new row's EntryID is not passed to the
    /// database.
    /// </summary>
    public void updateDataSetWithUserParallelCalls(DataSetPhoneClient ds)
    {
      try
      {
        connectionManager.open();
        ds.PhoneClientView.Clear();
        try
        {
          this.sqlDataAdapterParallelCallsSP.Update(ds.ParallelCalls);
        }
        finally
        {
          connectionManager.close();
        }
      }
      catch (System.Data.DBConcurrencyException ex)
      {
        throw new SDBConcurrencyException(ex);
      }
      catch (System.Data.SqlClient.SqlException ex)
      {
        throw new UserDbException(UserDbException.Err.DB_CONNECTION_ERROR, ex);
      }
      catch (Exception ex)
      {
        throw new UserDbException(UserDbException.Err.SECURITY_ISSUE, ex.Message);
      }
    }
    #endregion  

    #region CRM Config
    /// <summary>
    /// Reloads EnabledCRMRules for UserID from ixtenex_GetEnabledCRMRules. Each row holds EntryID,
    /// UserID and RuleName.
    /// </summary>
    public void fillDataSetWithEnabledCRMRules(DataSetPhoneClient ds, int UserID)
      {
        try
        {
          connectionManager.open();
          ds.EnabledCRMRules.Clear();
          try
          {
            this.sqlDataAdapterEnabledCRMRulesSP.SelectCommand.Parameters["@UserID"].Value = UserID;
            this.sqlDataAdapterEnabledCRMRulesSP.Fill(ds.EnabledCRMRules);
          }
          finally
          {
            connectionManager.close();
          }
        }
        catch (System.Data.SqlClient.SqlException ex)
        {
          throw new UserDbException(UserDbException.Err.DB_CONNECTION_ERROR, ex);
        }
        catch (Exception ex)
        {
          throw new UserDbException(UserDbException.Err.SECURITY_ISSUE, ex.Message);
        }
    }

    /// <summary>
    /// Saves EnabledCRMRules the same way as parallel calls. Add takes UserID and RuleName, while
    /// Set and Delete also receive the original EntryID, UserID and RuleName.
    /// </summary>
    public void updateDataSetWithEnabledCRMRulesCalls(DataSetPhoneClient ds)
    {
      try
      {
        connectionManager.open();
        ds.PhoneClientView.Clear();
        try
        {
          this.sqlDataAdapterEnabledCRMRulesSP.Update(ds.EnabledCRMRules);
        }
        finally
        {
          connectionManager.close();
        }
      }
      catch (System.Data.DBConcurrencyException ex)
      {
        throw new SDBConcurrencyException(ex);
      }
      catch (System.Data.SqlClient.SqlException ex)
      {
        throw new UserDbException(UserDbException.Err.DB_CONNECTION_ERROR, ex);
      }
      catch (Exception ex)
      {
        throw new UserDbException(UserDbException.Err.SECURITY_ISSUE, ex.Message);
      }
    }
    #endregion  

    #region MINs
    /// <summary>
    /// Reloads MobileIdentificationNumbers for UserID from ixtenex_GetMobileIdentificationNumbers.
    /// Each row holds EntryID, UserID and MIN.
    /// </summary>
    public void fillDataSetWithMINs(DataSetPhoneClient ds, int UserID)
    {
      try
      {
        connectionManager.open();
        ds.MobileIdentificationNumbers.Clear();
        try
        {
          this.sqlDataAdapterMINSP.SelectCommand.Parameters["@UserID"].Value = UserID;
          this.sqlDataAdapterMINSP.Fill(ds.MobileIdentificationNumbers);
        }
        finally
        {
          connectionManager.close();
        }
      }
      catch (System.Data.SqlClient.SqlException ex)
      {
        throw new UserDbException(UserDbException.Err.DB_CONNECTION_ERROR, ex);
      }
      catch (Exception ex)
      {
        throw new UserDbException(UserDbException.Err.SECURITY_ISSUE, ex.Message);
      }
    }

    /// <summary>
    /// Saves MobileIdentificationNumbers. Add takes UserID and MIN, while Set and Delete also
    /// receive the original EntryID, UserID and MIN.
    /// </summary>
    public void updateDataSetWithMINs(DataSetPhoneClient ds)
    {
      try
      {
        connectionManager.open();
        ds.PhoneClientView.Clear();
        try
        {
          this.sqlDataAdapterMINSP.Update(ds.MobileIdentificationNumbers);
        }
        finally
        {
          connectionManager.close();
        }
      }
      catch (System.Data.DBConcurrencyException ex)
      {
        throw new SDBConcurrencyException(ex);
      }
      catch (System.Data.SqlClient.SqlException ex)
      {
        throw new UserDbException(UserDbException.Err.DB_CONNECTION_ERROR, ex);
      }
      catch (Exception ex)
      {
        throw new UserDbException(UserDbException.Err.SECURITY_ISSUE, ex.Message);
      }
    }
    #endregion Mins
    #endregion  

    #region PBX Phone Book Handling
    /// <summary>
    /// ds.PBXPhoneBook is not cleared here, so the results are appended to whatever rows it already
    /// holds.
    /// </summary>
    public void fillDataSetWithPBXPhoneBook(DataSetPhoneClient ds, string UserName, bool showHidden)
    {
      try
      {
        connectionManager.open();
        try
        {
          // @UserName is NVarChar with size 80, so a longer name is cut to its first 80 characters
          // before the procedure sees it.
          this.sqlDataAdapterPbxPhoneBook.SelectCommand.Parameters["@UserName"].Value = UserName;
          // @bShowHidden is an Int parameter, so the bool is sent as 1 or 0.
          this.sqlDataAdapterPbxPhoneBook.SelectCommand.Parameters["@bShowHidden"].Value = showHidden;
          // Neither overload clears PBXPhoneBook, so calling one after the other leaves both
          // result sets in the same table. To start fresh, the caller must clear the table first.
          this.sqlDataAdapterPbxPhoneBook.Fill(ds.PBXPhoneBook);
        }
        finally
        {
          connectionManager.close();
        }
      }
      catch (System.Data.SqlClient.SqlException ex)
      {
        throw new UserDbException(UserDbException.Err.DB_CONNECTION_ERROR, ex);
      }
      catch (Exception ex)
      {
        throw new UserDbException(UserDbException.Err.SECURITY_ISSUE, ex.Message);
      }
    }

    /// <summary>
    /// bLimitResult only chooses the procedure (limited or full). Both variants fill the same
    /// PBXPhoneBook table, which is not cleared first.
    /// </summary>
    public void fillDataSetWithPBXPhoneBook(DataSetPhoneClient ds, string UserName, bool showHidden, bool bLimitResult)
    {
      try
      {
        connectionManager.open();
        try
        {
          if (bLimitResult == false)
          {
            this.sqlDataAdapterPbxPhoneBook.SelectCommand.Parameters["@UserName"].Value = UserName;
            this.sqlDataAdapterPbxPhoneBook.SelectCommand.Parameters["@bShowHidden"].Value = showHidden;
            this.sqlDataAdapterPbxPhoneBook.Fill(ds.PBXPhoneBook);
          }
          else
          {
            // The limited adapter has its own command object, so its two parameters are set here
            // separately. Values set on the full adapter's command have no effect on it.
            this.sqlDataAdapterPbxPhoneBookLimited.SelectCommand.Parameters["@UserName"].Value = UserName;
            this.sqlDataAdapterPbxPhoneBookLimited.SelectCommand.Parameters["@bShowHidden"].Value = showHidden;
            this.sqlDataAdapterPbxPhoneBookLimited.Fill(ds.PBXPhoneBook);
          }
        }
        finally
        {
          connectionManager.close();
        }
      }
      catch (System.Data.SqlClient.SqlException ex)
      {
        throw new UserDbException(UserDbException.Err.DB_CONNECTION_ERROR, ex);
      }
      catch (Exception ex)
      {
        throw new UserDbException(UserDbException.Err.SECURITY_ISSUE, ex.Message);
      }
    }

    /// <summary>
    /// Searches the PBX phone book for Pattern on behalf of UserID. SearchNames and SearchNumbers
    /// go to the procedure as flags, and bLimitResult chooses between the limited and full
    /// procedure. Results are appended to PBXPhoneBook without clearing it.
    /// </summary>
    public void fillDataSetWithPBXPhoneBookEx(DataSetPhoneClient ds, int UserID, string Pattern, bool SearchNames, bool SearchNumbers, bool showHidden, bool bLimitResult)
    {
      try
      {
        connectionManager.open();
        try
        {
          if (bLimitResult == false)
          {
            this.sqlDataAdapterGetPBXPhoneBookEx.SelectCommand.Parameters["@UserID"].Value = UserID;
            // A null Pattern leaves the parameter value null rather than DBNull, so SqlClient
            // sends it as "default" to the procedure.
            this.sqlDataAdapterGetPBXPhoneBookEx.SelectCommand.Parameters["@Pattern"].Value = Pattern;
            // @SearchNames and @SearchNumber are Bit parameters, so true and false are sent as 1
            // and 0.
            this.sqlDataAdapterGetPBXPhoneBookEx.SelectCommand.Parameters["@SearchNames"].Value = SearchNames;
            this.sqlDataAdapterGetPBXPhoneBookEx.SelectCommand.Parameters["@SearchNumber"].Value = SearchNumbers;
            // One flag drives both number searches, so @SearchNumber and @SearchSearchNumber are
            // always equal.
            this.sqlDataAdapterGetPBXPhoneBookEx.SelectCommand.Parameters["@SearchSearchNumber"].Value = SearchNumbers;
            this.sqlDataAdapterGetPBXPhoneBookEx.SelectCommand.Parameters["@bShowHidden"].Value = showHidden;
            this.sqlDataAdapterGetPBXPhoneBookEx.Fill(ds.PBXPhoneBook);
          }
          else
          {
            // The limited branch sets the same six inputs on the separate command that runs
            // ixtenex_getPBXPhoneBookLimitedEx.
            this.sqlDataAdapterGetPBXPhoneBookExLimited.SelectCommand.Parameters["@UserID"].Value = UserID;
            this.sqlDataAdapterGetPBXPhoneBookExLimited.SelectCommand.Parameters["@Pattern"].Value = Pattern;
            this.sqlDataAdapterGetPBXPhoneBookExLimited.SelectCommand.Parameters["@SearchNames"].Value = SearchNames;
            this.sqlDataAdapterGetPBXPhoneBookExLimited.SelectCommand.Parameters["@SearchNumber"].Value = SearchNumbers;
            this.sqlDataAdapterGetPBXPhoneBookExLimited.SelectCommand.Parameters["@SearchSearchNumber"].Value = SearchNumbers;
            this.sqlDataAdapterGetPBXPhoneBookExLimited.SelectCommand.Parameters["@bShowHidden"].Value = showHidden;
            this.sqlDataAdapterGetPBXPhoneBookExLimited.Fill(ds.PBXPhoneBook);
          }
        }
        finally
        {
          connectionManager.close();
        }
      }
      catch (System.Data.SqlClient.SqlException ex)
      {
        throw new UserDbException(UserDbException.Err.DB_CONNECTION_ERROR, ex);
      }
      catch (Exception ex)
      {
        throw new UserDbException(UserDbException.Err.SECURITY_ISSUE, ex.Message);
      }
    }
    #endregion

    #region Stuff
    /// <summary>
    /// Loads ixtenex_GetNarrowUserList into NarrowUserList, one row per returned record, with
    /// UserID, Name, Comment, EMailAddr, ShortName, Locked, FaxType and LoginTime.
    /// </summary>
    public void fillDataSetWithNarrowUserList(DataSetPhoneClient ds)
    {
        try
        {
          connectionManager.open();
          try
          {
            // The command takes no parameters, and NarrowUserList is not cleared first.
            this.sqlDataAdapterGetNarrowUserList.Fill(ds.NarrowUserList);
          }
          finally
          {
            connectionManager.close();
          }
        }
        catch (System.Data.SqlClient.SqlException ex)
        {
          throw new UserDbException(UserDbException.Err.DB_CONNECTION_ERROR, ex);
        }
        catch (Exception ex)
        {
          throw new UserDbException(UserDbException.Err.SECURITY_ISSUE, ex.Message);
        }
    }
    #endregion

    #region MAC / PIN
    /// <summary>
    /// Fills ds.UserObleRoPINMACList even though the adapter's mapping names Users as its dataset
    /// table, because Fill is handed the target DataTable directly. Only UserID, ObleRoPin,
    /// AutoLoginPhone and AutoLogin are selected.
    /// </summary>
    public void fillDataSetWithUserPinMacList(DataSetPhoneClient ds)
    {
      try
      {
        connectionManager.open();
        try
        {
          // This loads every user that has a LAN phone PIN, or that has an auto-login phone with
          // AutoLogin = 1. The target table is not cleared first.
          this.sqlDataAdapterUserObleRoPINMACList.Fill(ds.UserObleRoPINMACList);
        }
        finally
        {
          connectionManager.close();
        }
      }
      catch (System.Data.SqlClient.SqlException ex)
      {
        // This uses the single-argument UserDbException constructor, so no error code is chosen
        // here, unlike the fill methods above.
        throw new UserDbException(ex);
      }
      catch (Exception ex)
      {
        throw new UserDbException(UserDbException.Err.SECURITY_ISSUE, ex.Message);
      }
    }

    #region GET location
    /// <summary>
    /// Looks up one user's LocationID with a text query on Users.
    /// </summary>
    public int GetLocationIDByUserID(int id)
    {
      try
      {
        this.connectionManager.open();
        try
        {
          // @UserID was created with the value "100". This line replaces it on every call, so that
          // initial value is never sent.
          this.sqlCommandGetLocationIDByUserID.Parameters["@UserID"].Value = id;
          // ExecuteScalar reads only the first column of the first row, so any further matching
          // rows are ignored.
          object result = sqlCommandGetLocationIDByUserID.ExecuteScalar();
          // ExecuteScalar yields null when no user matches and DBNull when LocationID is NULL.
          // Both map to 0, so 0 means "unknown user or no location".
          return (result is int) ? (int)result : 0;
        }
        finally
        {
          this.connectionManager.close();
        }
      }
      catch (System.Data.SqlClient.SqlException ex)
      {
        throw new UserDbException(ex);
      }
      catch (Exception ex)
      {
        throw new UserDbException(UserDbException.Err.SECURITY_ISSUE, ex.Message);
      }
    }
    #endregion GET location

    #region GET UserID
    /// <summary>
    /// Looks up a UserID by ShortName with a text query on Users.
    /// </summary>
    public int GetUserIdByShortname(string shortname)
    {
      try
      {
        this.connectionManager.open();
        try
        {
          // @shortname has size 8, so a longer input is cut to its first 8 characters before it is
          // compared. For example, "abcdefghij" is matched as "abcdefgh".
          this.sqlCommandGetUserIDByShortName.Parameters["@shortname"].Value = shortname;
          object result = sqlCommandGetUserIDByShortName.ExecuteScalar();
          // If several users share a ShortName, the UserID of the first row returned is used. No
          // match gives 0.
          return (result is int) ? (int)result : 0;
        }
        finally
        {
          this.connectionManager.close();
        }
      }
      catch (System.Data.SqlClient.SqlException ex)
      {
        throw new UserDbException(ex);
      }
      catch (Exception ex)
      {
        throw new UserDbException(UserDbException.Err.SECURITY_ISSUE, ex.Message);
      }
    }
    #endregion GET UserID
    #endregion

    #region User Presence
    /// <summary>
    /// Both branches below assign all eight out values, so a normal return sets every one of them.
    /// If anything fails, the caller gets a UserDbException instead.
    /// </summary>
    public void GetPresenceData(int iUserID, out bool bIsAway, out bool bDoNotDisturb, out string sAwayText, 
                                out DateTime dExpirationDate, out string sAppointmentText,
                                out DateTime dAppointmentExpirationDate, out bool showMeAwayFromFederatedAppointments,
                                out bool showFederatedAppointmentAsAwayText)
    {
      try
      {
        connectionManager.open();
        try
        {
          // A fresh DataSet on each call means no rows are left over from earlier calls. Fill(ds)
          // places the result in UserPresenceData through the "Table" mapping.
          DataSetPhoneClient ds = new DataSetPhoneClient();

          // The select text comes from the resource key sqlSelectCommand10.CommandText, so the
          // filter on @UserID can only be read there.
          this.sqlDataAdapterUserPresenceData.SelectCommand.Parameters["@UserID"].Value = iUserID;
          this.sqlDataAdapterUserPresenceData.Fill(ds);

          // Only exactly one row counts. Zero rows, or more than one, fall back to the defaults in
          // the else branch.
          if (ds.UserPresenceData.Count == 1)
          {
            bIsAway = ds.UserPresenceData[0].IsAway;
            bDoNotDisturb = ds.UserPresenceData[0].DoNotDisturb;
            // A NULL value, or the SQL Server datetime limits (1753-01-01 or 9999-12-31
            // 23:59:59.997), means "no expiration". These are all reported as DateTime.MaxValue,
            // so callers see a single sentinel.
            if ((!ds.UserPresenceData[0].IsExpirationDateNull()) && (ds.UserPresenceData[0].ExpirationDate != System.Data.SqlTypes.SqlDateTime.MaxValue.Value) && (ds.UserPresenceData[0].ExpirationDate != System.Data.SqlTypes.SqlDateTime.MinValue.Value))
              dExpirationDate = ds.UserPresenceData[0].ExpirationDate;
            else
              dExpirationDate = DateTime.MaxValue;
            // A NULL AwayText becomes string.Empty, so callers never receive null for it.
            // AppointmentText below follows the same rule.
            if (!ds.UserPresenceData[0].IsAwayTextNull())
              sAwayText = ds.UserPresenceData[0].AwayText;
            else
              sAwayText = string.Empty;

            // For example, an AppointmentExpirationDate equal to SqlDateTime.MaxValue.Value fails
            // the check below and comes out as DateTime.MinValue, while the same value in
            // ExpirationDate came out as DateTime.MaxValue.
            if (!ds.UserPresenceData[0].IsAppointmentTextNull())
              sAppointmentText = ds.UserPresenceData[0].AppointmentText;
            else
              sAppointmentText = string.Empty;
            // The same SQL limits are treated as unset for the appointment date, but here the
            // result is DateTime.MinValue, not MaxValue. Callers rely on these two sentinels being
            // different.
            if ((!ds.UserPresenceData[0].IsAppointmentExpirationDateNull()) && (ds.UserPresenceData[0].AppointmentExpirationDate != System.Data.SqlTypes.SqlDateTime.MaxValue.Value) && (ds.UserPresenceData[0].AppointmentExpirationDate != System.Data.SqlTypes.SqlDateTime.MinValue.Value))
              dAppointmentExpirationDate = ds.UserPresenceData[0].AppointmentExpirationDate;
            else
              dAppointmentExpirationDate = DateTime.MinValue;

            showFederatedAppointmentAsAwayText = ds.UserPresenceData[0].ShowFederatedAppointmentAsAwayText;
            showMeAwayFromFederatedAppointments = ds.UserPresenceData[0].ShowMeAwayFromFederatedAppointments;
          }
          else
          {
            // These defaults match what the one-row branch produces for NULL texts and dates, so
            // those fields cannot tell a missing presence record from an empty one.
            bIsAway = false;
            bDoNotDisturb = false;
            dExpirationDate = DateTime.MaxValue;
            sAwayText = string.Empty;
            sAppointmentText = string.Empty;
            dAppointmentExpirationDate = DateTime.MinValue;
            // When no single row exists, both federated appointment flags default to true, while
            // away and do-not-disturb default to false.
            showFederatedAppointmentAsAwayText = true;
            showMeAwayFromFederatedAppointments = true;
          }
        }
        finally
        {
          connectionManager.close();
        }
      }
      catch (System.Data.SqlClient.SqlException ex)
      {
        throw new UserDbException(ex);
      }
      catch (Exception ex)
      {
        throw new UserDbException(UserDbException.Err.SECURITY_ISSUE, ex.Message);
      }
    }
    #endregion User Presence

    #endregion

    #region Component Designer generated code
    /// <summary>
    /// Clean up any resources being used.
    /// <param name="disposing">indicating whether the method is
    /// called implicitly or explicitly from a user’s code.</param></summary>
    protected override void Dispose(bool disposing)
    {
      // disposing is true only when this is called through Dispose(). On the finalizer path it is
      // false, and components is left alone.
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      // When disposing, Component.Dispose removes this instance from its site's container and
      // raises the Disposed event.
      base.Dispose(disposing);
    }

    /// <summary>
    /// Several command texts are read from the resource file under keys built from the field names,
    /// such as "sqlDeleteCommand.CommandText". Renaming a field without renaming its resource key
    /// breaks that lookup at run time.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DMPhoneClient));
      this.sqlSelectCommand1 = new System.Data.SqlClient.SqlCommand();
      this.sqlConnection1 = new System.Data.SqlClient.SqlConnection();
      this.sqlDataAdapterClientMainView = new System.Data.SqlClient.SqlDataAdapter();
      this.sqlSelectCommand2 = new System.Data.SqlClient.SqlCommand();
      this.sqlDataAdapterUserNumberMappingsView = new System.Data.SqlClient.SqlDataAdapter();
      this.sqlDataAdapterUser = new System.Data.SqlClient.SqlDataAdapter();
      this.sqlDeleteCommand = new System.Data.SqlClient.SqlCommand();
      this.sqlCommand1 = new System.Data.SqlClient.SqlCommand();
      this.sqlUpdateCommand = new System.Data.SqlClient.SqlCommand();
      this.sqlSelectCommand4 = new System.Data.SqlClient.SqlCommand();
      this.sqlInsertCommand2 = new System.Data.SqlClient.SqlCommand();
      this.sqlUpdateCommand2 = new System.Data.SqlClient.SqlCommand();
      this.sqlDeleteCommand2 = new System.Data.SqlClient.SqlCommand();
      this.sqlDataAdapterUserPhoneBookSP = new System.Data.SqlClient.SqlDataAdapter();
      this.sqlDataAdapterUserPhoneBookSingleEntry = new System.Data.SqlClient.SqlDataAdapter();
      this.sqlCommand4 = new System.Data.SqlClient.SqlCommand();
      this.sqlSelectCommand3 = new System.Data.SqlClient.SqlCommand();
      this.sqlDataAdapterPbxPhoneBook = new System.Data.SqlClient.SqlDataAdapter();
      this.sqlSelectCommand5 = new System.Data.SqlClient.SqlCommand();
      this.sqlDataAdapterGetNarrowUserList = new System.Data.SqlClient.SqlDataAdapter();
      this.sqlDataAdapterPbxPhoneBookLimited = new System.Data.SqlClient.SqlDataAdapter();
      this.sqlCommand2 = new System.Data.SqlClient.SqlCommand();
      this.sqlSelectCommand6 = new System.Data.SqlClient.SqlCommand();
      this.sqlInsertCommand1 = new System.Data.SqlClient.SqlCommand();
      this.sqlUpdateCommand1 = new System.Data.SqlClient.SqlCommand();
      this.sqlDeleteCommand1 = new System.Data.SqlClient.SqlCommand();
      this.sqlDataAdapterParallelCallsSP = new System.Data.SqlClient.SqlDataAdapter();
      this.sqlDataAdapterGetPBXPhoneBookEx = new System.Data.SqlClient.SqlDataAdapter();
      this.sqlCommand3 = new System.Data.SqlClient.SqlCommand();
      this.sqlDataAdapterGetPBXPhoneBookExLimited = new System.Data.SqlClient.SqlDataAdapter();
      this.sqlCommand5 = new System.Data.SqlClient.SqlCommand();
      this.sqlSelectCommand7 = new System.Data.SqlClient.SqlCommand();
      this.sqlInsertCommand3 = new System.Data.SqlClient.SqlCommand();
      this.sqlUpdateCommand3 = new System.Data.SqlClient.SqlCommand();
      this.sqlDeleteCommand3 = new System.Data.SqlClient.SqlCommand();
      this.sqlDataAdapterEnabledCRMRulesSP = new System.Data.SqlClient.SqlDataAdapter();
      this.sqlSelectCommand8 = new System.Data.SqlClient.SqlCommand();
      this.sqlInsertCommand4 = new System.Data.SqlClient.SqlCommand();
      this.sqlUpdateCommand4 = new System.Data.SqlClient.SqlCommand();
      this.sqlDeleteCommand4 = new System.Data.SqlClient.SqlCommand();
      this.sqlDataAdapterMINSP = new System.Data.SqlClient.SqlDataAdapter();
      this.sqlSelectCommand9 = new System.Data.SqlClient.SqlCommand();
      this.sqlUpdateCommand5 = new System.Data.SqlClient.SqlCommand();
      this.sqlDeleteCommand5 = new System.Data.SqlClient.SqlCommand();
      this.sqlDataAdapterUserObleRoPINMACList = new System.Data.SqlClient.SqlDataAdapter();
      this.sqlSelectCommand10 = new System.Data.SqlClient.SqlCommand();
      this.sqlInsertCommand5 = new System.Data.SqlClient.SqlCommand();
      this.sqlUpdateCommand6 = new System.Data.SqlClient.SqlCommand();
      this.sqlDeleteCommand6 = new System.Data.SqlClient.SqlCommand();
      this.sqlDataAdapterUserPresenceData = new System.Data.SqlClient.SqlDataAdapter();
      this.sqlCommandGetUserIDByShortName = new System.Data.SqlClient.SqlCommand();
      this.sqlCommandGetLocationIDByUserID = new System.Data.SqlClient.SqlCommand();
      // 
      // sqlSelectCommand1
      // 
      this.sqlSelectCommand1.CommandText = "dbo.ixtenex_CreatePhoneClientView";
      this.sqlSelectCommand1.CommandType = System.Data.CommandType.StoredProcedure;
      this.sqlSelectCommand1.Connection = this.sqlConnection1;
      this.sqlSelectCommand1.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
            new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 4)});
      // 
      // sqlConnection1
      // 
      this.sqlConnection1.ConnectionString = "Data Source=(localdb)\\MSSQLLocalDB;Initial Catalog=IpPbx.Database;Integrated Security=True;Pooling=False;Encrypt=False";
      this.sqlConnection1.FireInfoMessageEventOnUserErrors = false;
      // 
      // sqlDataAdapterClientMainView
      // 
      this.sqlDataAdapterClientMainView.SelectCommand = this.sqlSelectCommand1;
      this.sqlDataAdapterClientMainView.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
            new System.Data.Common.DataTableMapping("Table", "PhoneClientView", new System.Data.Common.DataColumnMapping[] {
                        new System.Data.Common.DataColumnMapping("UserID", "UserID"),
                        new System.Data.Common.DataColumnMapping("Name", "Name"),
                        new System.Data.Common.DataColumnMapping("bDefaultFwd", "bDefaultFwd"),
                        new System.Data.Common.DataColumnMapping("bSuppressOwnNumber", "bSuppressOwnNumber"),
                        new System.Data.Common.DataColumnMapping("bSecondaryCallEnabled", "bSecondaryCallEnabled"),
                        new System.Data.Common.DataColumnMapping("bForwardSecondaryCall", "bForwardSecondaryCall"),
                        new System.Data.Common.DataColumnMapping("bEnablePhoneCallList", "bEnablePhoneCallList"),
                        new System.Data.Common.DataColumnMapping("bRedialImmediately", "bRedialImmediately"),
                        new System.Data.Common.DataColumnMapping("DefaultFwdNumber", "DefaultFwdNumber"),
                        new System.Data.Common.DataColumnMapping("MaxRedialListLen", "MaxRedialListLen"),
                        new System.Data.Common.DataColumnMapping("MaxPhoneCallListLen", "MaxPhoneCallListLen"),
                        new System.Data.Common.DataColumnMapping("EMailAddress", "EMailAddress"),
                        new System.Data.Common.DataColumnMapping("ShortName", "ShortName"),
                        new System.Data.Common.DataColumnMapping("ObleRoPin", "ObleRoPin"),
                        new System.Data.Common.DataColumnMapping("bLocked", "bLocked"),
                        new System.Data.Common.DataColumnMapping("bAutoLogin", "bAutoLogin"),
                        new System.Data.Common.DataColumnMapping("AutoLoginPhone", "AutoLoginPhone"),
                        new System.Data.Common.DataColumnMapping("AutoLoginEndpoint", "AutoLoginEndpoint"),
                        new System.Data.Common.DataColumnMapping("bFwdOnBusy", "bFwdOnBusy"),
                        new System.Data.Common.DataColumnMapping("bFwdOnNoAnswer", "bFwdOnNoAnswer"),
                        new System.Data.Common.DataColumnMapping("FwdOnBusyNumber", "FwdOnBusyNumber"),
                        new System.Data.Common.DataColumnMapping("FwdOnNoAnswerNumber", "FwdOnNoAnswerNumber"),
                        new System.Data.Common.DataColumnMapping("FwdOnNoAnswerTimeout", "FwdOnNoAnswerTimeout"),
                        new System.Data.Common.DataColumnMapping("VoiceMailFile", "VoiceMailFile"),
                        new System.Data.Common.DataColumnMapping("H323Alias", "H323Alias"),
                        new System.Data.Common.DataColumnMapping("MaxVoiceMailRecLen", "MaxVoiceMailRecLen"),
                        new System.Data.Common.DataColumnMapping("bH323LoginAllowed", "bH323LoginAllowed"),
                        new System.Data.Common.DataColumnMapping("NewVoicemail", "NewVoicemail"),
                        new System.Data.Common.DataColumnMapping("LastFailedPINAuth", "LastFailedPINAuth"),
                        new System.Data.Common.DataColumnMapping("NumFailedPINAuth", "NumFailedPINAuth"),
                        new System.Data.Common.DataColumnMapping("CodecG711", "CodecG711"),
                        new System.Data.Common.DataColumnMapping("CodecG729", "CodecG729"),
                        new System.Data.Common.DataColumnMapping("CodecT38", "CodecT38"),
                        new System.Data.Common.DataColumnMapping("bConferenceUser", "bConferenceUser"),
                        new System.Data.Common.DataColumnMapping("RecordingCodec", "RecordingCodec"),
                        new System.Data.Common.DataColumnMapping("SIPAuthMode", "SIPAuthMode"),
                        new System.Data.Common.DataColumnMapping("LoginDeviceType", "LoginDeviceType"),
                        new System.Data.Common.DataColumnMapping("IntrusionNumbers", "IntrusionNumbers"),
                        new System.Data.Common.DataColumnMapping("LocationName", "LocationName"),
                        new System.Data.Common.DataColumnMapping("LongDistCallPrefix", "LongDistCallPrefix"),
                        new System.Data.Common.DataColumnMapping("InternationalCallPrefix", "InternationalCallPrefix"),
                        new System.Data.Common.DataColumnMapping("CountryCode", "CountryCode"),
                        new System.Data.Common.DataColumnMapping("AreaCode", "AreaCode"),
                        new System.Data.Common.DataColumnMapping("TimeZoneDelta", "TimeZoneDelta"),
                        new System.Data.Common.DataColumnMapping("DayLightSavingTimeDelta", "DayLightSavingTimeDelta"),
                        new System.Data.Common.DataColumnMapping("DefaultPublicAccessPrefix", "DefaultPublicAccessPrefix"),
                        new System.Data.Common.DataColumnMapping("PublicAccessPrefixes", "PublicAccessPrefixes"),
                        new System.Data.Common.DataColumnMapping("DefaultVoiceMailFile", "DefaultVoiceMailFile"),
                        new System.Data.Common.DataColumnMapping("DefaultVoiceMailRecCodec", "DefaultVoiceMailRecCodec"),
                        new System.Data.Common.DataColumnMapping("VoiceMailSenderAddress", "VoiceMailSenderAddress"),
                        new System.Data.Common.DataColumnMapping("VoiceMailServer", "VoiceMailServer"),
                        new System.Data.Common.DataColumnMapping("DefaultHoldMusicFile", "DefaultHoldMusicFile"),
                        new System.Data.Common.DataColumnMapping("DefaultSkinFileName", "DefaultSkinFileName"),
                        new System.Data.Common.DataColumnMapping("DefaultHoldmusicVolume", "DefaultHoldmusicVolume"),
                        new System.Data.Common.DataColumnMapping("DefaultLoginDeviceType", "DefaultLoginDeviceType"),
                        new System.Data.Common.DataColumnMapping("DefaultSIPAuthMode", "DefaultSIPAuthMode"),
                        new System.Data.Common.DataColumnMapping("DefaultSIPRealm", "DefaultSIPRealm"),
                        new System.Data.Common.DataColumnMapping("DefaultConversationRecordingPath", "DefaultConversationRecordingPath"),
                        new System.Data.Common.DataColumnMapping("StunServer", "StunServer"),
                        new System.Data.Common.DataColumnMapping("StunServerPort", "StunServerPort"),
                        new System.Data.Common.DataColumnMapping("TenantDomain", "TenantDomain"),
                        new System.Data.Common.DataColumnMapping("BeginDayLightSavingTime", "BeginDayLightSavingTime"),
                        new System.Data.Common.DataColumnMapping("EndDayLightSavingTime", "EndDayLightSavingTime"),
                        new System.Data.Common.DataColumnMapping("bWindowsLoginAllowed", "bWindowsLoginAllowed"),
                        new System.Data.Common.DataColumnMapping("bFederatedLoginAllowed", "bFederatedLoginAllowed"),
                        new System.Data.Common.DataColumnMapping("VoiceMessageQuotaHandling", "VoiceMessageQuotaHandling"),
                        new System.Data.Common.DataColumnMapping("RIEnabled", "RIEnabled"),
                        new System.Data.Common.DataColumnMapping("RIUsePIN", "RIUsePIN"),
                        new System.Data.Common.DataColumnMapping("RIPIN", "RIPIN"),
                        new System.Data.Common.DataColumnMapping("EnableParallelCalls", "EnableParallelCalls"),
                        new System.Data.Common.DataColumnMapping("MobileExtensionEnabled", "MobileExtensionEnabled"),
                        new System.Data.Common.DataColumnMapping("NumberMobilePhone", "NumberMobilePhone"),
                        new System.Data.Common.DataColumnMapping("IpPbxLoginAllowed", "IpPbxLoginAllowed"),
                        new System.Data.Common.DataColumnMapping("CodecG722", "CodecG722"),
                        new System.Data.Common.DataColumnMapping("UserMediaEncryptionType", "UserMediaEncryptionType"),
                        new System.Data.Common.DataColumnMapping("ServerMediaEncryptionType", "ServerMediaEncryptionType"),
                        new System.Data.Common.DataColumnMapping("CodecTransparent", "CodecTransparent"),
                        new System.Data.Common.DataColumnMapping("NoSupportOfInitialInvitesWithG711AndT38", "NoSupportOfInitialInvitesWithG711AndT38"),
                        new System.Data.Common.DataColumnMapping("SupportsFaxmethod3", "SupportsFaxmethod3"),
                        new System.Data.Common.DataColumnMapping("CodecG711_A_law", "CodecG711_A_law"),
                        new System.Data.Common.DataColumnMapping("CodecPreferenceMode", "CodecPreferenceMode"),
                        new System.Data.Common.DataColumnMapping("IsAway", "IsAway"),
                        new System.Data.Common.DataColumnMapping("AwayText", "AwayText"),
                        new System.Data.Common.DataColumnMapping("iLocalSiteID", "iLocalSiteID"),
                        new System.Data.Common.DataColumnMapping("DoNotDisturb", "DoNotDisturb"),
                        new System.Data.Common.DataColumnMapping("RecordingWizard", "RecordingWizard"),
                        new System.Data.Common.DataColumnMapping("LocationID", "LocationID"),
                        new System.Data.Common.DataColumnMapping("PasswordExpired", "PasswordExpired"),
                        new System.Data.Common.DataColumnMapping("CertificateThumbprint", "CertificateThumbprint"),
                        new System.Data.Common.DataColumnMapping("CertificateAvailable", "CertificateAvailable"),
                        new System.Data.Common.DataColumnMapping("PasswordPolicyEnabled", "PasswordPolicyEnabled"),
                        new System.Data.Common.DataColumnMapping("AppMode", "AppMode"),
                        new System.Data.Common.DataColumnMapping("VoiceTranscriptionEnabled", "VoiceTranscriptionEnabled"),
                        new System.Data.Common.DataColumnMapping("ServerDefaultVoiceTranscriptionEnabled", "ServerDefaultVoiceTranscriptionEnabled"),
                        new System.Data.Common.DataColumnMapping("IsPasswordPolicyDefault", "IsPasswordPolicyDefault"),
                        new System.Data.Common.DataColumnMapping("CallAccessProfileID", "CallAccessProfileID"),
                        new System.Data.Common.DataColumnMapping("CallAccessProfileName", "CallAccessProfileName"),
                        new System.Data.Common.DataColumnMapping("AdminProfileID", "AdminProfileID"),
                        new System.Data.Common.DataColumnMapping("AdminProfileName", "AdminProfileName"),
                        new System.Data.Common.DataColumnMapping("UserEmailAddress", "UserEmailAddress"),
                        new System.Data.Common.DataColumnMapping("Comment", "Comment"),
                        new System.Data.Common.DataColumnMapping("SIPLoginAllowed", "SIPLoginAllowed"),
                        new System.Data.Common.DataColumnMapping("Login", "Login"),
                        new System.Data.Common.DataColumnMapping("MessagingSystem", "MessagingSystem"),
                        new System.Data.Common.DataColumnMapping("ExtendedCallJournal", "ExtendedCallJournal"),
                        new System.Data.Common.DataColumnMapping("EntraIdUniquePrincipalName", "EntraIdUniquePrincipalName"),
                        new System.Data.Common.DataColumnMapping("NumberRangeStartsForExtensions", "NumberRangeStartsForExtensions"),
                        new System.Data.Common.DataColumnMapping("NumberRangeEndsForExtensions", "NumberRangeEndsForExtensions")})});
      // 
      // sqlSelectCommand2
      // 
      this.sqlSelectCommand2.CommandText = "dbo.ixtenex_CreateUserNumberMappingView";
      this.sqlSelectCommand2.CommandType = System.Data.CommandType.StoredProcedure;
      this.sqlSelectCommand2.Connection = this.sqlConnection1;
      this.sqlSelectCommand2.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
            new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 4)});
      // 
      // sqlDataAdapterUserNumberMappingsView
      // 
      this.sqlDataAdapterUserNumberMappingsView.SelectCommand = this.sqlSelectCommand2;
      this.sqlDataAdapterUserNumberMappingsView.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
            new System.Data.Common.DataTableMapping("Table", "UserNumberMappingView", new System.Data.Common.DataColumnMapping[] {
                        new System.Data.Common.DataColumnMapping("GroupNumber", "GroupNumber"),
                        new System.Data.Common.DataColumnMapping("Name", "Name"),
                        new System.Data.Common.DataColumnMapping("InternalNumber", "InternalNumber"),
                        new System.Data.Common.DataColumnMapping("PublicNumber", "PublicNumber"),
                        new System.Data.Common.DataColumnMapping("IsSubstituteNumber", "IsSubstituteNumber")}),
            new System.Data.Common.DataTableMapping("Table1", "Table1", new System.Data.Common.DataColumnMapping[] {
                        new System.Data.Common.DataColumnMapping("GroupNumber", "GroupNumber"),
                        new System.Data.Common.DataColumnMapping("Name", "Name"),
                        new System.Data.Common.DataColumnMapping("InternalNumber", "InternalNumber"),
                        new System.Data.Common.DataColumnMapping("PublicNumber", "PublicNumber"),
                        new System.Data.Common.DataColumnMapping("IsSubstituteNumber", "IsSubstituteNumber")})});
      // 
      // sqlDataAdapterUser
      // 
      this.sqlDataAdapterUser.DeleteCommand = this.sqlDeleteCommand;
      this.sqlDataAdapterUser.SelectCommand = this.sqlCommand1;
      this.sqlDataAdapterUser.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
            new System.Data.Common.DataTableMapping("Table", "Users", new System.Data.Common.DataColumnMapping[] {
                        new System.Data.Common.DataColumnMapping("bDefaultFwd", "bDefaultFwd"),
                        new System.Data.Common.DataColumnMapping("bSuppressOwnNumber", "bSuppressOwnNumber"),
                        new System.Data.Common.DataColumnMapping("bSecondaryCallEnabled", "bSecondaryCallEnabled"),
                        new System.Data.Common.DataColumnMapping("bForwardSecondaryCall", "bForwardSecondaryCall"),
                        new System.Data.Common.DataColumnMapping("bEnablePhoneCallList", "bEnablePhoneCallList"),
                        new System.Data.Common.DataColumnMapping("bRedialImmediately", "bRedialImmediately"),
                        new System.Data.Common.DataColumnMapping("DefaultFwdNumber", "DefaultFwdNumber"),
                        new System.Data.Common.DataColumnMapping("MaxRedialListLen", "MaxRedialListLen"),
                        new System.Data.Common.DataColumnMapping("MaxPhoneCallListLen", "MaxPhoneCallListLen"),
                        new System.Data.Common.DataColumnMapping("EMailAddress", "EMailAddress"),
                        new System.Data.Common.DataColumnMapping("ObleRoPin", "ObleRoPin"),
                        new System.Data.Common.DataColumnMapping("bAutoLogin", "bAutoLogin"),
                        new System.Data.Common.DataColumnMapping("bFwdOnBusy", "bFwdOnBusy"),
                        new System.Data.Common.DataColumnMapping("bFwdOnNoAnswer", "bFwdOnNoAnswer"),
                        new System.Data.Common.DataColumnMapping("FwdOnBusyNumber", "FwdOnBusyNumber"),
                        new System.Data.Common.DataColumnMapping("FwdOnNoAnswerNumber", "FwdOnNoAnswerNumber"),
                        new System.Data.Common.DataColumnMapping("FwdOnNoAnswerTimeout", "FwdOnNoAnswerTimeout"),
                        new System.Data.Common.DataColumnMapping("VoiceMailFile", "VoiceMailFile"),
                        new System.Data.Common.DataColumnMapping("MaxVoiceMailRecLen", "MaxVoiceMailRecLen"),
                        new System.Data.Common.DataColumnMapping("NewVoicemail", "NewVoicemail"),
                        new System.Data.Common.DataColumnMapping("LastFailedPINAuth", "LastFailedPINAuth"),
                        new System.Data.Common.DataColumnMapping("NumFailedPINAuth", "NumFailedPINAuth"),
                        new System.Data.Common.DataColumnMapping("CodecG711", "CodecG711"),
                        new System.Data.Common.DataColumnMapping("CodecG729", "CodecG729"),
                        new System.Data.Common.DataColumnMapping("CodecT38", "CodecT38"),
                        new System.Data.Common.DataColumnMapping("RecordingCodec", "RecordingCodec"),
                        new System.Data.Common.DataColumnMapping("UserID", "UserID"),
                        new System.Data.Common.DataColumnMapping("LoginDeviceType", "LoginDeviceType"),
                        new System.Data.Common.DataColumnMapping("RIEnabled", "RIEnabled"),
                        new System.Data.Common.DataColumnMapping("RIUsePIN", "RIUsePIN"),
                        new System.Data.Common.DataColumnMapping("RIPIN", "RIPIN"),
                        new System.Data.Common.DataColumnMapping("EnableParallelCalls", "EnableParallelCalls"),
                        new System.Data.Common.DataColumnMapping("MobileExtensionEnabled", "MobileExtensionEnabled"),
                        new System.Data.Common.DataColumnMapping("NumberMobilePhone", "NumberMobilePhone"),
                        new System.Data.Common.DataColumnMapping("IpPbxPassword", "IpPbxPassword"),
                        new System.Data.Common.DataColumnMapping("UserMediaEncryptionType", "UserMediaEncryptionType"),
                        new System.Data.Common.DataColumnMapping("CodecG722", "CodecG722"),
                        new System.Data.Common.DataColumnMapping("RecordingWizard", "RecordingWizard"),
                        new System.Data.Common.DataColumnMapping("VoiceMessageQuotaHandling", "VoiceMessageQuotaHandling"),
                        new System.Data.Common.DataColumnMapping("VoiceTranscriptionEnabled", "VoiceTranscriptionEnabled")})});
      this.sqlDataAdapterUser.UpdateCommand = this.sqlUpdateCommand;
      // 
      // sqlDeleteCommand
      // 
      this.sqlDeleteCommand.CommandText = resources.GetString("sqlDeleteCommand.CommandText");
      this.sqlDeleteCommand.Connection = this.sqlConnection1;
      this.sqlDeleteCommand.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@IsNull_bDefaultFwd", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "bDefaultFwd", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_bDefaultFwd", System.Data.SqlDbType.SmallInt, 0, System.Data.ParameterDirection.Input, false, 0, 0, "bDefaultFwd", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_bSuppressOwnNumber", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "bSuppressOwnNumber", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_bSuppressOwnNumber", System.Data.SqlDbType.SmallInt, 0, System.Data.ParameterDirection.Input, false, 0, 0, "bSuppressOwnNumber", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_bSecondaryCallEnabled", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "bSecondaryCallEnabled", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_bSecondaryCallEnabled", System.Data.SqlDbType.SmallInt, 0, System.Data.ParameterDirection.Input, false, 0, 0, "bSecondaryCallEnabled", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_bForwardSecondaryCall", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "bForwardSecondaryCall", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_bForwardSecondaryCall", System.Data.SqlDbType.SmallInt, 0, System.Data.ParameterDirection.Input, false, 0, 0, "bForwardSecondaryCall", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_bEnablePhoneCallList", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "bEnablePhoneCallList", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_bEnablePhoneCallList", System.Data.SqlDbType.SmallInt, 0, System.Data.ParameterDirection.Input, false, 0, 0, "bEnablePhoneCallList", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_bRedialImmediately", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "bRedialImmediately", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_bRedialImmediately", System.Data.SqlDbType.SmallInt, 0, System.Data.ParameterDirection.Input, false, 0, 0, "bRedialImmediately", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_DefaultFwdNumber", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "DefaultFwdNumber", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_DefaultFwdNumber", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "DefaultFwdNumber", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_MaxRedialListLen", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "MaxRedialListLen", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_MaxRedialListLen", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "MaxRedialListLen", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_MaxPhoneCallListLen", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "MaxPhoneCallListLen", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_MaxPhoneCallListLen", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "MaxPhoneCallListLen", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_EMailAddress", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "EMailAddress", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_EMailAddress", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "EMailAddress", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_ObleRoPin", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "ObleRoPin", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_ObleRoPin", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "ObleRoPin", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_bAutoLogin", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "bAutoLogin", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_bFwdOnBusy", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "bFwdOnBusy", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_bFwdOnBusy", System.Data.SqlDbType.SmallInt, 0, System.Data.ParameterDirection.Input, false, 0, 0, "bFwdOnBusy", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_bFwdOnNoAnswer", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "bFwdOnNoAnswer", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_bFwdOnNoAnswer", System.Data.SqlDbType.SmallInt, 0, System.Data.ParameterDirection.Input, false, 0, 0, "bFwdOnNoAnswer", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_FwdOnBusyNumber", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "FwdOnBusyNumber", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_FwdOnBusyNumber", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "FwdOnBusyNumber", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_FwdOnNoAnswerNumber", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "FwdOnNoAnswerNumber", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_FwdOnNoAnswerNumber", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "FwdOnNoAnswerNumber", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_FwdOnNoAnswerTimeout", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "FwdOnNoAnswerTimeout", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_FwdOnNoAnswerTimeout", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "FwdOnNoAnswerTimeout", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_VoiceMailFile", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "VoiceMailFile", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_VoiceMailFile", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "VoiceMailFile", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_MaxVoiceMailRecLen", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "MaxVoiceMailRecLen", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_MaxVoiceMailRecLen", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "MaxVoiceMailRecLen", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_NewVoicemail", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "NewVoicemail", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_LastFailedPINAuth", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "LastFailedPINAuth", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_LastFailedPINAuth", System.Data.SqlDbType.DateTime, 0, System.Data.ParameterDirection.Input, false, 0, 0, "LastFailedPINAuth", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_NumFailedPINAuth", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "NumFailedPINAuth", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_NumFailedPINAuth", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "NumFailedPINAuth", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_CodecG711", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "CodecG711", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_CodecG729", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "CodecG729", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_CodecT38", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "CodecT38", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_RecordingCodec", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "RecordingCodec", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_RecordingCodec", System.Data.SqlDbType.TinyInt, 0, System.Data.ParameterDirection.Input, false, 0, 0, "RecordingCodec", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_UserID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "UserID", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_LoginDeviceType", System.Data.SqlDbType.TinyInt, 0, System.Data.ParameterDirection.Input, false, 0, 0, "LoginDeviceType", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_RIEnabled", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "RIEnabled", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_RIEnabled", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "RIEnabled", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_RIUsePIN", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "RIUsePIN", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_RIUsePIN", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "RIUsePIN", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_RIPIN", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "RIPIN", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_RIPIN", System.Data.SqlDbType.VarBinary, 0, System.Data.ParameterDirection.Input, false, 0, 0, "RIPIN", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_EnableParallelCalls", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "EnableParallelCalls", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_EnableParallelCalls", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "EnableParallelCalls", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_MobileExtensionEnabled", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "MobileExtensionEnabled", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_NumberMobilePhone", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "NumberMobilePhone", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_NumberMobilePhone", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "NumberMobilePhone", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_IpPbxPassword", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "IpPbxPassword", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_IpPbxPassword", System.Data.SqlDbType.VarBinary, 0, System.Data.ParameterDirection.Input, false, 0, 0, "IpPbxPassword", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_UserMediaEncryptionType", System.Data.SqlDbType.SmallInt, 0, System.Data.ParameterDirection.Input, false, 0, 0, "UserMediaEncryptionType", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_CodecG722", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "CodecG722", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_RecordingWizard", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "RecordingWizard", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_VoiceMessageQuotaHandling", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "VoiceMessageQuotaHandling", System.Data.DataRowVersion.Original, null)});
      // 
      // sqlCommand1
      // 
      this.sqlCommand1.CommandText = resources.GetString("sqlCommand1.CommandText");
      this.sqlCommand1.Connection = this.sqlConnection1;
      this.sqlCommand1.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 4, "UserID")});
      // 
      // sqlUpdateCommand
      // 
      this.sqlUpdateCommand.CommandText = resources.GetString("sqlUpdateCommand.CommandText");
      this.sqlUpdateCommand.Connection = this.sqlConnection1;
      this.sqlUpdateCommand.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@bDefaultFwd", System.Data.SqlDbType.SmallInt, 0, "bDefaultFwd"),
            new System.Data.SqlClient.SqlParameter("@bSuppressOwnNumber", System.Data.SqlDbType.SmallInt, 0, "bSuppressOwnNumber"),
            new System.Data.SqlClient.SqlParameter("@bSecondaryCallEnabled", System.Data.SqlDbType.SmallInt, 0, "bSecondaryCallEnabled"),
            new System.Data.SqlClient.SqlParameter("@bForwardSecondaryCall", System.Data.SqlDbType.SmallInt, 0, "bForwardSecondaryCall"),
            new System.Data.SqlClient.SqlParameter("@bEnablePhoneCallList", System.Data.SqlDbType.SmallInt, 0, "bEnablePhoneCallList"),
            new System.Data.SqlClient.SqlParameter("@bRedialImmediately", System.Data.SqlDbType.SmallInt, 0, "bRedialImmediately"),
            new System.Data.SqlClient.SqlParameter("@DefaultFwdNumber", System.Data.SqlDbType.NVarChar, 0, "DefaultFwdNumber"),
            new System.Data.SqlClient.SqlParameter("@MaxRedialListLen", System.Data.SqlDbType.Int, 0, "MaxRedialListLen"),
            new System.Data.SqlClient.SqlParameter("@MaxPhoneCallListLen", System.Data.SqlDbType.Int, 0, "MaxPhoneCallListLen"),
            new System.Data.SqlClient.SqlParameter("@EMailAddress", System.Data.SqlDbType.NVarChar, 0, "EMailAddress"),
            new System.Data.SqlClient.SqlParameter("@ObleRoPin", System.Data.SqlDbType.NVarChar, 0, "ObleRoPin"),
            new System.Data.SqlClient.SqlParameter("@bAutoLogin", System.Data.SqlDbType.Bit, 0, "bAutoLogin"),
            new System.Data.SqlClient.SqlParameter("@bFwdOnBusy", System.Data.SqlDbType.SmallInt, 0, "bFwdOnBusy"),
            new System.Data.SqlClient.SqlParameter("@bFwdOnNoAnswer", System.Data.SqlDbType.SmallInt, 0, "bFwdOnNoAnswer"),
            new System.Data.SqlClient.SqlParameter("@FwdOnBusyNumber", System.Data.SqlDbType.NVarChar, 0, "FwdOnBusyNumber"),
            new System.Data.SqlClient.SqlParameter("@FwdOnNoAnswerNumber", System.Data.SqlDbType.NVarChar, 0, "FwdOnNoAnswerNumber"),
            new System.Data.SqlClient.SqlParameter("@FwdOnNoAnswerTimeout", System.Data.SqlDbType.Int, 0, "FwdOnNoAnswerTimeout"),
            new System.Data.SqlClient.SqlParameter("@VoiceMailFile", System.Data.SqlDbType.NVarChar, 0, "VoiceMailFile"),
            new System.Data.SqlClient.SqlParameter("@MaxVoiceMailRecLen", System.Data.SqlDbType.Int, 0, "MaxVoiceMailRecLen"),
            new System.Data.SqlClient.SqlParameter("@NewVoicemail", System.Data.SqlDbType.Int, 0, "NewVoicemail"),
            new System.Data.SqlClient.SqlParameter("@LastFailedPINAuth", System.Data.SqlDbType.DateTime, 0, "LastFailedPINAuth"),
            new System.Data.SqlClient.SqlParameter("@NumFailedPINAuth", System.Data.SqlDbType.Int, 0, "NumFailedPINAuth"),
            new System.Data.SqlClient.SqlParameter("@CodecG711", System.Data.SqlDbType.Bit, 0, "CodecG711"),
            new System.Data.SqlClient.SqlParameter("@CodecG729", System.Data.SqlDbType.Bit, 0, "CodecG729"),
            new System.Data.SqlClient.SqlParameter("@CodecT38", System.Data.SqlDbType.Bit, 0, "CodecT38"),
            new System.Data.SqlClient.SqlParameter("@RecordingCodec", System.Data.SqlDbType.TinyInt, 0, "RecordingCodec"),
            new System.Data.SqlClient.SqlParameter("@LoginDeviceType", System.Data.SqlDbType.TinyInt, 0, "LoginDeviceType"),
            new System.Data.SqlClient.SqlParameter("@RIEnabled", System.Data.SqlDbType.Bit, 0, "RIEnabled"),
            new System.Data.SqlClient.SqlParameter("@RIUsePIN", System.Data.SqlDbType.Bit, 0, "RIUsePIN"),
            new System.Data.SqlClient.SqlParameter("@RIPIN", System.Data.SqlDbType.VarBinary, 0, "RIPIN"),
            new System.Data.SqlClient.SqlParameter("@EnableParallelCalls", System.Data.SqlDbType.Bit, 0, "EnableParallelCalls"),
            new System.Data.SqlClient.SqlParameter("@MobileExtensionEnabled", System.Data.SqlDbType.Bit, 0, "MobileExtensionEnabled"),
            new System.Data.SqlClient.SqlParameter("@NumberMobilePhone", System.Data.SqlDbType.NVarChar, 0, "NumberMobilePhone"),
            new System.Data.SqlClient.SqlParameter("@IpPbxPassword", System.Data.SqlDbType.VarBinary, 0, "IpPbxPassword"),
            new System.Data.SqlClient.SqlParameter("@UserMediaEncryptionType", System.Data.SqlDbType.SmallInt, 0, "UserMediaEncryptionType"),
            new System.Data.SqlClient.SqlParameter("@CodecG722", System.Data.SqlDbType.Bit, 0, "CodecG722"),
            new System.Data.SqlClient.SqlParameter("@RecordingWizard", System.Data.SqlDbType.Bit, 0, "RecordingWizard"),
            new System.Data.SqlClient.SqlParameter("@VoiceMessageQuotaHandling", System.Data.SqlDbType.Int, 0, "VoiceMessageQuotaHandling"),
            new System.Data.SqlClient.SqlParameter("@IsNull_bDefaultFwd", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "bDefaultFwd", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_bDefaultFwd", System.Data.SqlDbType.SmallInt, 0, System.Data.ParameterDirection.Input, false, 0, 0, "bDefaultFwd", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_bSuppressOwnNumber", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "bSuppressOwnNumber", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_bSuppressOwnNumber", System.Data.SqlDbType.SmallInt, 0, System.Data.ParameterDirection.Input, false, 0, 0, "bSuppressOwnNumber", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_bSecondaryCallEnabled", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "bSecondaryCallEnabled", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_bSecondaryCallEnabled", System.Data.SqlDbType.SmallInt, 0, System.Data.ParameterDirection.Input, false, 0, 0, "bSecondaryCallEnabled", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_bForwardSecondaryCall", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "bForwardSecondaryCall", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_bForwardSecondaryCall", System.Data.SqlDbType.SmallInt, 0, System.Data.ParameterDirection.Input, false, 0, 0, "bForwardSecondaryCall", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_bEnablePhoneCallList", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "bEnablePhoneCallList", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_bEnablePhoneCallList", System.Data.SqlDbType.SmallInt, 0, System.Data.ParameterDirection.Input, false, 0, 0, "bEnablePhoneCallList", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_bRedialImmediately", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "bRedialImmediately", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_bRedialImmediately", System.Data.SqlDbType.SmallInt, 0, System.Data.ParameterDirection.Input, false, 0, 0, "bRedialImmediately", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_DefaultFwdNumber", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "DefaultFwdNumber", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_DefaultFwdNumber", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "DefaultFwdNumber", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_MaxRedialListLen", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "MaxRedialListLen", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_MaxRedialListLen", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "MaxRedialListLen", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_MaxPhoneCallListLen", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "MaxPhoneCallListLen", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_MaxPhoneCallListLen", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "MaxPhoneCallListLen", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_EMailAddress", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "EMailAddress", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_EMailAddress", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "EMailAddress", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_ObleRoPin", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "ObleRoPin", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_ObleRoPin", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "ObleRoPin", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_bAutoLogin", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "bAutoLogin", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_bFwdOnBusy", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "bFwdOnBusy", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_bFwdOnBusy", System.Data.SqlDbType.SmallInt, 0, System.Data.ParameterDirection.Input, false, 0, 0, "bFwdOnBusy", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_bFwdOnNoAnswer", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "bFwdOnNoAnswer", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_bFwdOnNoAnswer", System.Data.SqlDbType.SmallInt, 0, System.Data.ParameterDirection.Input, false, 0, 0, "bFwdOnNoAnswer", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_FwdOnBusyNumber", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "FwdOnBusyNumber", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_FwdOnBusyNumber", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "FwdOnBusyNumber", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_FwdOnNoAnswerNumber", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "FwdOnNoAnswerNumber", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_FwdOnNoAnswerNumber", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "FwdOnNoAnswerNumber", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_FwdOnNoAnswerTimeout", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "FwdOnNoAnswerTimeout", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_FwdOnNoAnswerTimeout", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "FwdOnNoAnswerTimeout", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_VoiceMailFile", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "VoiceMailFile", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_VoiceMailFile", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "VoiceMailFile", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_MaxVoiceMailRecLen", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "MaxVoiceMailRecLen", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_MaxVoiceMailRecLen", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "MaxVoiceMailRecLen", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_NewVoicemail", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "NewVoicemail", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_LastFailedPINAuth", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "LastFailedPINAuth", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_LastFailedPINAuth", System.Data.SqlDbType.DateTime, 0, System.Data.ParameterDirection.Input, false, 0, 0, "LastFailedPINAuth", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_NumFailedPINAuth", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "NumFailedPINAuth", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_NumFailedPINAuth", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "NumFailedPINAuth", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_CodecG711", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "CodecG711", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_CodecG729", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "CodecG729", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_CodecT38", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "CodecT38", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_RecordingCodec", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "RecordingCodec", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_RecordingCodec", System.Data.SqlDbType.TinyInt, 0, System.Data.ParameterDirection.Input, false, 0, 0, "RecordingCodec", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_UserID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "UserID", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_LoginDeviceType", System.Data.SqlDbType.TinyInt, 0, System.Data.ParameterDirection.Input, false, 0, 0, "LoginDeviceType", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_RIEnabled", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "RIEnabled", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_RIEnabled", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "RIEnabled", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_RIUsePIN", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "RIUsePIN", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_RIUsePIN", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "RIUsePIN", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_RIPIN", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "RIPIN", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_RIPIN", System.Data.SqlDbType.VarBinary, 0, System.Data.ParameterDirection.Input, false, 0, 0, "RIPIN", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_EnableParallelCalls", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "EnableParallelCalls", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_EnableParallelCalls", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "EnableParallelCalls", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_MobileExtensionEnabled", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "MobileExtensionEnabled", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_NumberMobilePhone", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "NumberMobilePhone", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_NumberMobilePhone", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "NumberMobilePhone", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_IpPbxPassword", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "IpPbxPassword", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_IpPbxPassword", System.Data.SqlDbType.VarBinary, 0, System.Data.ParameterDirection.Input, false, 0, 0, "IpPbxPassword", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_UserMediaEncryptionType", System.Data.SqlDbType.SmallInt, 0, System.Data.ParameterDirection.Input, false, 0, 0, "UserMediaEncryptionType", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_CodecG722", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "CodecG722", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_RecordingWizard", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "RecordingWizard", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_VoiceMessageQuotaHandling", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "VoiceMessageQuotaHandling", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 4, "UserID")});
      // 
      // sqlSelectCommand4
      // 
      this.sqlSelectCommand4.CommandText = "dbo.ixtenex_GetUserPhoneBookEntry";
      this.sqlSelectCommand4.CommandType = System.Data.CommandType.StoredProcedure;
      this.sqlSelectCommand4.Connection = this.sqlConnection1;
      this.sqlSelectCommand4.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
            new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 4)});
      // 
      // sqlInsertCommand2
      // 
      this.sqlInsertCommand2.CommandText = "dbo.ixtenex_AddUserPhoneBookEntry";
      this.sqlInsertCommand2.CommandType = System.Data.CommandType.StoredProcedure;
      this.sqlInsertCommand2.Connection = this.sqlConnection1;
      this.sqlInsertCommand2.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
            new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 4, "UserID"),
            new System.Data.SqlClient.SqlParameter("@Name", System.Data.SqlDbType.NVarChar, 50, "Name"),
            new System.Data.SqlClient.SqlParameter("@Number", System.Data.SqlDbType.VarChar, 50, "Number"),
            new System.Data.SqlClient.SqlParameter("@SearchNumber", System.Data.SqlDbType.VarChar, 50, "SearchNumber"),
            new System.Data.SqlClient.SqlParameter("@Hide", System.Data.SqlDbType.Bit, 1, "Hide")});
      // 
      // sqlUpdateCommand2
      // 
      this.sqlUpdateCommand2.CommandText = "dbo.ixtenex_SetUserPhoneBookEntry";
      this.sqlUpdateCommand2.CommandType = System.Data.CommandType.StoredProcedure;
      this.sqlUpdateCommand2.Connection = this.sqlConnection1;
      this.sqlUpdateCommand2.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
            new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 4, "UserID"),
            new System.Data.SqlClient.SqlParameter("@Name", System.Data.SqlDbType.NVarChar, 50, "Name"),
            new System.Data.SqlClient.SqlParameter("@Number", System.Data.SqlDbType.VarChar, 50, "Number"),
            new System.Data.SqlClient.SqlParameter("@SearchNumber", System.Data.SqlDbType.VarChar, 50, "SearchNumber"),
            new System.Data.SqlClient.SqlParameter("@Hide", System.Data.SqlDbType.Bit, 1, "Hide"),
            new System.Data.SqlClient.SqlParameter("@Original_UserID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, 0, 0, "UserID", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_Name", System.Data.SqlDbType.NVarChar, 50, System.Data.ParameterDirection.Input, 0, 0, "Name", System.Data.DataRowVersion.Current, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_Name", System.Data.SqlDbType.NVarChar, 50, System.Data.ParameterDirection.Input, false, 0, 0, "Name", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_Number", System.Data.SqlDbType.VarChar, 50, System.Data.ParameterDirection.Input, 0, 0, "Number", System.Data.DataRowVersion.Current, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_Number", System.Data.SqlDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, 0, 0, "Number", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_SearchNumber", System.Data.SqlDbType.VarChar, 50, System.Data.ParameterDirection.Input, 0, 0, "SearchNumber", System.Data.DataRowVersion.Current, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_SearchNumber", System.Data.SqlDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, 0, 0, "SearchNumber", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_EntryID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, 0, 0, "EntryID", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@EntryID", System.Data.SqlDbType.Int, 4, "EntryID")});
      // 
      // sqlDeleteCommand2
      // 
      this.sqlDeleteCommand2.CommandText = "dbo.ixtenex_DeleteUserPhoneBookEntry";
      this.sqlDeleteCommand2.CommandType = System.Data.CommandType.StoredProcedure;
      this.sqlDeleteCommand2.Connection = this.sqlConnection1;
      this.sqlDeleteCommand2.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
            new System.Data.SqlClient.SqlParameter("@Original_UserID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, 0, 0, "UserID", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_Name", System.Data.SqlDbType.NVarChar, 50, System.Data.ParameterDirection.Input, 0, 0, "Name", System.Data.DataRowVersion.Current, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_Name", System.Data.SqlDbType.NVarChar, 50, System.Data.ParameterDirection.Input, false, 0, 0, "Name", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_Number", System.Data.SqlDbType.VarChar, 50, System.Data.ParameterDirection.Input, 0, 0, "Number", System.Data.DataRowVersion.Current, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_Number", System.Data.SqlDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, 0, 0, "Number", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_SearchNumber", System.Data.SqlDbType.VarChar, 50, System.Data.ParameterDirection.Input, 0, 0, "SearchNumber", System.Data.DataRowVersion.Current, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_SearchNumber", System.Data.SqlDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, 0, 0, "SearchNumber", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_EntryID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, 0, 0, "EntryID", System.Data.DataRowVersion.Original, null)});
      // 
      // sqlDataAdapterUserPhoneBookSP
      // 
      this.sqlDataAdapterUserPhoneBookSP.DeleteCommand = this.sqlDeleteCommand2;
      this.sqlDataAdapterUserPhoneBookSP.InsertCommand = this.sqlInsertCommand2;
      this.sqlDataAdapterUserPhoneBookSP.SelectCommand = this.sqlSelectCommand4;
      this.sqlDataAdapterUserPhoneBookSP.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
            new System.Data.Common.DataTableMapping("Table", "ixtenex_GetUserPhoneBookEntry", new System.Data.Common.DataColumnMapping[] {
                        new System.Data.Common.DataColumnMapping("UserID", "UserID"),
                        new System.Data.Common.DataColumnMapping("Name", "Name"),
                        new System.Data.Common.DataColumnMapping("Number", "Number"),
                        new System.Data.Common.DataColumnMapping("SearchNumber", "SearchNumber"),
                        new System.Data.Common.DataColumnMapping("EntryID", "EntryID"),
                        new System.Data.Common.DataColumnMapping("Hide", "Hide")})});
      this.sqlDataAdapterUserPhoneBookSP.UpdateCommand = this.sqlUpdateCommand2;
      // 
      // sqlDataAdapterUserPhoneBookSingleEntry
      // 
      this.sqlDataAdapterUserPhoneBookSingleEntry.SelectCommand = this.sqlCommand4;
      this.sqlDataAdapterUserPhoneBookSingleEntry.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
            new System.Data.Common.DataTableMapping("Table", "PhoneBook", new System.Data.Common.DataColumnMapping[] {
                        new System.Data.Common.DataColumnMapping("EntryID", "EntryID"),
                        new System.Data.Common.DataColumnMapping("UserID", "UserID"),
                        new System.Data.Common.DataColumnMapping("Name", "Name"),
                        new System.Data.Common.DataColumnMapping("Number", "Number"),
                        new System.Data.Common.DataColumnMapping("SearchNumber", "SearchNumber"),
                        new System.Data.Common.DataColumnMapping("Hide", "Hide")})});
      // 
      // sqlCommand4
      // 
      this.sqlCommand4.CommandText = "SELECT     EntryID, UserID, Name, Number, SearchNumber, Hide\r\nFROM         PhoneBook\r\nWHERE     (EntryID = @EntryID)";
      this.sqlCommand4.Connection = this.sqlConnection1;
      this.sqlCommand4.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@EntryID", System.Data.SqlDbType.Int, 4, "EntryID")});
      // 
      // sqlSelectCommand3
      // 
      this.sqlSelectCommand3.CommandText = "dbo.ixtenex_getPBXPhoneBook";
      this.sqlSelectCommand3.CommandType = System.Data.CommandType.StoredProcedure;
      this.sqlSelectCommand3.Connection = this.sqlConnection1;
      this.sqlSelectCommand3.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
            new System.Data.SqlClient.SqlParameter("@UserName", System.Data.SqlDbType.NVarChar, 80),
            new System.Data.SqlClient.SqlParameter("@bShowHidden", System.Data.SqlDbType.Int, 4)});
      // 
      // sqlDataAdapterPbxPhoneBook
      // 
      this.sqlDataAdapterPbxPhoneBook.SelectCommand = this.sqlSelectCommand3;
      this.sqlDataAdapterPbxPhoneBook.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
            new System.Data.Common.DataTableMapping("Table", "ixtenex_getPBXPhoneBook", new System.Data.Common.DataColumnMapping[] {
                        new System.Data.Common.DataColumnMapping("UserID", "UserID"),
                        new System.Data.Common.DataColumnMapping("Name", "Name"),
                        new System.Data.Common.DataColumnMapping("Number", "Number"),
                        new System.Data.Common.DataColumnMapping("Hide", "Hide"),
                        new System.Data.Common.DataColumnMapping("Editable", "Editable"),
                        new System.Data.Common.DataColumnMapping("Description", "Description"),
                        new System.Data.Common.DataColumnMapping("EditableEntryID", "EditableEntryID")})});
      // 
      // sqlSelectCommand5
      // 
      this.sqlSelectCommand5.CommandText = "dbo.ixtenex_GetNarrowUserList";
      this.sqlSelectCommand5.CommandType = System.Data.CommandType.StoredProcedure;
      this.sqlSelectCommand5.Connection = this.sqlConnection1;
      this.sqlSelectCommand5.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", System.Data.DataRowVersion.Current, null)});
      // 
      // sqlDataAdapterGetNarrowUserList
      // 
      this.sqlDataAdapterGetNarrowUserList.SelectCommand = this.sqlSelectCommand5;
      this.sqlDataAdapterGetNarrowUserList.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
            new System.Data.Common.DataTableMapping("Table", "NarrowUserList", new System.Data.Common.DataColumnMapping[] {
                        new System.Data.Common.DataColumnMapping("UserID", "UserID"),
                        new System.Data.Common.DataColumnMapping("Name", "Name"),
                        new System.Data.Common.DataColumnMapping("Comment", "Comment"),
                        new System.Data.Common.DataColumnMapping("EMailAddr", "EMailAddr"),
                        new System.Data.Common.DataColumnMapping("ShortName", "ShortName"),
                        new System.Data.Common.DataColumnMapping("Locked", "Locked"),
                        new System.Data.Common.DataColumnMapping("FaxType", "FaxType"),
                        new System.Data.Common.DataColumnMapping("LoginTime", "LoginTime")})});
      // 
      // sqlDataAdapterPbxPhoneBookLimited
      // 
      this.sqlDataAdapterPbxPhoneBookLimited.SelectCommand = this.sqlCommand2;
      this.sqlDataAdapterPbxPhoneBookLimited.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
            new System.Data.Common.DataTableMapping("Table", "ixtenex_getPBXPhoneBookLimited", new System.Data.Common.DataColumnMapping[] {
                        new System.Data.Common.DataColumnMapping("UserID", "UserID"),
                        new System.Data.Common.DataColumnMapping("Name", "Name"),
                        new System.Data.Common.DataColumnMapping("Number", "Number"),
                        new System.Data.Common.DataColumnMapping("Hide", "Hide"),
                        new System.Data.Common.DataColumnMapping("Editable", "Editable"),
                        new System.Data.Common.DataColumnMapping("Description", "Description"),
                        new System.Data.Common.DataColumnMapping("EditableEntryID", "EditableEntryID")})});
      // 
      // sqlCommand2
      // 
      this.sqlCommand2.CommandText = "dbo.ixtenex_getPBXPhoneBookLimited";
      this.sqlCommand2.CommandType = System.Data.CommandType.StoredProcedure;
      this.sqlCommand2.Connection = this.sqlConnection1;
      this.sqlCommand2.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
            new System.Data.SqlClient.SqlParameter("@UserName", System.Data.SqlDbType.NVarChar, 80),
            new System.Data.SqlClient.SqlParameter("@bShowHidden", System.Data.SqlDbType.Int, 4)});
      // 
      // sqlSelectCommand6
      // 
      this.sqlSelectCommand6.CommandText = "dbo.ixtenex_GetUserParallelCalls";
      this.sqlSelectCommand6.CommandType = System.Data.CommandType.StoredProcedure;
      this.sqlSelectCommand6.Connection = this.sqlConnection1;
      this.sqlSelectCommand6.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Variant, 0, System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
            new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 4, "UserID")});
      // 
      // sqlInsertCommand1
      // 
      this.sqlInsertCommand1.CommandText = "dbo.ixtenex_AddUserParallelCalls";
      this.sqlInsertCommand1.CommandType = System.Data.CommandType.StoredProcedure;
      this.sqlInsertCommand1.Connection = this.sqlConnection1;
      this.sqlInsertCommand1.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Variant, 0, System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
            new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 0, "UserID"),
            new System.Data.SqlClient.SqlParameter("@Number", System.Data.SqlDbType.NVarChar, 0, "Number")});
      // 
      // sqlUpdateCommand1
      // 
      this.sqlUpdateCommand1.CommandText = "dbo.ixtenex_SetUserParallelCalls";
      this.sqlUpdateCommand1.CommandType = System.Data.CommandType.StoredProcedure;
      this.sqlUpdateCommand1.Connection = this.sqlConnection1;
      this.sqlUpdateCommand1.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Variant, 0, System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
            new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 0, "UserID"),
            new System.Data.SqlClient.SqlParameter("@Number", System.Data.SqlDbType.NVarChar, 0, "Number"),
            new System.Data.SqlClient.SqlParameter("@Original_EntryID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "EntryID", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_UserID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "UserID", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_Number", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "Number", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@EntryID", System.Data.SqlDbType.Int, 4, "EntryID")});
      // 
      // sqlDeleteCommand1
      // 
      this.sqlDeleteCommand1.CommandText = "dbo.ixtenex_DeleteUserParallelCalls";
      this.sqlDeleteCommand1.CommandType = System.Data.CommandType.StoredProcedure;
      this.sqlDeleteCommand1.Connection = this.sqlConnection1;
      this.sqlDeleteCommand1.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Variant, 0, System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
            new System.Data.SqlClient.SqlParameter("@Original_EntryID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "EntryID", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_UserID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "UserID", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_Number", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "Number", System.Data.DataRowVersion.Original, null)});
      // 
      // sqlDataAdapterParallelCallsSP
      // 
      this.sqlDataAdapterParallelCallsSP.DeleteCommand = this.sqlDeleteCommand1;
      this.sqlDataAdapterParallelCallsSP.InsertCommand = this.sqlInsertCommand1;
      this.sqlDataAdapterParallelCallsSP.SelectCommand = this.sqlSelectCommand6;
      this.sqlDataAdapterParallelCallsSP.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
            new System.Data.Common.DataTableMapping("Table", "ParallelCalls", new System.Data.Common.DataColumnMapping[] {
                        new System.Data.Common.DataColumnMapping("EntryID", "EntryID"),
                        new System.Data.Common.DataColumnMapping("UserID", "UserID"),
                        new System.Data.Common.DataColumnMapping("Number", "Number")})});
      this.sqlDataAdapterParallelCallsSP.UpdateCommand = this.sqlUpdateCommand1;
      // 
      // sqlDataAdapterGetPBXPhoneBookEx
      // 
      this.sqlDataAdapterGetPBXPhoneBookEx.SelectCommand = this.sqlCommand3;
      this.sqlDataAdapterGetPBXPhoneBookEx.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
            new System.Data.Common.DataTableMapping("Table", "ixtenex_getPBXPhoneBookEx", new System.Data.Common.DataColumnMapping[] {
                        new System.Data.Common.DataColumnMapping("UserID", "UserID"),
                        new System.Data.Common.DataColumnMapping("Name", "Name"),
                        new System.Data.Common.DataColumnMapping("Number", "Number"),
                        new System.Data.Common.DataColumnMapping("Hide", "Hide"),
                        new System.Data.Common.DataColumnMapping("Editable", "Editable"),
                        new System.Data.Common.DataColumnMapping("Description", "Description"),
                        new System.Data.Common.DataColumnMapping("EditableEntryID", "EditableEntryID")})});
      // 
      // sqlCommand3
      // 
      this.sqlCommand3.CommandText = "dbo.ixtenex_getPBXPhoneBookEx";
      this.sqlCommand3.CommandType = System.Data.CommandType.StoredProcedure;
      this.sqlCommand3.Connection = this.sqlConnection1;
      this.sqlCommand3.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
            new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 4),
            new System.Data.SqlClient.SqlParameter("@Pattern", System.Data.SqlDbType.NVarChar, 80),
            new System.Data.SqlClient.SqlParameter("@SearchNames", System.Data.SqlDbType.Bit, 1),
            new System.Data.SqlClient.SqlParameter("@SearchNumber", System.Data.SqlDbType.Bit, 1),
            new System.Data.SqlClient.SqlParameter("@SearchSearchNumber", System.Data.SqlDbType.Bit, 1),
            new System.Data.SqlClient.SqlParameter("@bShowHidden", System.Data.SqlDbType.Int, 4)});
      // 
      // sqlDataAdapterGetPBXPhoneBookExLimited
      // 
      this.sqlDataAdapterGetPBXPhoneBookExLimited.SelectCommand = this.sqlCommand5;
      this.sqlDataAdapterGetPBXPhoneBookExLimited.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
            new System.Data.Common.DataTableMapping("Table", "ixtenex_getPBXPhoneBookLimitedEx", new System.Data.Common.DataColumnMapping[] {
                        new System.Data.Common.DataColumnMapping("UserID", "UserID"),
                        new System.Data.Common.DataColumnMapping("Name", "Name"),
                        new System.Data.Common.DataColumnMapping("Number", "Number"),
                        new System.Data.Common.DataColumnMapping("Hide", "Hide"),
                        new System.Data.Common.DataColumnMapping("Editable", "Editable"),
                        new System.Data.Common.DataColumnMapping("Description", "Description"),
                        new System.Data.Common.DataColumnMapping("EditableEntryID", "EditableEntryID")})});
      // 
      // sqlCommand5
      // 
      this.sqlCommand5.CommandText = "dbo.ixtenex_getPBXPhoneBookLimitedEx";
      this.sqlCommand5.CommandType = System.Data.CommandType.StoredProcedure;
      this.sqlCommand5.Connection = this.sqlConnection1;
      this.sqlCommand5.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
            new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 4),
            new System.Data.SqlClient.SqlParameter("@Pattern", System.Data.SqlDbType.NVarChar, 80),
            new System.Data.SqlClient.SqlParameter("@SearchNames", System.Data.SqlDbType.Bit, 1),
            new System.Data.SqlClient.SqlParameter("@SearchNumber", System.Data.SqlDbType.Bit, 1),
            new System.Data.SqlClient.SqlParameter("@SearchSearchNumber", System.Data.SqlDbType.Bit, 1),
            new System.Data.SqlClient.SqlParameter("@bShowHidden", System.Data.SqlDbType.Int, 4)});
      // 
      // sqlSelectCommand7
      // 
      this.sqlSelectCommand7.CommandText = "dbo.ixtenex_GetEnabledCRMRules";
      this.sqlSelectCommand7.CommandType = System.Data.CommandType.StoredProcedure;
      this.sqlSelectCommand7.Connection = this.sqlConnection1;
      this.sqlSelectCommand7.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Variant, 0, System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
            new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 4, "UserID")});
      // 
      // sqlInsertCommand3
      // 
      this.sqlInsertCommand3.CommandText = "dbo.ixtenex_AddEnabledCRMRules";
      this.sqlInsertCommand3.CommandType = System.Data.CommandType.StoredProcedure;
      this.sqlInsertCommand3.Connection = this.sqlConnection1;
      this.sqlInsertCommand3.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Variant, 0, System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
            new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 0, "UserID"),
            new System.Data.SqlClient.SqlParameter("@RuleName", System.Data.SqlDbType.NVarChar, 0, "RuleName")});
      // 
      // sqlUpdateCommand3
      // 
      this.sqlUpdateCommand3.CommandText = "dbo.ixtenex_SetEnabledCRMRules";
      this.sqlUpdateCommand3.CommandType = System.Data.CommandType.StoredProcedure;
      this.sqlUpdateCommand3.Connection = this.sqlConnection1;
      this.sqlUpdateCommand3.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Variant, 0, System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
            new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 0, "UserID"),
            new System.Data.SqlClient.SqlParameter("@RuleName", System.Data.SqlDbType.NVarChar, 0, "RuleName"),
            new System.Data.SqlClient.SqlParameter("@Original_EntryID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "EntryID", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_UserID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "UserID", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_RuleName", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "RuleName", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@EntryID", System.Data.SqlDbType.Int, 4, "EntryID")});
      // 
      // sqlDeleteCommand3
      // 
      this.sqlDeleteCommand3.CommandText = "dbo.ixtenex_DeleteEnabledCRMRules";
      this.sqlDeleteCommand3.CommandType = System.Data.CommandType.StoredProcedure;
      this.sqlDeleteCommand3.Connection = this.sqlConnection1;
      this.sqlDeleteCommand3.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Variant, 0, System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
            new System.Data.SqlClient.SqlParameter("@Original_EntryID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "EntryID", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_UserID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "UserID", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_RuleName", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "RuleName", System.Data.DataRowVersion.Original, null)});
      // 
      // sqlDataAdapterEnabledCRMRulesSP
      // 
      this.sqlDataAdapterEnabledCRMRulesSP.DeleteCommand = this.sqlDeleteCommand3;
      this.sqlDataAdapterEnabledCRMRulesSP.InsertCommand = this.sqlInsertCommand3;
      this.sqlDataAdapterEnabledCRMRulesSP.SelectCommand = this.sqlSelectCommand7;
      this.sqlDataAdapterEnabledCRMRulesSP.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
            new System.Data.Common.DataTableMapping("Table", "EnabledCRMRules", new System.Data.Common.DataColumnMapping[] {
                        new System.Data.Common.DataColumnMapping("EntryID", "EntryID"),
                        new System.Data.Common.DataColumnMapping("UserID", "UserID"),
                        new System.Data.Common.DataColumnMapping("RuleName", "RuleName")})});
      this.sqlDataAdapterEnabledCRMRulesSP.UpdateCommand = this.sqlUpdateCommand3;
      // 
      // sqlSelectCommand8
      // 
      this.sqlSelectCommand8.CommandText = "dbo.ixtenex_GetMobileIdentificationNumbers";
      this.sqlSelectCommand8.CommandType = System.Data.CommandType.StoredProcedure;
      this.sqlSelectCommand8.Connection = this.sqlConnection1;
      this.sqlSelectCommand8.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Variant, 0, System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
            new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 4, "UserID")});
      // 
      // sqlInsertCommand4
      // 
      this.sqlInsertCommand4.CommandText = "dbo.ixtenex_AddMobileIdentificationNumbers";
      this.sqlInsertCommand4.CommandType = System.Data.CommandType.StoredProcedure;
      this.sqlInsertCommand4.Connection = this.sqlConnection1;
      this.sqlInsertCommand4.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Variant, 0, System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
            new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 0, "UserID"),
            new System.Data.SqlClient.SqlParameter("@MIN", System.Data.SqlDbType.NVarChar, 0, "MIN")});
      // 
      // sqlUpdateCommand4
      // 
      this.sqlUpdateCommand4.CommandText = "dbo.ixtenex_SetMobileIdentificationNumbers";
      this.sqlUpdateCommand4.CommandType = System.Data.CommandType.StoredProcedure;
      this.sqlUpdateCommand4.Connection = this.sqlConnection1;
      this.sqlUpdateCommand4.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Variant, 0, System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
            new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 0, "UserID"),
            new System.Data.SqlClient.SqlParameter("@MIN", System.Data.SqlDbType.NVarChar, 0, "MIN"),
            new System.Data.SqlClient.SqlParameter("@Original_EntryID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "EntryID", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_UserID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "UserID", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_MIN", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "MIN", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@EntryID", System.Data.SqlDbType.Int, 4, "EntryID")});
      // 
      // sqlDeleteCommand4
      // 
      this.sqlDeleteCommand4.CommandText = "dbo.ixtenex_DeleteMobileIdentificationNumbers";
      this.sqlDeleteCommand4.CommandType = System.Data.CommandType.StoredProcedure;
      this.sqlDeleteCommand4.Connection = this.sqlConnection1;
      this.sqlDeleteCommand4.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Variant, 0, System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
            new System.Data.SqlClient.SqlParameter("@Original_EntryID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "EntryID", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_UserID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "UserID", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_MIN", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "MIN", System.Data.DataRowVersion.Original, null)});
      // 
      // sqlDataAdapterMINSP
      // 
      this.sqlDataAdapterMINSP.DeleteCommand = this.sqlDeleteCommand4;
      this.sqlDataAdapterMINSP.InsertCommand = this.sqlInsertCommand4;
      this.sqlDataAdapterMINSP.SelectCommand = this.sqlSelectCommand8;
      this.sqlDataAdapterMINSP.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
            new System.Data.Common.DataTableMapping("Table", "MobileIdentificationNumbers", new System.Data.Common.DataColumnMapping[] {
                        new System.Data.Common.DataColumnMapping("EntryID", "EntryID"),
                        new System.Data.Common.DataColumnMapping("UserID", "UserID"),
                        new System.Data.Common.DataColumnMapping("MIN", "MIN")})});
      this.sqlDataAdapterMINSP.UpdateCommand = this.sqlUpdateCommand4;
      // 
      // sqlSelectCommand9
      // 
      this.sqlSelectCommand9.CommandText = "SELECT        UserID, ObleRoPin, AutoLoginPhone, AutoLogin\r\nFROM            Users\r\nWHERE        (ObleRoPin IS NOT NULL) OR\r\n                         (AutoLoginPhone IS NOT NULL AND AutoLogin=1)";
      this.sqlSelectCommand9.Connection = this.sqlConnection1;
      // 
      // sqlUpdateCommand5
      // 
      this.sqlUpdateCommand5.CommandText = resources.GetString("sqlUpdateCommand5.CommandText");
      this.sqlUpdateCommand5.Connection = this.sqlConnection1;
      this.sqlUpdateCommand5.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@ObleRoPin", System.Data.SqlDbType.NVarChar, 0, "ObleRoPin"),
            new System.Data.SqlClient.SqlParameter("@AutoLoginPhone", System.Data.SqlDbType.VarChar, 0, "AutoLoginPhone"),
            new System.Data.SqlClient.SqlParameter("@AutoLogin", System.Data.SqlDbType.Bit, 0, "AutoLogin"),
            new System.Data.SqlClient.SqlParameter("@Original_UserID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "UserID", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_ObleRoPin", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "ObleRoPin", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_ObleRoPin", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "ObleRoPin", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_AutoLoginPhone", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "AutoLoginPhone", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_AutoLoginPhone", System.Data.SqlDbType.VarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "AutoLoginPhone", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_AutoLogin", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "AutoLogin", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 4, "UserID")});
      // 
      // sqlDeleteCommand5
      // 
      this.sqlDeleteCommand5.CommandText = resources.GetString("sqlDeleteCommand5.CommandText");
      this.sqlDeleteCommand5.Connection = this.sqlConnection1;
      this.sqlDeleteCommand5.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@Original_UserID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "UserID", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_ObleRoPin", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "ObleRoPin", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_ObleRoPin", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "ObleRoPin", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_AutoLoginPhone", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "AutoLoginPhone", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_AutoLoginPhone", System.Data.SqlDbType.VarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "AutoLoginPhone", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_AutoLogin", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "AutoLogin", System.Data.DataRowVersion.Original, null)});
      // 
      // sqlDataAdapterUserObleRoPINMACList
      // 
      this.sqlDataAdapterUserObleRoPINMACList.DeleteCommand = this.sqlDeleteCommand5;
      this.sqlDataAdapterUserObleRoPINMACList.SelectCommand = this.sqlSelectCommand9;
      this.sqlDataAdapterUserObleRoPINMACList.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
            new System.Data.Common.DataTableMapping("Table", "Users", new System.Data.Common.DataColumnMapping[] {
                        new System.Data.Common.DataColumnMapping("UserID", "UserID"),
                        new System.Data.Common.DataColumnMapping("ObleRoPin", "ObleRoPin"),
                        new System.Data.Common.DataColumnMapping("AutoLoginPhone", "AutoLoginPhone"),
                        new System.Data.Common.DataColumnMapping("AutoLogin", "AutoLogin")})});
      this.sqlDataAdapterUserObleRoPINMACList.UpdateCommand = this.sqlUpdateCommand5;
      // 
      // sqlSelectCommand10
      // 
      this.sqlSelectCommand10.CommandText = resources.GetString("sqlSelectCommand10.CommandText");
      this.sqlSelectCommand10.Connection = this.sqlConnection1;
      this.sqlSelectCommand10.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 4, "UserID")});
      // 
      // sqlInsertCommand5
      // 
      this.sqlInsertCommand5.CommandText = resources.GetString("sqlInsertCommand5.CommandText");
      this.sqlInsertCommand5.Connection = this.sqlConnection1;
      this.sqlInsertCommand5.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 0, "UserID"),
            new System.Data.SqlClient.SqlParameter("@IsAway", System.Data.SqlDbType.Bit, 0, "IsAway"),
            new System.Data.SqlClient.SqlParameter("@AwayText", System.Data.SqlDbType.NVarChar, 0, "AwayText"),
            new System.Data.SqlClient.SqlParameter("@ExpirationDate", System.Data.SqlDbType.DateTime, 0, "ExpirationDate"),
            new System.Data.SqlClient.SqlParameter("@DoNotDisturb", System.Data.SqlDbType.Bit, 0, "DoNotDisturb"),
            new System.Data.SqlClient.SqlParameter("@AppointmentText", System.Data.SqlDbType.NVarChar, 0, "AppointmentText"),
            new System.Data.SqlClient.SqlParameter("@AppointmentExpirationDate", System.Data.SqlDbType.DateTime, 0, "AppointmentExpirationDate"),
            new System.Data.SqlClient.SqlParameter("@ShowMeAwayFromFederatedAppointments", System.Data.SqlDbType.Bit, 0, "ShowMeAwayFromFederatedAppointments"),
            new System.Data.SqlClient.SqlParameter("@ShowFederatedAppointmentAsAwayText", System.Data.SqlDbType.Bit, 0, "ShowFederatedAppointmentAsAwayText")});
      // 
      // sqlUpdateCommand6
      // 
      this.sqlUpdateCommand6.CommandText = resources.GetString("sqlUpdateCommand6.CommandText");
      this.sqlUpdateCommand6.Connection = this.sqlConnection1;
      this.sqlUpdateCommand6.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 0, "UserID"),
            new System.Data.SqlClient.SqlParameter("@IsAway", System.Data.SqlDbType.Bit, 0, "IsAway"),
            new System.Data.SqlClient.SqlParameter("@AwayText", System.Data.SqlDbType.NVarChar, 0, "AwayText"),
            new System.Data.SqlClient.SqlParameter("@ExpirationDate", System.Data.SqlDbType.DateTime, 0, "ExpirationDate"),
            new System.Data.SqlClient.SqlParameter("@DoNotDisturb", System.Data.SqlDbType.Bit, 0, "DoNotDisturb"),
            new System.Data.SqlClient.SqlParameter("@AppointmentText", System.Data.SqlDbType.NVarChar, 0, "AppointmentText"),
            new System.Data.SqlClient.SqlParameter("@AppointmentExpirationDate", System.Data.SqlDbType.DateTime, 0, "AppointmentExpirationDate"),
            new System.Data.SqlClient.SqlParameter("@ShowMeAwayFromFederatedAppointments", System.Data.SqlDbType.Bit, 0, "ShowMeAwayFromFederatedAppointments"),
            new System.Data.SqlClient.SqlParameter("@ShowFederatedAppointmentAsAwayText", System.Data.SqlDbType.Bit, 0, "ShowFederatedAppointmentAsAwayText"),
            new System.Data.SqlClient.SqlParameter("@Original_UserID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "UserID", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_IsAway", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "IsAway", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_AwayText", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "AwayText", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_AwayText", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "AwayText", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_ExpirationDate", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "ExpirationDate", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_ExpirationDate", System.Data.SqlDbType.DateTime, 0, System.Data.ParameterDirection.Input, false, 0, 0, "ExpirationDate", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_DoNotDisturb", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "DoNotDisturb", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_AppointmentText", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "AppointmentText", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_AppointmentText", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "AppointmentText", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_AppointmentExpirationDate", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "AppointmentExpirationDate", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_AppointmentExpirationDate", System.Data.SqlDbType.DateTime, 0, System.Data.ParameterDirection.Input, false, 0, 0, "AppointmentExpirationDate", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_ShowMeAwayFromFederatedAppointments", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "ShowMeAwayFromFederatedAppointments", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_ShowFederatedAppointmentAsAwayText", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "ShowFederatedAppointmentAsAwayText", System.Data.DataRowVersion.Original, null)});
      // 
      // sqlDeleteCommand6
      // 
      this.sqlDeleteCommand6.CommandText = resources.GetString("sqlDeleteCommand6.CommandText");
      this.sqlDeleteCommand6.Connection = this.sqlConnection1;
      this.sqlDeleteCommand6.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@Original_UserID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "UserID", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_IsAway", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "IsAway", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_AwayText", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "AwayText", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_AwayText", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "AwayText", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_ExpirationDate", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "ExpirationDate", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_ExpirationDate", System.Data.SqlDbType.DateTime, 0, System.Data.ParameterDirection.Input, false, 0, 0, "ExpirationDate", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_DoNotDisturb", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "DoNotDisturb", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_AppointmentText", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "AppointmentText", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_AppointmentText", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "AppointmentText", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@IsNull_AppointmentExpirationDate", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "AppointmentExpirationDate", System.Data.DataRowVersion.Original, true, null, "", "", ""),
            new System.Data.SqlClient.SqlParameter("@Original_AppointmentExpirationDate", System.Data.SqlDbType.DateTime, 0, System.Data.ParameterDirection.Input, false, 0, 0, "AppointmentExpirationDate", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_ShowMeAwayFromFederatedAppointments", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "ShowMeAwayFromFederatedAppointments", System.Data.DataRowVersion.Original, null),
            new System.Data.SqlClient.SqlParameter("@Original_ShowFederatedAppointmentAsAwayText", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "ShowFederatedAppointmentAsAwayText", System.Data.DataRowVersion.Original, null)});
      // 
      // sqlDataAdapterUserPresenceData
      // 
      this.sqlDataAdapterUserPresenceData.DeleteCommand = this.sqlDeleteCommand6;
      this.sqlDataAdapterUserPresenceData.InsertCommand = this.sqlInsertCommand5;
      this.sqlDataAdapterUserPresenceData.SelectCommand = this.sqlSelectCommand10;
      this.sqlDataAdapterUserPresenceData.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
            new System.Data.Common.DataTableMapping("Table", "UserPresenceData", new System.Data.Common.DataColumnMapping[] {
                        new System.Data.Common.DataColumnMapping("UserID", "UserID"),
                        new System.Data.Common.DataColumnMapping("IsAway", "IsAway"),
                        new System.Data.Common.DataColumnMapping("AwayText", "AwayText"),
                        new System.Data.Common.DataColumnMapping("ExpirationDate", "ExpirationDate"),
                        new System.Data.Common.DataColumnMapping("DoNotDisturb", "DoNotDisturb"),
                        new System.Data.Common.DataColumnMapping("AppointmentText", "AppointmentText"),
                        new System.Data.Common.DataColumnMapping("AppointmentExpirationDate", "AppointmentExpirationDate"),
                        new System.Data.Common.DataColumnMapping("ShowMeAwayFromFederatedAppointments", "ShowMeAwayFromFederatedAppointments"),
                        new System.Data.Common.DataColumnMapping("ShowFederatedAppointmentAsAwayText", "ShowFederatedAppointmentAsAwayText")})});
      this.sqlDataAdapterUserPresenceData.UpdateCommand = this.sqlUpdateCommand6;
      // 
      // sqlCommandGetUserIDByShortName
      // 
      this.sqlCommandGetUserIDByShortName.CommandText = "SELECT        UserID\r\nFROM            Users\r\nWHERE        (ShortName = @shortname)";
      this.sqlCommandGetUserIDByShortName.Connection = this.sqlConnection1;
      this.sqlCommandGetUserIDByShortName.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@shortname", System.Data.SqlDbType.NVarChar, 8, "ShortName")});
      // 
      // sqlCommandGetLocationIDByUserID
      // 
      this.sqlCommandGetLocationIDByUserID.CommandText = "SELECT        LocationID\r\nFROM            Users\r\nWHERE        (UserID = @UserID)";
      this.sqlCommandGetLocationIDByUserID.Connection = this.sqlConnection1;
      this.sqlCommandGetLocationIDByUserID.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
            new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, 0, 0, "UserID", System.Data.DataRowVersion.Current, "100")});

    }
    #endregion


  }
}
