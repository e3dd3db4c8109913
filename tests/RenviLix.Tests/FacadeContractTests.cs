/*
 * Checks the SOAP facades in two ways. By reflection, it collects every service contract interface
 * in RenviLix.WebServices.Interfaces, leaves out callback contracts, finds the one facade class
 * implementing each, and scans the IL of every mapped method for the construction of
 * NotImplementedException. Over a channel through FacadeCaller, it hosts each facade, signs in as
 * a user with one role and then as one without roles, and calls the operations every facade
 * shares. The collection name keeps these tests serial with the other facade tests, which share
 * FacadeCaller's sign-in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using LanvaNex.Datamanager;
using RenviLix.WebServices;
using RenviLix.WebServices.Interfaces;
using SWConfigDataSharedLib.Exceptions;
using Xunit;

namespace RenviLix.Tests
{
    /// <summary>
    /// The SOAP facades as ConfigDataStoreService hosts them: every contract operation implemented, and the operations
    /// every facade shares (Ping, CheckVersion, GetCurrentUserID, HasRole) answering over a channel.
    /// </summary>
    [Collection("Facade callers")]
    public class FacadeContractTests
    {
        [Fact]
        public void EveryContractOperationIsImplementedByItsFacade()
        {
            Type[] types;
            try
            {
                // GetTypes throws when any type fails to load; e.Types then holds the loaded
                // types, with null in place of the others.
                types = typeof(CUserEnumImpl).Assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                // Mono lacks the base type of RenviLix's authentication managers; the facades load.
                types = e.Types.Where(t => t != null).ToArray();
            }
            Type[] contracts = types.Where(t => t.IsInterface && t.Namespace == "RenviLix.WebServices.Interfaces"
                && t.GetCustomAttributes(typeof(ServiceContractAttribute), false).Length > 0).ToArray();
            // Callback contracts named by a ServiceContract's CallbackContract are implemented by
            // clients, not by facades, so they are left out below.
            HashSet<Type> callbacks = new HashSet<Type>(contracts.Select(c => ((ServiceContractAttribute)c.GetCustomAttributes(typeof(ServiceContractAttribute), false)[0]).CallbackContract).Where(c => c != null));

            List<string> missing = new List<string>();
            int operations = 0;
            foreach (Type contract in contracts.Where(c => !callbacks.Contains(c)))
            {
                // Exactly one concrete class in RenviLix.WebServices must implement the contract;
                // zero or several are reported as a problem and not checked.
                Type[] facades = types.Where(t => t.IsClass && !t.IsAbstract && t.Namespace == "RenviLix.WebServices" && contract.IsAssignableFrom(t)).ToArray();
                if (facades.Length != 1)
                {
                    missing.Add(contract.Name + " has " + facades.Length + " facades");
                    continue;
                }
                // The map pairs each interface method with the facade method that implements it,
                // index for index.
                InterfaceMapping map = facades[0].GetInterfaceMap(contract);
                for (int i = 0; i < map.InterfaceMethods.Length; i++)
                {
                    operations++;
                    if (ThrowsNotImplemented(map.TargetMethods[i]))
                    {
                        missing.Add(facades[0].Name + "." + map.InterfaceMethods[i].Name);
                    }
                }
            }

            // These counts fix the shape of the service: adding or removing a contract or callback
            // contract changes them, and the last check fails if the scan sees 1100 operations or
            // fewer.
            Assert.Equal(31, contracts.Length);
            Assert.Equal(new[] { typeof(IFaxFacadeCallback) }, callbacks.ToArray());
            Assert.True(operations > 1100, operations + " operations");
            // The message lists every contract without exactly one facade and every operation that
            // throws NotImplementedException.
            Assert.True(missing.Count == 0, string.Join(", ", missing));
        }

        /// <summary>True when the method's own code creates a NotImplementedException.</summary>
        private static bool ThrowsNotImplemented(MethodInfo method)
        {
            MethodBody body = method.GetMethodBody();
            // A method with no IL body counts as not implemented.
            if (body == null)
            {
                return true;
            }
            byte[] code = body.GetILAsByteArray();
            // Every 0x73 byte is treated as a possible newobj; the bound i + 4 < length makes sure
            // the four bytes of its token follow.
            for (int i = 0; i + 4 < code.Length; i++)
            {
                // newobj <constructor token>
                if (code[i] != 0x73)
                {
                    continue;
                }
                try
                {
                    // The four bytes are read as a little-endian int, the constructor's metadata
                    // token. A 0x73 that is really part of another operand gives a bad token,
                    // ResolveMethod throws ArgumentException, and the scan goes on.
                    MethodBase constructor = method.Module.ResolveMethod(BitConverter.ToInt32(code, i + 1));
                    if (constructor.DeclaringType == typeof(NotImplementedException))
                    {
                        return true;
                    }
                }
                catch (ArgumentException)
                {
                }
            }
            return false;
        }

        /// <summary>
        /// Each facade ConfigDataStoreService hosts with the role its GetCurrentUserID asks for: Ping and CheckVersion
        /// answer a client of a supported version and CheckVersion refuses an unknown one;
        /// GetCurrentUserID gives the caller's user id; HasRole tells whether the caller holds a
        /// role; a caller without the role is refused.
        /// </summary>
        [Theory]
        [InlineData(typeof(CAccessProfileEnumImpl), BuildInRoles.LICENSECONNECTOR_SERVICE)]
        [InlineData(typeof(CAdminFacadeImpl), BuildInRoles.Employee_Administrator)]
        [InlineData(typeof(CDcfFacadeImpl), BuildInRoles.RoleAuthenticatedUser)]
        [InlineData(typeof(CEditablePhonebookEnumImpl), BuildInRoles.ServerLogin)]
        [InlineData(typeof(CFaxAdminFacadeImpl), BuildInRoles.ServerLogin)]
        [InlineData(typeof(CFaxClientFacadeImpl), BuildInRoles.IpPbxUsers)]
        [InlineData(typeof(CFaxJobEnumImpl), BuildInRoles.EverybodyRole)]
        [InlineData(typeof(CFaxPrinterGatewayFacadeImpl), BuildInRoles.IpPbxUsers)]
        [InlineData(typeof(CFaxServerConfigEnumImpl), BuildInRoles.PrivilegeFaxServerTerminal)]
        [InlineData(typeof(CFaxServerFacadeImpl), BuildInRoles.XCFPhoneServices)]
        [InlineData(typeof(CFeatureProfileEnumImpl), BuildInRoles.User)]
        [InlineData(typeof(CFilesFacadeImpl), BuildInRoles.Administrator)]
        [InlineData(typeof(CFirmwareEnumImpl), BuildInRoles.Maintenance)]
        [InlineData(typeof(CGlobalConfigEnumImpl), BuildInRoles.GeneralUserLogin)]
        [InlineData(typeof(CGroupEnumImpl), BuildInRoles.Normal_Users)]
        [InlineData(typeof(CInternalNumberEnumImpl), BuildInRoles.IpPbxUser)]
        [InlineData(typeof(CIppbxServerFacadeImpl), BuildInRoles.PhoneClient)]
        [InlineData(typeof(CLocationEnumImpl), BuildInRoles.UserView)]
        [InlineData(typeof(CPhoneClientFacadeImpl), BuildInRoles.User)]
        [InlineData(typeof(CPortBundleEnumImpl), BuildInRoles.AdminClientUser)]
        [InlineData(typeof(CPortManagerFacadeImpl), BuildInRoles.AUTHENTICATED_USERS)]
        [InlineData(typeof(CPublicNumberEnumImpl), BuildInRoles.User)]
        [InlineData(typeof(CReportingFacadeImpl), BuildInRoles.Sales)]
        [InlineData(typeof(CRoleEnumImpl), BuildInRoles.SWSLogin)]
        [InlineData(typeof(CUserEnumImpl), BuildInRoles.ReadUserAll)]
        [InlineData(typeof(CUserPhoneBookEnumImpl), BuildInRoles.CDSPhoneClients_User)]
        public void CommonOperationsAnswerTheCallerOfTheirRole(Type facade, BuildInRoles role)
        {
            using (IHostedFacade hosted = FacadeCaller.Host(facade))
            {
                // User 7 holding only the facade's role; this sign-in holds for the calls below
                // until the next SignIn.
                FacadeCaller.SignIn(FacadeCaller.User("alice", 7, role));
                hosted.Invoke("Ping", FacadeCaller.ClientVersion);
                hosted.Invoke("CheckVersion", FacadeCaller.ClientVersion);
                // A version the service does not support causes a fault, and the fault message
                // names that version.
                Assert.Contains("9.9.9.9", FacadeCaller.Fault(() => hosted.Invoke("CheckVersion", "9.9.9.9")).Message);
                Assert.Equal(7, hosted.Invoke("GetCurrentUserID", FacadeCaller.ClientVersion));
                Assert.Equal(true, hosted.Invoke("HasRole", FacadeCaller.ClientVersion, role));

                // Without roles, HasRole still answers, with false, but GetCurrentUserID is
                // refused.
                FacadeCaller.SignIn(FacadeCaller.WithoutRoles("nobody", 9));
                Assert.Equal(false, hosted.Invoke("HasRole", FacadeCaller.ClientVersion, role));
                FacadeCaller.AssertRefused(FacadeCaller.Fault(() => hosted.Invoke("GetCurrentUserID", FacadeCaller.ClientVersion)));
            }
        }
    }
}
