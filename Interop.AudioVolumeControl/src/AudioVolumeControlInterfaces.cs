namespace IpPbx.Client {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// The coclass interface of AudioVolumeControlClass: the control's methods plus its event.
    /// It shares its GUID with IAudioVolumeControl.
    /// </summary>
    [ComImport()]
    [CoClassAttribute(typeof(AudioVolumeControlClass))]
    [System.Runtime.InteropServices.GuidAttribute("B3C537B0-CAEC-4B75-8C84-7EDE19085EF9")]
    public interface AudioVolumeControl : IAudioVolumeControl, _IAudioVolumeControlEvents_Event {
    }
    
    /// <summary>
    /// The managed event view of the _IAudioVolumeControlEvents source interface. The runtime
    /// routes add and remove on a control object to _IAudioVolumeControlEvents_EventProvider.
    /// </summary>
    [System.Runtime.InteropServices.ComEventInterfaceAttribute(typeof(_IAudioVolumeControlEvents), typeof(_IAudioVolumeControlEvents_EventProvider))]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public interface _IAudioVolumeControlEvents_Event {
        
        event _IAudioVolumeControlEvents_OnAudioVolumeEventEventHandler OnAudioVolumeEvent;
    }
}
