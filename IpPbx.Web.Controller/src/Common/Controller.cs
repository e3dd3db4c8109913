/*
 * Holds the connection string for a controller, builds Entity Framework contexts on it, and turns
 * persistence exceptions into UserDbException. CreateContext opens a new context with change
 * detection and lazy loading on, and routes its SQL to the class trace at Verbose level.
 * HandleException takes a caught exception and either throws a validation error or returns the
 * exception the caller should throw.
 */
using System;
using System.Data.Entity.Infrastructure;
using SWConfigDataSharedLib.Tracing;
using IpPbx.Web.Controller.Context;
using System.Data.Entity.Validation;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using SWConfigDataSharedLib.Exceptions;

namespace IpPbx.Web.Controller.Common
{
    public class Controller
    {
        /// <summary>
        /// Static, so every controller instance shares one trace; its switch level decides in
        /// CreateContext whether SQL is logged.
        /// </summary>
        private static STraceInfo classTrace = new STraceInfo((TraceModules)53, typeof(Controller));

        protected string ConnectionString { get; set; }

        /// <summary>
        /// Chains to the other constructor with null, so the connection string comes from
        /// ConnectionManager.
        /// </summary>
        protected Controller()
            : this(null)
        {
        }

        protected Controller(string connectionString)
        {
            // An empty string is treated like null, so passing "" also falls back to
            // ConnectionManager.ConnectionString.
            if (string.IsNullOrEmpty(connectionString))
            {
                this.ConnectionString = ConnectionManager.ConnectionString;
            }
            else
            {
                this.ConnectionString = connectionString;
            }
        }

        /// <summary>
        /// Static with a single string parameter, so it can be assigned as the context's
        /// Database.Log delegate and receive each piece of SQL text the context writes.
        /// </summary>
        private static void LogSql(string text)
        {
            classTrace.TraceInfo(nameof(LogSql), text);
        }

        /// <summary>
        /// Writes the exception message, then one "Property: message" line per failing entity. Only
        /// the first validation error of each entity is listed, and any further errors on that
        /// entity are dropped.
        /// </summary>
        private void ListValidationErrors(ref StringBuilder sb, DbEntityValidationException ex)
        {
            sb.AppendLine(ex.Message);
            if (ex.EntityValidationErrors != null)
            {
                foreach (var ev in ex.EntityValidationErrors)
                {
                    sb.AppendLine(String.Format("{0}: {1}",
                        ev.ValidationErrors.FirstOrDefault().PropertyName,
                        ev.ValidationErrors.FirstOrDefault().ErrorMessage));
                }
            }
        }

        /// <summary>
        /// Validation errors are thrown as a UserDbException here and not returned. For other
        /// errors the first SqlException in the inner chain is wrapped and returned; with none, the
        /// original exception is returned for the caller to throw.
        /// </summary>
        protected Exception HandleException(Exception ex)
        {
            if (ex is DbEntityValidationException)
            {
                StringBuilder sb = new StringBuilder();
                // After the is test this cast always succeeds, so the list is always built.
                DbEntityValidationException cex = ex as DbEntityValidationException;
                if (cex != null)
                {
                    ListValidationErrors(ref sb, cex);
                }
                throw new UserDbException(UserDbException.Err.ValidationError, sb.ToString());
            }
            // The walk only tests inner exceptions, so an SqlException passed in directly comes
            // back unwrapped from the last return. For DbUpdateException → UpdateException →
            // SqlException, the loop steps twice and wraps that SqlException; the first
            // SqlException found wins.
            Exception inner = ex;
            while (inner.InnerException != null)
            {
                inner = inner.InnerException;
                if (inner is SqlException)
                {
                    return new UserDbException((SqlException) inner);
                }
            }
            // No SqlException anywhere in the chain.
            return ex;
        }

        /// <summary>
        /// Each call returns a new context that the caller owns and disposes. It is virtual, so a
        /// derived controller can supply its own context.
        /// </summary>
        internal virtual IPbxUserContext CreateContext()
        {
            var context = new IPbxUserContext(this.ConnectionString);
            // Lazy loading lets virtual navigation collections, such as
            // ForwardingEntity.ParallelCalls, load on first access while the context is still
            // open.
            context.Configuration.AutoDetectChangesEnabled = true;
            context.Configuration.LazyLoadingEnabled = true;
            if (classTrace.TraceSwitch.Level == System.Diagnostics.TraceLevel.Verbose)
            {
                // SQL is logged only at Verbose level, to keep per-query tracing cost out of
                // normal runs.
                context.Database.Log = LogSql;
            }
            return context;
        }
    }
}
