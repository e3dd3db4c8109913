// Test helper: the configuration store's contracts on loopback net.tcp without security, as the client
// library reaches ConfigDataStoreService's (net.tcp://host:port/ConfigDatastore/CXxxImpl). ConfigDataStoreService's implementations end at
// SQL Server, which can't be had here: this one keeps users, numbers and the rest in memory. One
// service type (built at run time) implements every contract, as Mono shares a port only between the
// endpoints of one host (with one binding); each operation calls the handler a test gives for "IContract.operation".
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Reflection.Emit;
using System.ServiceModel;
using System.Text.RegularExpressions;
using RenviLix.Transport;
using RenviLix.Transport.GlobalConfig;
using RenviLix.Transport.Groups;
using RenviLix.Transport.Locations;
using RenviLix.Transport.Users;
using RenviLix.WebServices.Interfaces;
using SWConfigDataClientLib;
using TNumbers = RenviLix.Transport.InternalNumbers.TInternalNumberEnum;

namespace DirectoryHelper.Tests
{
    /// <summary>
    /// Tests use a Store in this order: the constructor resets the handler table, installs the
    /// default operations and opens one host on a free loopback port with an endpoint per contract.
    /// Tests then seed Users or GlobalConfig, override operations with On, run the client library
    /// through LibManager, and inspect Users, Numbers, Files and Calls. Dispose releases the port
    /// and the pooled connections.
    /// </summary>
    public sealed class Store : IDisposable
    {
        /// <summary>
        /// Each contract gets one endpoint, and BuildService implements these contracts together
        /// with every interface they inherit.
        /// </summary>
        private static readonly Type[] s_Contracts =
        {
            typeof(IUserEnum), typeof(ILocationEnum), typeof(IGroupEnum), typeof(IGlobalConfigEnum), typeof(IAdminFacade),
            typeof(IInternalNumberEnum), typeof(IPublicNumberEnum), typeof(IPhoneClientFacade), typeof(IFilesFacade), typeof(IFaxClientFacade),
        };
        /// <summary>
        /// Static initializers run in textual order, so s_Contracts is already filled when
        /// BuildService reads it.
        /// </summary>
        private static readonly Type s_Service = BuildService();
        /// <summary>
        /// This table is static because the emitted service calls Dispatch without any Store
        /// instance. Each Store constructor replaces it, so the handlers, and the instance state
        /// they capture, belong to the Store created last.
        /// </summary>
        private static Dictionary<string, Func<object[], object>> s_Handlers;

        /// <summary>
        /// This host is opened in the constructor and aborted in Dispose.
        /// </summary>
        private readonly ServiceHost m_Host;

        /// <summary>The store's users by id; written by IUserEnum.updateEnum.</summary>
        public readonly Dictionary<int, TUserEnum.TUserEntry> Users = new Dictionary<int, TUserEnum.TUserEntry>();
        /// <summary>The internal numbers by id (with their public numbers), as the users' updates add them.</summary>
        public readonly Dictionary<int, TNumbers.TInternalNumberEntry> Numbers = new Dictionary<int, TNumbers.TInternalNumberEntry>();
        /// <summary>The files added, by "name of userID".</summary>
        public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
        /// <summary>Every call that writes, as "operation: arguments".</summary>
        public readonly List<string> Calls = new List<string>();
        public readonly TGlobalConfigEnum.TGlobalConfigEntry GlobalConfig = new TGlobalConfigEnum.TGlobalConfigEntry();
        /// <summary>
        /// Users and internal numbers draw ids from this one counter, so within a Store they never
        /// share an id; the first AddUser gets 100.
        /// </summary>
        private int m_NextID = 100;

        public Store()
        {
            // The table is replaced before the defaults go in, so no handler from an earlier Store
            // survives.
            s_Handlers = new Dictionary<string, Func<object[], object>>();
            // Every _Is_Null flag is set first, then each field given a value below has its own
            // flag cleared.
            TransportNull(GlobalConfig);
            GlobalConfig.m_DefaultVoiceMailFile = "Welcome.wav";
            GlobalConfig.m_DefaultVoiceMailFile_Is_Null = false;
            GlobalConfig.m_DefaultInitialPasswordExpiration = 1;
            // The defaults are installed before the host opens, so no call can arrive before its
            // handler exists.
            StandardOperations();

            // Binding to port 0 lets the system pick a free port; the probe is stopped so the host
            // can take that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            m_Host = new ServiceHost(s_Service);
            // One binding for all: Mono's endpoints share a port only when they share the binding.
            NetTcpBinding binding = new NetTcpBinding(SecurityMode.None) { MaxReceivedMessageSize = int.MaxValue };
            // The chained assignment sets both quotas, so long strings and large byte arrays such
            // as file contents are accepted.
            binding.ReaderQuotas.MaxStringContentLength = binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            foreach (Type contract in s_Contracts)
            {
                m_Host.AddServiceEndpoint(contract, binding, string.Format("net.tcp://127.0.0.1:{0}/ConfigDatastore/C{1}Impl", port, contract.Name.Substring(1)));
            }
            // With fault details included, the NotSupportedException from Dispatch for an
            // unanswered operation reaches the client with its message.
            ServiceBehaviorAttribute behavior = m_Host.Description.Behaviors.Find<ServiceBehaviorAttribute>();
            behavior.IncludeExceptionDetailInFaults = true;
            // The operations run on WCF's threads, not on the test's (a Windows Forms thread while a form is open).
            behavior.UseSynchronizationContext = false;
            // Each proxy keeps its session open: more than the default ten.
            m_Host.Description.Behaviors.Add(new System.ServiceModel.Description.ServiceThrottlingBehavior { MaxConcurrentSessions = 1000, MaxConcurrentInstances = 1000 });
            // Endpoints and behaviours are all added before Open, because the host reads its
            // description when it opens.
            m_Host.Open();
            // The client is given only host and port, with anonymous net.tcp, which matches the
            // unsecured binding above.
            LibManager = new LibManager
            {
                WSBaseUrl = "127.0.0.1:" + port,
                AuthenticationMode = SProxyObject.AuthenticationMode.Anonymous,
                BaseProtocol = SProxyObject.BaseProtocol.NetTCP,
            };
        }

        public LibManager LibManager { get; private set; }

        /// <summary>Answers the operation "IContract.operation" with <paramref name="handler"/> (arguments in, ref arguments back).</summary>
        public void On(string operation, Func<object[], object> handler)
        {
            // A later call for the same key replaces the earlier handler, which is how a test
            // overrides a default.
            s_Handlers[operation] = handler;
        }

        public void AddUser(string name, int locationID = 1)
        {
            TUserEnum.TUserEntry user = new TUserEnum.TUserEntry();
            TransportNull(user);
            // A fresh non-empty DataRowId makes IUserEnum.updateEnum treat this user as an
            // existing one, not a new one.
            user.m_UserID = m_NextID++;
            user.m_DataRowId = Guid.NewGuid();
            user.m_Name = name;
            user.m_Name_Is_Null = false;
            user.m_LocationID = locationID;
            user.m_LocationID_Is_Null = false;
            Users[user.m_UserID] = user;
        }

        /// <summary>One location (Berlin, id 1), no everyone group, the value lists and the new users' default profiles.</summary>
        private void StandardOperations()
        {
            // Location id 1 is also AddUser's default locationID, so seeded users belong to this
            // single location.
            On("ILocationEnum.getEnumAll", a => new TLocationEnum
            {
                LocationsEntries = new[] { new TLocationEnum.TLocationEntry { m_DataRowId = Guid.NewGuid(), m_LocationID = 1, m_Name = "Berlin", m_CountryCode = "49", m_AreaCode = "30", m_DefaultPublicAccessPrefix = "0" } },
                LocationsDeletedEntries = new TLocationEnum.TLocationEntry[0],
            });
            On("IGroupEnum.getEnumIsEveryoneGroups", a => new TGroupEnum { GroupsEntries = new TGroupEnum.TGroupEntry[0], GroupsDeletedEntries = new TGroupEnum.TGroupEntry[0] });
            On("IUserEnum.getValueLists", a => new[]
            {
                new TValueList { Name = "ProfileID", valueList = new[] { new TValueEntry { Value = 1, Text = "Standard" }, new TValueEntry { Value = 2, Text = "International" } } },
                new TValueList { Name = "FeatureProfileID", valueList = new[] { new TValueEntry { Value = 5, Text = "Basic" }, new TValueEntry { Value = 6, Text = "Office" } } },
            });
            // The handler reads the item name from the third argument and returns null for any
            // name it does not know.
            On("IGlobalConfigEnum.ReadGlobalConfigItem", a =>
            {
                switch ((string)a[2])
                {
                    case "DefaultAdminProfile": return 3;
                    case "DefaultFeatureProfile": return 5;
                    case "DefaultCallAccessProfile": return 1;
                    default: return null;
                }
            });
            // The live GlobalConfig object is returned, so a test's changes made after
            // construction show up on the next call.
            On("IGlobalConfigEnum.getEnum", a => new TGlobalConfigEnum { GlobalConfigEntries = new[] { GlobalConfig }, GlobalConfigDeletedEntries = new TGlobalConfigEnum.TGlobalConfigEntry[0] });
            On("IUserEnum.getEnumByNameFilter", a =>
            {
                // The filter uses % as a wildcard. Regex.Escape leaves % alone, so it can be
                // replaced afterwards: "te%" becomes ^te.*$, which matches "Test001" regardless of
                // case.
                Regex like = new Regex("^" + Regex.Escape((string)a[3]).Replace("%", ".*") + "$", RegexOptions.IgnoreCase);
                return UserEnum(Users.Values.Where(u => like.IsMatch(u.m_Name)).OrderBy(u => u.m_Name));
            });
            // Arguments come in as boxed values, so the id in the fourth slot is unboxed with a
            // cast.
            On("IUserEnum.getEnumUserIDFilter", a => UserEnum(Users.Values.Where(u => u.m_UserID == (int)a[3])));
            On("IUserEnum.getEnumByLocationFilter", a => UserEnum(Users.Values.Where(u => u.m_LocationID == (int)a[3])));
            On("IUserEnum.updateEnum", a =>
            {
                TUserEnum users = (TUserEnum)a[0];
                // Deleted entries are removed by id and logged by name.
                foreach (TUserEnum.TUserEntry deleted in users.UsersDeletedEntries)
                {
                    Calls.Add("delete user: " + deleted.m_Name);
                    Users.Remove(deleted.m_UserID);
                }
                foreach (TUserEnum.TUserEntry user in users.UsersEntries)
                {
                    // An empty DataRowId marks a new user, which gets a row id and the next
                    // counter id. An existing user keeps its id, and the entry that was sent
                    // replaces the stored one whole.
                    if (user.m_DataRowId == Guid.Empty)
                    {
                        user.m_DataRowId = Guid.NewGuid();
                        user.m_UserID = m_NextID++;
                        Calls.Add("add user: " + user.m_Name);
                    }
                    // A user with no internal number enum adds no numbers.
                    foreach (var number in user.m_TInternalNumberEnum == null ? new RenviLix.Transport.Users.TInternalNumberEnum.TInternalNumberEntry[0] : user.m_TInternalNumberEnum.InternalNumbersEntries)
                    {
                        // Number id 0 marks a new number. The user's id is assigned before this
                        // loop, so the owner id is already known. Numbers gets only the id, the
                        // digits and a row id, with no public numbers until
                        // IInternalNumberEnum.updateEnum stores a full entry.
                        if (number.m_InternalNumberID == 0)
                        {
                            number.m_InternalNumberID = m_NextID++;
                            number.m_UserID = user.m_UserID;
                            Numbers[number.m_InternalNumberID] = new TNumbers.TInternalNumberEntry { m_DataRowId = Guid.NewGuid(), m_InternalNumberID = number.m_InternalNumberID, m_Number = number.m_Number };
                        }
                    }
                    // The object that was sent is stored, together with the ids assigned above.
                    Users[user.m_UserID] = user;
                }
                return null;
            });
            On("IUserEnum.SetSipCredentials", a => Record("SetSipCredentials", a));
            On("IFaxClientFacade.SetLocalSettings", a =>
            {
                var fax = (RenviLix.Transport.FaxClient.TFaxClientLocalConfigEnum.TFaxClientLocalConfigEntry)a[1];
                return Record("SetLocalSettings", a[0], fax.m_StationID, fax.m_Company, fax.m_Email, fax.m_Phone, fax.m_Fax);
            });
            // The emitted method copies by-ref slots of the argument array back after Dispatch, so
            // writing into slots 14 and 15 hands those values to the caller.
            On("IFilesFacade.AddFileEx", a =>
            {
                a[14] = Guid.NewGuid();
                a[15] = DateTime.Now;
                // The file's bytes are kept under a key built from its first and fourth arguments.
                Files[(string)a[0] + " of " + a[3]] = (byte[])a[11];
                return Record("AddFileEx", a[0], a[2], a[3]);
            });
            // The returned entry carries only the asked file id.
            On("IFilesFacade.GetFileListByFileID", a => new RenviLix.Transport.Files.TFileListEnum.TFileListEntry { m_FileID = (Guid)a[0] });
            On("IPhoneClientFacade.SetUserMINs", a => Record("SetUserMINs", a[0], string.Join(",", (string[])a[1])));
            // An unknown id gives an empty entries array rather than null.
            On("IInternalNumberEnum.getEnumByID", a => new TNumbers
            {
                InternalNumbersEntries = Numbers.Values.Where(n => n.m_InternalNumberID == (int)a[0]).ToArray(),
                InternalNumbersDeletedEntries = new TNumbers.TInternalNumberEntry[0],
            });
            // Whole entries are replaced by id; this is how public numbers reach Numbers for
            // PublicNumbersOf.
            On("IInternalNumberEnum.updateEnum", a =>
            {
                foreach (TNumbers.TInternalNumberEntry number in ((TNumbers)a[0]).InternalNumbersEntries)
                {
                    Numbers[number.m_InternalNumberID] = number;
                }
                return null;
            });
        }

        /// <summary>The public numbers of the internal number <paramref name="number"/>.</summary>
        public string[] PublicNumbersOf(string number)
        {
            // Entries without a public number enum are skipped, and every internal entry with that
            // number contributes its public numbers.
            return Numbers.Values.Where(n => n.m_Number == number && n.m_TPublicNumberEnum != null)
                .SelectMany(n => n.m_TPublicNumberEnum.PublicNumbersEntries.Select(p => p.m_Number)).ToArray();
        }

        /// <summary>
        /// Record returns null so that a handler for a void operation can be written as a single
        /// expression.
        /// </summary>
        private object Record(string operation, params object[] args)
        {
            Calls.Add(operation + ": " + string.Join(", ", args));
            return null;
        }

        /// <summary>
        /// Wraps the given users with an empty deleted list, as every query handler here answers.
        /// </summary>
        private static TUserEnum UserEnum(IEnumerable<TUserEnum.TUserEntry> users)
        {
            return new TUserEnum { UsersEntries = users.ToArray(), UsersDeletedEntries = new TUserEnum.TUserEntry[0] };
        }

        /// <summary>Sets every m_X_Is_Null flag of a transport entry.</summary>
        internal static void TransportNull(object entry)
        {
            // GetFields returns only public fields, so this touches only public bool fields whose
            // names end in _Is_Null.
            foreach (FieldInfo field in entry.GetType().GetFields().Where(f => f.FieldType == typeof(bool) && f.Name.EndsWith("_Is_Null")))
            {
                field.SetValue(entry, true);
            }
        }

        /// <summary>
        /// Dispatch is public because the service type emitted into another assembly calls it. The
        /// operation key has the form "IContract.operation".
        /// </summary>
        public static object Dispatch(string operation, object[] args)
        {
            Func<object[], object> handler;
            if (!s_Handlers.TryGetValue(operation, out handler))
            {
                throw new NotSupportedException("The stand-in store does not answer " + operation);
            }
            // Whatever the handler puts into args stays in the array that the emitted method reads
            // its by-ref values back from.
            return handler(args);
        }

        public void Dispose()
        {
            // The client's pooled connections are cleared first, and then the host is torn down
            // without waiting for open sessions.
            LibManager.ClearPool();
            m_Host.Abort();
        }

        /// <summary>A service type implementing every contract: each operation hands its arguments to Dispatch.</summary>
        private static Type BuildService()
        {
            // The assembly exists only in memory, for this process.
            AssemblyBuilder assembly = AssemblyBuilder.DefineDynamicAssembly(new AssemblyName("StandInStore"), AssemblyBuilderAccess.Run);
            TypeBuilder type = assembly.DefineDynamicModule("StandInStore").DefineType("StandInStore", TypeAttributes.Public | TypeAttributes.Class);
            MethodInfo dispatch = typeof(Store).GetMethod("Dispatch");
            // An interface's GetMethods omits its inherited methods, so each base interface is
            // implemented in its own right. Distinct keeps a shared base from being implemented
            // twice.
            foreach (Type contract in s_Contracts.SelectMany(c => new[] { c }.Concat(c.GetInterfaces())).Distinct())
            {
                type.AddInterfaceImplementation(contract);
                foreach (MethodInfo method in contract.GetMethods())
                {
                    ParameterInfo[] parameters = method.GetParameters();
                    // A private, virtual, final, new-slot method bound by DefineMethodOverride
                    // forms an explicit implementation. The backtick and parameter count keep
                    // overloads that differ in arity apart inside the type.
                    MethodBuilder body = type.DefineMethod(contract.Name + "." + method.Name + "`" + parameters.Length,
                        MethodAttributes.Private | MethodAttributes.Virtual | MethodAttributes.Final | MethodAttributes.HideBySig | MethodAttributes.NewSlot,
                        method.ReturnType, parameters.Select(p => p.ParameterType).ToArray());
                    ILGenerator il = body.GetILGenerator();
                    // All arguments are copied into one object array, in parameter order.
                    LocalBuilder args = il.DeclareLocal(typeof(object[]));
                    il.Emit(OpCodes.Ldc_I4, parameters.Length);
                    il.Emit(OpCodes.Newarr, typeof(object));
                    il.Emit(OpCodes.Stloc, args);
                    for (int i = 0; i < parameters.Length; i++)
                    {
                        Type parameter = parameters[i].ParameterType;
                        // For a ref or out parameter, value is the type the reference points to.
                        Type value = parameter.IsByRef ? parameter.GetElementType() : parameter;
                        il.Emit(OpCodes.Ldloc, args);
                        il.Emit(OpCodes.Ldc_I4, i);
                        // Argument 0 is this, so parameter i is argument i + 1.
                        il.Emit(OpCodes.Ldarg, i + 1);
                        if (parameter.IsByRef)
                        {
                            // A by-ref argument is a pointer, so the value it points to is loaded
                            // before it is stored in the array.
                            il.Emit(OpCodes.Ldobj, value);
                        }
                        if (value.IsValueType)
                        {
                            // Value types are boxed so that they fit the object array.
                            il.Emit(OpCodes.Box, value);
                        }
                        il.Emit(OpCodes.Stelem_Ref);
                    }
                    // The key omits the parameter count, so overloads of one operation share one
                    // handler.
                    il.Emit(OpCodes.Ldstr, contract.Name + "." + method.Name);
                    il.Emit(OpCodes.Ldloc, args);
                    il.Emit(OpCodes.Call, dispatch);
                    // Dispatch's result stays on the evaluation stack while by-ref slots are
                    // copied back, and it is consumed after the loop.
                    for (int i = 0; i < parameters.Length; i++)
                    {
                        Type parameter = parameters[i].ParameterType;
                        if (!parameter.IsByRef)
                        {
                            continue;
                        }
                        il.Emit(OpCodes.Ldarg, i + 1);
                        il.Emit(OpCodes.Ldloc, args);
                        il.Emit(OpCodes.Ldc_I4, i);
                        il.Emit(OpCodes.Ldelem_Ref);
                        // Unbox.any casts a reference type and unboxes a value type. A null slot
                        // for a value-type parameter throws.
                        il.Emit(OpCodes.Unbox_Any, parameter.GetElementType());
                        il.Emit(OpCodes.Stobj, parameter.GetElementType());
                    }
                    if (method.ReturnType == typeof(void))
                    {
                        // For a void operation the handler's result is discarded.
                        il.Emit(OpCodes.Pop);
                    }
                    else
                    {
                        // A handler must return an instance of the return type; null is accepted
                        // only when that type is a reference type.
                        il.Emit(OpCodes.Unbox_Any, method.ReturnType);
                    }
                    il.Emit(OpCodes.Ret);
                    // This binds the private body to the interface method, which makes it an
                    // explicit implementation.
                    type.DefineMethodOverride(body, method);
                }
            }
            // The host creates service instances through this parameterless constructor.
            type.DefineDefaultConstructor(MethodAttributes.Public);
            return type.CreateType();
        }
    }
}
