/*
 * A COM-visible add-in object that implements the client's add-in interfaces by forwarding each
 * call to a DialerCore. Initialize creates the DialerCore, and UnInitialize or Dispose tears it
 * down. While no DialerCore exists, each forwarding method fills its out values with defaults and
 * returns E_FAIL instead of throwing. An instance may hold one count on an IQuitLock: the
 * constructor takes it, and Dispose() or, failing that, the finalizer gives it back, so the server
 * process stays up while add-in objects are alive. The static Register and Unregister hooks run
 * during COM registration of the assembly and register the class as a local server.
 */
using OutlookAccessLib;
using IpPbx.Client.Helpers;
using SWConfigDataSharedLib.Tracing;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace IpPbx.Client.Plugin.Outlook
{
	/// <summary>
	/// This GUID is the CLSID that Program registers with CoRegisterClassObject and that the class
	/// factory accepts as a requested interface ID, so changing it changes how clients reach the
	/// server.
	/// </summary>
	[Guid("f8e5536f-4c00-11d3-80bc-00105a653379")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	public class ClientAddInLoader:
		IDisposable,
		IpPbx.Client.Interfaces.IClientAddInLoader,
		IpPbx.Client.Interfaces.IClientResolverAddIn,
		IpPbx.Client.Interfaces.ICalenderSearchAddIn,
		IpPbx.Client.Interfaces.ICalenderSearchAddIn2,
		IpPbx.Client.Interfaces.IClientContactAddIn,
		IpPbx.Client.Interfaces.IClientJournalAddIn,
		IpPbx.Client.Interfaces.IFulltextSearchAddIn,
		IpPbx.Client.Interfaces.IContactDataPlugin
	{
		// debug framework
		private static STraceInfo log = new STraceInfo(new TraceSwitch("Outlook", "Outlook", "2"), typeof(ClientAddInLoader), true);
		// delete that object when last one is released
		private readonly IQuitLock refCounter;
		// delegate other function calls to this one, also used for IDispose object
		private DialerCore impl;

		public ClientAddInLoader(IQuitLock comObjCounter = null)
		{
			refCounter = comObjCounter;
			// Without a counter no lock is taken and -1 is logged; the class factory passes
			// QuitLock.Instance, so each instance it creates raises the shared count by one.
			int comObjCount = refCounter?.Lock() ?? -1;
			log.TraceInfo($"ClientAddInLoader.Constructor > new COM Object count is {comObjCount}");
		}

		/// <summary>
		/// The finalizer releases the server lock count unless Dispose() already did.
		/// </summary>
		~ClientAddInLoader()
		{
			// Only this path releases the lock count inside Dispose(bool); Program's forced
			// collections every five seconds make it run sooner for instances that became
			// unreachable without Dispose() being called.
			Dispose(false);
		}

		public int Initialize(int reserved)
		{
			log.TraceInfo("ClientAddInLoader.Initialize()");
			try
			{
				// If construction throws, impl keeps its previous value (null on a first call), so
				// with no earlier success every forwarding call keeps failing with E_FAIL.
				impl = new DialerCore();
			}
			catch (Exception e)
			{
				log.TraceException(e, true);
				return ComHelper.E_FAIL;
			}
			return ComHelper.S_OK;
		}

		public int GetName(out string name)
		{
			if (impl == null)
			{
				name = String.Empty;
				return ((int)ComHelper.AddInInterfaceReturnValues.E_FAIL);
			}

			// GetName reports the same value as GetContactDataPluginName.
			return (impl.GetContactDataPluginName(out name));
		}

		public int GetVersion(out string version)
		{
			if (impl == null)
			{
				version = String.Empty;
				return ((int)ComHelper.AddInInterfaceReturnValues.E_FAIL);
			}

			return (impl.GetVersion(out version));
		}

		public int UnInitialize(int reserved)
		{
			log.TraceInfo("ClientAddInLoader.UnInitialize()");
			try
			{
				// Dispose(true) only drops the DialerCore; it neither releases the lock count nor
				// suppresses finalization, so the count comes back later through the finalizer or
				// an explicit Dispose().
				Dispose(true);
			}
			catch (Exception e)
			{
				log.TraceException(e, true);
			}
			// Exceptions from disposing are logged and swallowed, so UnInitialize reports S_OK in
			// every case.
			return ComHelper.S_OK;
		}

		public int ResolveNumber(string number, out string name)
		{
			// The name is cleared before the check so the E_FAIL path hands back an empty string
			// rather than null.
			name = string.Empty;
			if (impl == null) return ((int)ComHelper.AddInInterfaceReturnValues.E_FAIL);

			return (impl.ResolveNumber(number, out name));
		}

		public int GetPreferredNumberStyle(out int preferredNumberStyle)
		{
			preferredNumberStyle = 0;
			if (impl == null) return ((int)ComHelper.AddInInterfaceReturnValues.E_FAIL);

			return (impl.GetPreferredNumberStyle(out preferredNumberStyle));
		}

		public int FreeBusy(string name, out int currentState, out double currentStateTill, out int nextState, out double nextStateTill)
		{
			if (impl == null)
			{
				// With no DialerCore the contact reads as busy now and next, with both periods
				// ending at the current local time as an OLE Automation date.
				currentState = 4; /* BUSY */
				currentStateTill = DateTime.Now.ToOADate();
				nextState = 4;    /* BUSY */
				nextStateTill = currentStateTill;
				return ((int)ComHelper.AddInInterfaceReturnValues.E_FAIL);
			}

			return (impl.FreeBusy(name, out currentState, out currentStateTill, out nextState, out nextStateTill));
		}


		public int ResolveRecipient(string searchString, out string resolvedName, out string resolvedEMailAddress, out bool isResolved, out bool isExchangeUser, bool showDetails)
		{
			if (impl == null)
			{
				resolvedName = string.Empty;
				resolvedEMailAddress = string.Empty;
				isResolved = false;
				isExchangeUser = false;
				return (int)ComHelper.AddInInterfaceReturnValues.E_FAIL;
			}

			return (impl.ResolveRecipient(searchString, out resolvedName, out resolvedEMailAddress, out isResolved, out isExchangeUser, showDetails));
		}


		public int CreateMeetingRequest(string recipient, string subject, string body)
		{
			if (impl == null)
			{
				return (int)ComHelper.AddInInterfaceReturnValues.E_FAIL;
			}

			return (impl.CreateMeetingRequest(recipient, subject, body));
		}

		public int OpenCalendar(string recipient)
		{
			if (impl == null)
			{
				return (int)ComHelper.AddInInterfaceReturnValues.E_FAIL;
			}

			return (impl.OpenCalendar(recipient));
		}

		public int CreateTaskRequest(string recipient, string subject, string body)
		{
			if (impl == null)
			{
				return (int)ComHelper.AddInInterfaceReturnValues.E_FAIL;
			}

			return (impl.CreateTaskRequest(recipient, subject, body));
		}

		public int CreateEMail(string recipient, string subject, string body)
		{
			if (impl == null)
			{
				return (int)ComHelper.AddInInterfaceReturnValues.E_FAIL;
			}

			return (impl.CreateEMail(recipient, subject, body));
		}

		public int IsOfficeRunning(out bool bRunning)
		{
			if (impl == null)
			{
				bRunning = false;
				return (int)ComHelper.AddInInterfaceReturnValues.E_FAIL;
			}

			return (impl.IsOfficeRunning(out bRunning));
		}

		public int HasAppointment(string name, out double pEndTime, out bool pIsPrivate, out int pType, out string pSubject)
		{
			if (impl == null)
			{
				// The fallback end time 0.0 is the OLE Automation base date; the type is reported
				// as busy.
				pEndTime = 0.0;
				pIsPrivate = false;
				pType = (int)ComHelper.AddInAppointmentType.BUSY;
				pSubject = string.Empty;
				return (int)ComHelper.AddInInterfaceReturnValues.E_FAIL;
			}

			return (impl.HasAppointment(name, out pEndTime, out pIsPrivate, out pType, out pSubject));
		}

		public int GetPluginInformation(out string pName, out string pVersion)
		{
			if (impl == null)
			{
				pName = string.Empty;
				pVersion = string.Empty;
				return (int)ComHelper.AddInInterfaceReturnValues.E_FAIL;
			}

			return (impl.GetPluginInformation(out pName, out pVersion));
		}

		public int ShowContact(string number, string name, bool createIfDoesNotExist, bool popUp)
		{
			if (impl == null)
			{
				return (int)ComHelper.AddInInterfaceReturnValues.E_FAIL;
			}

			return (impl.ShowContact(number, name, createIfDoesNotExist, popUp));
		}

		public int CreateJournalEntry(string subject, string body, int duration, string charging,
		   double startDate, bool popUp)
		{

			if (impl == null)
			{
				return (int)ComHelper.AddInInterfaceReturnValues.E_FAIL;
			}

			return (impl.CreateJournalEntry(subject, body, duration, charging, startDate, popUp));
		}

		public int FulltextSearchInContacts(string searchText, bool enableSearchInNumbers, object searchResultCollection)
		{
			if (impl == null)
			{
				return (int)ComHelper.AddInInterfaceReturnValues.E_FAIL;
			}

			return (impl.FulltextSearchInContacts(searchText, enableSearchInNumbers, searchResultCollection));
		}

		#region COM registering
		// These routines are used to register AddIn to be a server on this machine.
		[EditorBrowsable(EditorBrowsableState.Never)]
		[ComRegisterFunction()]
		public static void Register(Type t)
		{
			try
			{
				// Runs when the assembly is registered for COM; the message is written to the
				// console and the exception is rethrown so the registration tool sees the failure.
				ComHelper.RegAsmRegisterLocalServer(t);
			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message);
				throw;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[ComUnregisterFunction()]
		public static void Unregister(Type t)
		{
			try
			{
				// This is the counterpart of Register for unregistration, with the same
				// log-and-rethrow handling.
				ComHelper.RegAsmUnRegisterLocalServer(t);
			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message);
				throw;
			}
		}
		#endregion

		#region IDisposable Support
		///
		/// Modifies the factory objects reference counter, if applicable,
		/// otherwise dispose of the dialer core.
		///
		/// true if the method is called by <see cref="M:Dispose"/>,
		/// false if its called by the destructor.
		protected virtual void Dispose(bool disposing)
		{
			// impl is disposed and cleared on both paths, so every forwarding method returns
			// E_FAIL afterwards.
			if (impl != null)
				impl.Dispose();

			impl = null;
			// Here Unlock runs only on the finalizer path; Dispose() releases the count itself.
			// At zero, the server's message loop is told to quit.
			if (!disposing)
			{
				int comObjCount = refCounter?.Unlock() ?? -1;
				log.TraceInfo($"ClientAddInLoader.Destructor > new COM Object count is {comObjCount}");
			}
		}

		///
		/// Calls <see cref="M:Dispose(bool)"/>.
		///
		public void Dispose()
		{
			// Example: the first instance created by the factory raises QuitLock to 1 in its
			// constructor; Dispose() lowers it to 0 here, which posts WM_QUIT and ends the
			// server's message loop.
			Dispose(true);
			// After this call the finalizer no longer runs, so the server lock count is
			// released here.
			int comObjCount = refCounter?.Unlock() ?? -1;
			log.TraceInfo($"ClientAddInLoader.Dispose > new COM Object count is {comObjCount}");
			GC.SuppressFinalize(this);
		}
		#endregion

		#region new for VS 2010 Beta1

		// contact data interface
		public int GetContactDataPluginID(out string pluginID)
		{
			if (impl == null)
			{
				pluginID = string.Empty;
				return (int)ComHelper.AddInInterfaceReturnValues.E_FAIL;
			}

			return (impl.GetContactDataPluginID(out pluginID));
		}

		public int GetContactDataPluginName(out string name)
		{
			if (impl == null)
			{
				name = String.Empty;
				return ((int)ComHelper.AddInInterfaceReturnValues.E_FAIL);
			}

			return (impl.GetContactDataPluginName(out name));
		}

		public int GetContactByID(string contactID, out Object contact)
		{
			if (impl == null)
			{
				contact = null;
				return (int)ComHelper.AddInInterfaceReturnValues.E_FAIL;
			}

			return (impl.GetContactByID(contactID, out contact));
		}

		public int SearchContacts(string searchString, out Object val)
		{
			if (impl == null)
			{
				val = null;
				return (int)ComHelper.AddInInterfaceReturnValues.E_FAIL;
			}

			return (impl.SearchContacts(searchString, out val));
		}

		public int GetFreeBusyInfo(string contactId, out int currentState, out double currentStateTill,
									out int nextState, out double nextStateTill)
		{
			if (impl == null)
			{
				// Unlike FreeBusy, this fallback leaves all states and times at zero rather than
				// reporting busy.
				currentState = 0;
				currentStateTill = 0;
				nextState = 0;
				nextStateTill = 0;
				return (int)ComHelper.AddInInterfaceReturnValues.E_FAIL;
			}

			return (impl.GetFreeBusyInfo(contactId, out currentState, out currentStateTill, out nextState, out nextStateTill));
		}

		public int ResolveRecipientById(string contactId, out string resolvedName,
		out string resolvedEMailAddress, out bool isResolved, out bool isRealUser)
		{
			if (impl == null)
			{
				// This fallback returns null strings, whereas ResolveRecipient's fallback returns
				// empty strings.
				resolvedName = null;
				resolvedEMailAddress = null;
				isResolved = false;
				isRealUser = false;
				return (int)ComHelper.AddInInterfaceReturnValues.E_FAIL;
			}

			return (impl.ResolveRecipientById(contactId, out resolvedName, out resolvedEMailAddress, out isResolved, out isRealUser));
		}

		public int ShowContactEx(string contactId)
		{
			if (impl == null)
			{
				return (int)ComHelper.AddInInterfaceReturnValues.E_FAIL;
			}

			return (impl.ShowContactEx(contactId));
		}

		#endregion
	}
}
