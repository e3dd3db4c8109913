using System.Security.Principal;
using System.Security.AccessControl;
using System.Threading;
using System.Reflection;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace TraceTool.Classes
{
    /// <summary>
    /// Guards a single running instance with a machine-wide named mutex;
    /// IsSingleApplicationInstance is true only for the process that acquired it.
    /// </summary>
    class SingleApplicationInstance
    {
        // this object will be used as a lock for our check
        Mutex globalMutex = null;

        public SingleApplicationInstance()
        {
            // make sure you don't use this While designing your form!
            if ( LicenseManager.UsageMode == LicenseUsageMode.Designtime )
                return;


            // get the guid of this app
            string guid = ((GuidAttribute)Assembly.GetExecutingAssembly().GetCustomAttributes
                (typeof(GuidAttribute), false).GetValue(0)).Value.ToString();
            // The "Global\" prefix makes the name visible across all sessions, so a second
            // instance in another session is detected too.
            string mutexID = string.Format( "Global\\{{{0}}}", guid );

            bool firstApp  = false;

            // If opening, securing or waiting throws anything other than AbandonedMutexException,
            // it propagates from the constructor after the finally block.
            try
            {
                // open or create a system wide mutex object
                globalMutex = new Mutex(false, mutexID );

                // enable all users to use the mutex
                globalMutex.SetAccessControl( GetAllowAllRule() );

                // try to get we can use it, just give it a small delay
                firstApp = globalMutex.WaitOne(500,false);
            }
            catch ( AbandonedMutexException )
            {
                // An abandoned mutex means the previous owner exited without releasing it; the
                // wait still grants ownership to this thread.
                firstApp = true;
            }
            finally
            {
                // we couldn't gain access to the mutex so it is likely that
                // another instance of our app is active
                if (!firstApp && globalMutex!=null)
                {
                    // Disposing clears globalMutex, which is what makes
                    // IsSingleApplicationInstance report false.
                    globalMutex.Dispose();
                    globalMutex = null;
                }
            }
        }

        /// <summary>
        /// Release happens only at finalization, so the instance must stay referenced for the whole
        /// run or another instance may start early.
        /// </summary>
        ~SingleApplicationInstance()
        {
            if ( globalMutex != null )
            {
                // ReleaseMutex throws if the finalizer thread is not the owner; the empty catch
                // swallows that and any dispose failure.
                try
                {
                    // activate the mutex so someone else can get it
                    globalMutex.ReleaseMutex();

                    // get rid of the mutex since we are done with it
                    globalMutex.Dispose();
                }
                catch { }

                globalMutex = null ;
            }
        }


        public bool IsSingleApplicationInstance
        {
            get
            {
                return globalMutex != null;
            }
        }


        static MutexSecurity GetAllowAllRule()
        {
            // set the security of our mutex so everyone has access (very permissive)
            MutexAccessRule rule = new MutexAccessRule(
                new SecurityIdentifier(WellKnownSidType.WorldSid, null),
                MutexRights.FullControl,
                AccessControlType.Allow);

            var securitySettings = new MutexSecurity();
            securitySettings.AddAccessRule(rule);
            return securitySettings;
        }
    }
}
