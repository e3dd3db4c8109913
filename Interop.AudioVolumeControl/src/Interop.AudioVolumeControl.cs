/*
 * Declares managed COM bindings for an audio volume component. A creatable collection class is
 * initialized with a requested device name and hands out per-device control objects as IDispatch.
 * The control objects raise OnAudioVolumeEvent through a COM connection point. Subscribing through
 * the event provider finds that connection point on the weakly held container, creates one sink
 * helper per handler, advises it and records its cookie. Each callback from the COM object reaches
 * a sink, which forwards it to its delegate. Removing a handler unadvises its sink, and Dispose or
 * the finalizer unadvises any sinks still attached.
 */
namespace IpPbx.Client {
    using System;
    using System.Runtime.InteropServices;
    using System.Collections;
    
    
    /// Helper class containing Sink Helper implementation
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class _IAudioVolumeControlEvents_SinkHelper : _IAudioVolumeControlEvents {
        
        /// Pointer to the method that will handle the event
        public _IAudioVolumeControlEvents_OnAudioVolumeEventEventHandler m_OnAudioVolumeEventDelegate;
        
        /// Event connection cookie
        public int m_dwCookie;
        
        /// <summary>
        /// The COM source calls this by DISPID 1 on the event interface, and it passes all seven
        /// arguments unchanged to the one handler this sink was created for.
        /// </summary>
        public void OnAudioVolumeEvent(string bstrFriendlyName, string bstrGUID, IpPbx.Client.AudioDeviceFormFactor FormFactor, IpPbx.Client.AudioDeviceDataFlow eDataFlow, byte VolumePercent, float Volume, int bMute) {
            // Advise runs before add_OnAudioVolumeEvent assigns the delegate, so a callback
            // arriving between those two steps finds null here and is dropped.
            if ((this.m_OnAudioVolumeEventDelegate != null)) {
                this.m_OnAudioVolumeEventDelegate(bstrFriendlyName, bstrGUID, FormFactor, eDataFlow, VolumePercent, Volume, bMute);
            }
        }
        
        /// <summary>
        /// Only the event provider in this assembly creates sinks, and the cookie stays 0 until
        /// Advise returns a real one.
        /// </summary>
        internal _IAudioVolumeControlEvents_SinkHelper() {
            this.m_dwCookie = 0;
            m_OnAudioVolumeEventDelegate = null;
        }
    }
    
    
    /// Provides the implementation of the Event support
    internal sealed class _IAudioVolumeControlEvents_EventProvider : _IAudioVolumeControlEvents_Event, System.IDisposable {
        
        /// The WeakReference to the connection point container
        private System.WeakReference m_wkConnectionPointContainer;
        
        /// List of EventSinkHelpers managed by this EventProvider
        private ArrayList m_aEventSinkHelpers;
        
        /// The managed connection point
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        /// Initialize EventProvider and needed instances
        private void Init() {
            // Finds the connection point for the event interface on the container and starts an
            // empty sink list. Callers hold the lock and call this on the first subscription, or
            // again after the last sink was removed or released.
            System.Runtime.InteropServices.ComTypes.IConnectionPoint TempConnectionPoint = null;
            System.Guid tmpGUID;
            // These 16 bytes are the interface ID handed to FindConnectionPoint, and they must
            // match the event interface the COM object exposes.
            tmpGUID = new System.Guid(new byte[16] {8,1,131,79,172,151,20,74,166,201,150,223,10,111,206,70});
            // Target is the constructor's container as long as it has not been collected, because
            // the weak reference does not keep the COM object alive.
            System.Runtime.InteropServices.ComTypes.IConnectionPointContainer tmpConnPtContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(this.m_wkConnectionPointContainer.Target));
            tmpConnPtContainer.FindConnectionPoint(ref tmpGUID, out TempConnectionPoint);
            this.m_ConnectionPoint = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(TempConnectionPoint));
            // The connection point and the sink list are set together here and cleared together in
            // remove and ReleaseSinks.
            this.m_aEventSinkHelpers = new ArrayList();
        }
        
        /// <summary>
        /// Each call creates a new sink and a new Advise, even for a handler that is already
        /// attached. A handler added twice therefore runs twice per event and needs two removals.
        /// </summary>
        public void add_OnAudioVolumeEvent(_IAudioVolumeControlEvents_OnAudioVolumeEventEventHandler handler) {
            _IAudioVolumeControlEvents_SinkHelper EventSink_Temp = new _IAudioVolumeControlEvents_SinkHelper();
            int cookie_Temp = 0;
            try {
                // Locking on the provider keeps add, remove and ReleaseSinks from changing the
                // connection point and the list at the same time.
                System.Threading.Monitor.Enter(this);
                // The field is null before the first subscription and again after the last sink is
                // gone, so the lookup is repeated here when needed.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                // Advise gives the sink to the COM object and returns the cookie that identifies
                // exactly this sink for Unadvise.
                this.m_ConnectionPoint.Advise(EventSink_Temp, out cookie_Temp);
                EventSink_Temp.m_dwCookie = cookie_Temp;
                EventSink_Temp.m_OnAudioVolumeEventDelegate = handler;
                // The sink is kept in the list so that remove and ReleaseSinks can find its cookie
                // later.
                this.m_aEventSinkHelpers.Add(EventSink_Temp);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Scans the sinks in the order they were added and detaches only the first one whose
        /// delegate equals the handler. An unknown handler, or a list already cleared to null,
        /// leaves everything unchanged.
        /// </summary>
        public void remove_OnAudioVolumeEvent(_IAudioVolumeControlEvents_OnAudioVolumeEventEventHandler handler) {
            try {
                System.Threading.Monitor.Enter(this);
                if ((this.m_aEventSinkHelpers != null)) {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        _IAudioVolumeControlEvents_SinkHelper eventSink = ((_IAudioVolumeControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Delegate Equals compares the target and the method, so a fresh delegate
                        // made from the same instance method matches the one that was added.
                        if ((((eventSink.m_OnAudioVolumeEventDelegate != null) 
                                    && (eventSink.m_OnAudioVolumeEventDelegate.Equals(handler) == true)) 
                                    == true)) {
                            // The item is removed before Unadvise, and the loop breaks right
                            // after, so the shifted indices are never read.
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                            // count was taken before the removal, so 1 means the list is now
                            // empty. The connection point is released and both fields are reset so
                            // the next add runs Init again.
                            if ((count == 1)) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Sends += and -= on the interface event to the add and remove methods above, so both
        /// routes share the same lock and list.
        /// </summary>
        event _IAudioVolumeControlEvents_OnAudioVolumeEventEventHandler _IAudioVolumeControlEvents_Event.OnAudioVolumeEvent {
            add { this.add_OnAudioVolumeEvent(value); }
            remove { this.remove_OnAudioVolumeEvent(value); }
        }
        
        /// <summary>
        /// This only stores a weak reference. The cast throws if the container is not an
        /// IConnectionPointContainer, and nothing is looked up until the first handler is added.
        /// </summary>
        public _IAudioVolumeControlEvents_EventProvider(object container) {
            this.m_wkConnectionPointContainer = new System.WeakReference(((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container)), false);
        }
        
        /// <summary>
        /// Unadvises every sink still attached and releases the connection point. Errors are
        /// swallowed, since this also runs on the finalizer thread.
        /// </summary>
        private void ReleaseSinks() {
            try {
                System.Threading.Monitor.Enter(this);
                // The list is non-null whenever the connection point is, because Init sets both
                // together and every cleanup path clears both together.
                if ((this.m_ConnectionPoint != null)) {
                    // Every remaining cookie is unadvised before the connection point is released,
                    // because releasing it first would leave no object to call Unadvise on.
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        _IAudioVolumeControlEvents_SinkHelper eventSink = ((_IAudioVolumeControlEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        this.m_ConnectionPoint.Unadvise(eventSink.m_dwCookie);
                    }
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    this.m_ConnectionPoint = null;
                    this.m_aEventSinkHelpers = null;
                }
            }
            catch (System.Exception) {
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Runs only when Dispose was never called, and it detaches any sinks still advised so that
        /// the COM object stops calling into collected handlers.
        /// </summary>
        ~_IAudioVolumeControlEvents_EventProvider() {
            this.ReleaseSinks();
        }
        
        public void Dispose() {
            this.ReleaseSinks();
            // After ReleaseSinks has run here, the finalizer is not needed, and suppressing it
            // spares a second pass that would only find the fields already null.
            System.GC.SuppressFinalize(this);
        }
    }
    
    /// <summary>
    /// Values arrive as eDataFlow in the event. DataFlowCount equals the number of members declared
    /// before it.
    /// </summary>
    public enum AudioDeviceDataFlow {
        
        DataFlowRender = 0,
        
        DataFlowCapture = 1,
        
        DataFlowAll = 2,
        
        DataFlowCount = 3,
    }
    
    /// <summary>
    /// Values arrive as FormFactor in the event. FormFactorCount equals the number of members
    /// declared before it, which is eleven.
    /// </summary>
    public enum AudioDeviceFormFactor {
        
        FormFactorRemoteNetworkDevice = 0,
        
        FormFactorSpeakers = 1,
        
        FormFactorLineLevel = 2,
        
        FormFactorHeadphones = 3,
        
        FormFactorMicrophone = 4,
        
        FormFactorHeadset = 5,
        
        FormFactorHandset = 6,
        
        FormFactorUnknownDigitalPassthrough = 7,
        
        FormFactorSPDIF = 8,
        
        FormFactorHDMI = 9,
        
        FormFactor_Unknown = 10,
        
        FormFactorCount = 11,
    }
    
    /// <summary>
    /// A COM-created class whose extern members the runtime's COM interop carries out. The event is
    /// tied to the source interface named in ComSourceInterfaces, whose string lists interface
    /// names, each ending in a null character, with a second null closing the list.
    /// </summary>
    [ComImport()]
    [ComSourceInterfaces("IpPbx.Client._IAudioVolumeControlEvents\0\0")]
    [System.Runtime.InteropServices.GuidAttribute("591CFAD4-8735-4079-AA60-14C6AC171884")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    public class AudioVolumeControlClass : IAudioVolumeControl, AudioVolumeControl, _IAudioVolumeControlEvents_Event {
        
        /// <summary>
        /// SetMux, SetSourceLine and SetSourceMute use the same DISPIDs, 8, 12 and 13, as
        /// IAudioVolumeControl, so calls through the class or through the interface reach the same
        /// COM method.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        public virtual extern void SetMux([System.Runtime.InteropServices.InAttribute()] uint InputIndex);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        public virtual extern void SetSourceLine([System.Runtime.InteropServices.InAttribute()] uint LineIndex);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        public virtual extern void SetSourceMute([System.Runtime.InteropServices.InAttribute()] uint LineIndex);
        
        /// <summary>
        /// Adding or removing a handler here subscribes to the COM object's source interface rather
        /// than to a managed field.
        /// </summary>
        public virtual extern event _IAudioVolumeControlEvents_OnAudioVolumeEventEventHandler OnAudioVolumeEvent;
    }
    
    /// <summary>
    /// This shares its GUID with IAudioVolumeControlCollection, and the CoClass attribute lets C#
    /// code write new AudioVolumeControlCollection(), which creates
    /// AudioVolumeControlCollectionClass.
    /// </summary>
    [ComImport()]
    [CoClassAttribute(typeof(AudioVolumeControlCollectionClass))]
    [System.Runtime.InteropServices.GuidAttribute("AC1CA265-988E-4B87-B181-0B892FE48A86")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute((System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable))]
    public interface AudioVolumeControlCollection : IAudioVolumeControlCollection {
    }
    
    /// <summary>
    /// A dual interface, so its methods can be called through the vtable or by DISPID through
    /// IDispatch.
    /// </summary>
    [ComImport()]
    [System.Runtime.InteropServices.GuidAttribute("B3C537B0-CAEC-4B75-8C84-7EDE19085EF9")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute((System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FNonExtensible | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable))]
    public interface IAudioVolumeControl {
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        void SetMux([System.Runtime.InteropServices.InAttribute()] uint InputIndex);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        void SetSourceLine([System.Runtime.InteropServices.InAttribute()] uint LineIndex);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        void SetSourceMute([System.Runtime.InteropServices.InAttribute()] uint LineIndex);
    }
    
    [ComImport()]
    [System.Runtime.InteropServices.GuidAttribute("AC1CA265-988E-4B87-B181-0B892FE48A86")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute((System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FNonExtensible | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable))]
    public interface IAudioVolumeControlCollection {
        
        /// <summary>
        /// The device name is marshalled as a BSTR and sent to the COM object unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        void Initialize([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrRequestedDevice);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        void UnInitialize();
        
        /// <summary>
        /// The control comes back as a plain object marshalled from IDispatch, so the caller must
        /// cast it to the interface it needs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        object GetAudioVolumeControl([System.Runtime.InteropServices.InAttribute()] uint Index);
        
        /// <summary>
        /// Takes the same device name as Initialize plus an int flag, and returns an int result
        /// that the caller receives directly.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        int InitializeEx([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrRequestedDevice, [System.Runtime.InteropServices.InAttribute()] int AdjustMasterVolume);
    }
    
    /// <summary>
    /// Creating this class asks COM to build the object registered under this CLSID, and every
    /// member call then goes to that object.
    /// </summary>
    [ComImport()]
    [System.Runtime.InteropServices.GuidAttribute("CC74F3E9-514D-4CAF-8AAA-A604EBCD123A")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    public class AudioVolumeControlCollectionClass : IAudioVolumeControlCollection, AudioVolumeControlCollection {
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        public virtual extern void Initialize([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrRequestedDevice);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        public virtual extern void UnInitialize();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        public virtual extern object GetAudioVolumeControl([System.Runtime.InteropServices.InAttribute()] uint Index);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        public virtual extern int InitializeEx([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrRequestedDevice, [System.Runtime.InteropServices.InAttribute()] int AdjustMasterVolume);
    }
    
    /// <summary>
    /// An IDispatch-only interface that the sink helper implements, so the COM object delivers each
    /// event as a dispatch call with DISPID 1.
    /// </summary>
    [ComImport()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.GuidAttribute("4F830108-97AC-4A14-A6C9-96DF0A6FCE46")]
    public interface _IAudioVolumeControlEvents {
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        void OnAudioVolumeEvent([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrFriendlyName, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrGUID, [System.Runtime.InteropServices.ComAliasNameAttribute("IpPbx.Client.AudioDeviceFormFactor")] IpPbx.Client.AudioDeviceFormFactor FormFactor, [System.Runtime.InteropServices.ComAliasNameAttribute("IpPbx.Client.AudioDeviceDataFlow")] IpPbx.Client.AudioDeviceDataFlow eDataFlow, byte VolumePercent, float Volume, int bMute);
    }
    
    /// <summary>
    /// Mirrors the event method's signature so that a handler receives the same seven values the
    /// sink gets. ComVisible false keeps it out of COM type export.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IAudioVolumeControlEvents_OnAudioVolumeEventEventHandler([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrFriendlyName, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrGUID, [System.Runtime.InteropServices.ComAliasNameAttribute("IpPbx.Client.AudioDeviceFormFactor")] IpPbx.Client.AudioDeviceFormFactor FormFactor, [System.Runtime.InteropServices.ComAliasNameAttribute("IpPbx.Client.AudioDeviceDataFlow")] IpPbx.Client.AudioDeviceDataFlow eDataFlow, byte VolumePercent, float Volume, int bMute);
    
    /// <summary>
    /// This has the same member names and values as AudioDeviceFormFactor, so a value converts
    /// between the two by a plain cast.
    /// </summary>
    public enum __MIDL___MIDL_itf_AudioVolumeControl_0000_0000_0001 {
        
        FormFactorRemoteNetworkDevice = 0,
        
        FormFactorSpeakers = 1,
        
        FormFactorLineLevel = 2,
        
        FormFactorHeadphones = 3,
        
        FormFactorMicrophone = 4,
        
        FormFactorHeadset = 5,
        
        FormFactorHandset = 6,
        
        FormFactorUnknownDigitalPassthrough = 7,
        
        FormFactorSPDIF = 8,
        
        FormFactorHDMI = 9,
        
        FormFactor_Unknown = 10,
        
        FormFactorCount = 11,
    }
    
    /// <summary>
    /// This has the same member names and values as AudioDeviceDataFlow, so a value converts
    /// between the two by a plain cast.
    /// </summary>
    public enum __MIDL___MIDL_itf_AudioVolumeControl_0000_0000_0002 {
        
        DataFlowRender = 0,
        
        DataFlowCapture = 1,
        
        DataFlowAll = 2,
        
        DataFlowCount = 3,
    }
}
