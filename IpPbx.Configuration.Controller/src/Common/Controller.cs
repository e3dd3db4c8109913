/*
 * Base class for controllers that reach the configuration database through Entity Framework
 * contexts. The constructor fixes a connection string, falling back to the shared
 * ConnectionManager value when none is given. Each Create…Context method wraps a new connection
 * built from that string in a new context. When this class's trace switch is Verbose, it also
 * routes the generated SQL to the trace. HandleException converts data-layer failures into
 * UserDbException where it can recognise them.
 */
using System;
using SWConfigDataSharedLib.Exceptions;
using System.Data.SqlClient;
using SWConfigDataSharedLib.Tracing;
using System.Diagnostics;
using System.Data.Entity;
using System.Text;
using System.Data.Entity.Validation;
using System.Linq;

namespace IpPbx.Configuration.Controller.Common
{
  public class Controller
  {
    /// <summary>
    /// Trace source shared by all instances; its switch level decides whether the contexts created
    /// below log their SQL.
    /// </summary>
    static STraceInfo classTrace = new STraceInfo(TraceModules.CONFIGURATION_SERVICE, typeof( Controller));

    protected string ConnectionString
    {
      get;
      set;
    }

    protected Controller() : this(null)
    { }

    protected Controller( string connectionString)
    {
      // Null and empty strings both select the shared configured string, so a subclass passing ""
      // reaches the default database.
      if (string.IsNullOrEmpty(connectionString))
      {
        this.ConnectionString = ConnectionManager.ConnectionString;
        return;
      }
      this.ConnectionString = connectionString;
    }

    /// <summary>
    /// Virtual so subclasses can supply a different context; every call builds a fresh connection
    /// and context from ConnectionString.
    /// </summary>
    protected virtual IpPbxContext CreateContext() 
    {
      IpPbxContext context = new IpPbxContext(ConnectionManager.CreateDbConnection(ConnectionString));
      context.Configuration.AutoDetectChangesEnabled = true;
      context.Configuration.LazyLoadingEnabled = true;
      // Log all SQL calls
      if (classTrace.TraceSwitch.Level == TraceLevel.Verbose)
        context.Database.Log = LogSql;

      return context;
      

     }
    protected virtual UserProfileContext CreateUserProfileContext()
     {
       UserProfileContext context = new UserProfileContext(ConnectionManager.CreateDbConnection(ConnectionString));
       context.Configuration.AutoDetectChangesEnabled = true;
       context.Configuration.LazyLoadingEnabled = true;
       if (classTrace.TraceSwitch.Level == TraceLevel.Verbose)
          context.Database.Log = LogSql;

       return context;
      
    }

    protected virtual UserViewContext CreateUserViewContext()
    {
      UserViewContext context = new UserViewContext( ConnectionManager.CreateDbConnection(ConnectionString));
      // Automatic change detection is off for this context alone, so edits to tracked entities are
      // only seen if changes are detected explicitly.
      context.Configuration.AutoDetectChangesEnabled = false;
      context.Configuration.LazyLoadingEnabled = true;
      if (classTrace.TraceSwitch.Level == TraceLevel.Verbose)
        context.Database.Log = LogSql;

      return context;
     }

    protected virtual ScaleUnitContext CreateScaleUnitContext()
     {
       ScaleUnitContext context = new ScaleUnitContext(ConnectionManager.CreateDbConnection(ConnectionString));
       context.Configuration.AutoDetectChangesEnabled = true;
       context.Configuration.LazyLoadingEnabled = true;
       if (classTrace.TraceSwitch.Level == TraceLevel.Verbose)
          context.Database.Log = LogSql;

       return context;
     }


   

    static void  LogSql( string text)
    {
      classTrace.TraceInfo( "LogSql", text);
    }

    /// <summary>
    /// Writes the exception message, then one line per failing entity showing only its first
    /// property error, formatted as "PropertyName: message".
    /// </summary>
    void ListValidationErrors(ref StringBuilder sb, DbEntityValidationException ex)
    {
      sb.AppendLine(ex.Message);
      if (ex.EntityValidationErrors != null)
        foreach (DbEntityValidationResult error in ex.EntityValidationErrors)
        {
          sb.AppendLine(string.Format("{0}: {1}", new object[] { error.ValidationErrors.FirstOrDefault<DbValidationError>().PropertyName, error.ValidationErrors.FirstOrDefault<DbValidationError>().ErrorMessage }));
        }
    }

    /// <summary>
    /// Validation failures do not return: they are thrown at once as a VALIDATION_ERROR
    /// UserDbException carrying the listed errors. For other exceptions, the method returns rather
    /// than throws, leaving the caller to decide whether to throw the result.
    /// </summary>
    protected Exception HandleException(Exception ex)
    {
      if (ex is DbEntityValidationException)
      {
        StringBuilder validationErrors = new StringBuilder();
        DbEntityValidationException dbEx = ex as DbEntityValidationException;
        if (dbEx != null)
          this.ListValidationErrors( ref validationErrors, dbEx);
        throw new UserDbException(UserDbException.Err.VALIDATION_ERROR, validationErrors.ToString());
      }
      // Walks the inner-exception chain, checking only inner exceptions for SqlException. For A →
      // B(SqlException), it wraps B at the first step. For A → B → C with no SqlException, it
      // returns C. A lone exception comes back unchanged.
      while (ex != null)
      {
        Exception innerException;
        innerException = ex.InnerException;
        if (innerException is SqlException)
        {
          return new UserDbException(innerException as SqlException);
        }
        if (ex.InnerException != null)
        {
          ex = ex.InnerException;
          continue;
        }
        break;
      }
      return ex;
    }
   }
}
