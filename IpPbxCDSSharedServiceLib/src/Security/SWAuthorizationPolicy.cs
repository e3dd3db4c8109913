/*
 * WCF authorization policy that only checks that the evaluation context holds at least one client
 * identity, and traces it. Evaluate first copies a "Principal" found in the incoming message
 * properties into the context. GetClientIdentity then reads the first entry of "Identities"; a
 * missing identity is traced as a warning and reported by returning false. It adds no claims of
 * its own.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Claims;
using System.IdentityModel.Policy;
using System.ServiceModel;
using System.Security.Principal;

using SWConfigDataSharedLib.Tracing;
using System.Linq;

namespace IpPbxCDSSharedServiceLib.Security
{
  class SWAuthorizationPolicy : IAuthorizationPolicy, IAuthorizationComponent
  {
    private static readonly STraceInfo ClassTrace = new STraceInfo(TraceModules.CTI, typeof(SWAuthorizationPolicy));
    private readonly Guid id;

    public SWAuthorizationPolicy()
    {
      // Each instance gets a fresh GUID as its Id, and its issuer is the system claim set.
      this.id = Guid.NewGuid();
      this.Issuer = ClaimSet.System;
    }

    /// <summary>
    /// Throws when "Identities" is absent, is not a List&lt;IIdentity&gt;, or is empty. When
    /// several identities are present, only the first is used.
    /// </summary>
    private IIdentity GetClientIdentity(EvaluationContext evaluationContext)
    {
      object obj;
      if (!evaluationContext.Properties.TryGetValue("Identities", out obj))
      {
        throw new Exception("No Identity found");
      }

      var identities = obj as List<IIdentity>;
      if (identities == null || identities.Count <= 0)
      {
        throw new Exception("No Identity found");
      }

      return identities[0];
    }

    #region IAuthorizationPolicy Members

    public bool Evaluate(EvaluationContext evaluationContext, ref object state)
    {
      if (OperationContext.Current.IncomingMessageProperties.ContainsKey("Principal"))
      {
        //we flowing from a secure channel (like http) to a not secure (like TCP/IP) -
        //the WCF TCP/IP wrappers for some reason don't transform the principal and identity correctly
        //so we do this manually here
        var inpot = OperationContext.Current.IncomingMessageProperties["Principal"] as System.Security.Principal.IPrincipal;

        if (inpot != null)
        {
          // Both keys are overwritten, which replaces any identities already in the context with
          // this principal's single identity.
          var lList = new List<IIdentity>();
          lList.Add(inpot.Identity);
          evaluationContext.Properties["Principal"] = inpot;
          evaluationContext.Properties["Identities"] = lList;    
        }
      }

      try
      {
        IIdentity clientIdentity = GetClientIdentity(evaluationContext);

        ClassTrace.TraceInfo("Evaluate", "ID: {0}", clientIdentity.Name);
        ClassTrace.TraceInfo("Evaluate", "ID Type: {0}", clientIdentity.GetType().Name);
        ClassTrace.TraceInfo("Evaluate", "IsAuthenticated: {0}", clientIdentity.IsAuthenticated);
      }
      catch (Exception e)
      {
        ClassTrace.TraceWarning("Evaluate", e.Message);
        return false;
      }
      return true;
    }

    public ClaimSet Issuer
    {
      get;
      private set;
    }

    #endregion

    #region IAuthorizationComponent Members

    public string Id
    {
      get
      {
        return this.id.ToString();
      }
    }

    #endregion
  }
}
