/*
 * Declares the managed view of a COM media player: a creatable class, the IDispatch interface it
 * uses to raise notifications, and the delegates managed code uses to subscribe to them. Calls on
 * PlayerClass have no managed bodies; the runtime routes them into the wrapped COM object, and a
 * failing HRESULT comes back as an exception. Notifications go the other way. The component
 * invokes _IPlayerEvents methods by DispId, and managed code receives them by adding handlers of
 * the delegate types below to the events of _IPlayerEvents_Event.
 */
namespace APlayerLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The coclass interface. It carries IPlayer's Guid, as the default interface, and names
    /// PlayerClass as its CoClass, so new Player() creates a PlayerClass.
    /// </summary>
    [ComImport, Guid("90E22B88-29FD-4AA5-B78A-AB0C56F9E1D3"), CoClass(typeof(PlayerClass))]
    public interface Player : IPlayer, _IPlayerEvents_Event
    {
    }

    /// <summary>
    /// The Guid is the CLSID used to create the object, and FCanCreate marks it as creatable.
    /// ClassInterfaceType.None means no separate class interface is generated, so members are
    /// reached only through the listed interfaces. The ComSourceInterfaces string lists source
    /// interface names, each ended by a null, with one more null closing the list; here that leaves
    /// _IPlayerEvents as the only source.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("A9322148-C691-4B9D-91FC-B9C461DBE9DD"), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("APlayerLib._IPlayerEvents\0\0")]
    public class PlayerClass : IPlayer, Player, _IPlayerEvents_Event, IPlayer2
    {
        /// <summary>
        /// Every method in this class is extern with InternalCall and Runtime, so it has no IL
        /// body. The runtime forwards the call through the COM object. Here the BSTR the component
        /// returns is turned into a managed string by the marshaler.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern string GetVersion();
        /// <summary>
        /// The DispIds on the public methods run from 1 to 0x23 without gaps. They matter to
        /// late-bound IDispatch callers, so renumbering one would send those calls to a different
        /// method.
        /// </summary>
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int GetPlayerId();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)]
        public virtual extern void SetPlayerId(int nPlayerId);
        /// <summary>
        /// With no MarshalAs, the interop marshaler passes this bool across COM as VARIANT_BOOL,
        /// and it does the same for the other bool parameters and returns below.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)]
        public virtual extern bool GetLogoVisible();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(5)]
        public virtual extern void SetLogoVisible(bool bVisible);
        /// <summary>
        /// ComAliasName only records the type-library name OLE_HANDLE. It does not change
        /// marshaling, so the handle crosses as a plain 32-bit int.
        /// </summary>
        [return: ComAliasName("stdole.OLE_HANDLE")]
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int GetDefaultLogo();
        /// <summary>
        /// hBitmap is a handle passed as an int under the same OLE_HANDLE alias as GetDefaultLogo's
        /// return value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(7)]
        public virtual extern void SetCustomLogo([In, ComAliasName("stdole.OLE_HANDLE")] int hBitmap);
        [DispId(8), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int GetBrightness();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(9)]
        public virtual extern void SetBrightness(int nBrightness);
        [DispId(10), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int GetContrast();
        [DispId(11), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetContrast(int nContrast);
        [DispId(12), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int GetSaturation();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(13)]
        public virtual extern void SetSaturation(int nSaturation);
        [DispId(14), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int GetVolume();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(15)]
        public virtual extern void SetVolume(int nVolume);
        /// <summary>
        /// The ids mix hex and decimal. 0x10 is 16, directly after DispId(15) above, so the
        /// sequence stays unbroken.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x10)]
        public virtual extern int GetAudioBalance();
        [DispId(0x11), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetAudioBalance(int nBalance);
        [DispId(0x12), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool GetLoudEnable();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x13)]
        public virtual extern void SetLoudEnable(bool bEnable);
        /// <summary>
        /// 20 is 0x14, which fits between 0x13 and 0x15.
        /// </summary>
        [DispId(20), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int GetPlaySpeed();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x15)]
        public virtual extern void SetPlaySpeed(int dSpeed);
        [DispId(0x16), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int GetPreBufferTime();
        [DispId(0x17), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetPreBufferTime(int nTime);
        /// <summary>
        /// The string is marshaled to a BSTR in one direction only, because of [In]. Any change the
        /// callee makes to it is not copied back.
        /// </summary>
        [DispId(0x18), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Open([MarshalAs(UnmanagedType.BStr), In] string strUrl);
        [DispId(0x19), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Close();
        [DispId(0x1a), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Play();
        [DispId(0x1b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Pause();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x1c)]
        public virtual extern void Stop();
        [DispId(0x1d), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int GetDuration();
        /// <summary>
        /// 30 is 0x1e, between 0x1d and 0x1f.
        /// </summary>
        [DispId(30), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int GetPosition();
        [DispId(0x1f), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetPosition(int nPosition);
        [DispId(0x20), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int GetBitRate();
        [DispId(0x21), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int GetVideoWidth();
        [DispId(0x22), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int GetVideoHeight();
        /// <summary>
        /// 0x23 is 35, the highest DispId declared in this class.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x23)]
        public virtual extern void SnapshotBitmap([MarshalAs(UnmanagedType.BStr), In] string strFileName);
        /// <summary>
        /// Unlike the methods above, GetParameter carries no DispId here. The parameter id selects
        /// which value the component returns as a BSTR.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern string GetParameter(int nParameterId);
        /// <summary>
        /// SetParameter returns an int produced by the component, and its string goes in as an [In]
        /// BSTR, like Open.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int SetParameter(int nParameterId, [MarshalAs(UnmanagedType.BStr), In] string strParameter);
        /// <summary>
        /// The IPlayer2 members are explicit implementations, so they can be reached only through a
        /// reference typed as IPlayer2. They share names with the public methods above but occupy
        /// separate interface slots, and the runtime dispatches them through the object's IPlayer2
        /// interface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern string IPlayer2.GetVersion();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern int IPlayer2.GetPlayerId();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IPlayer2.SetPlayerId(int nPlayerId);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern bool IPlayer2.GetLogoVisible();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IPlayer2.SetLogoVisible(bool bVisible);
        [return: ComAliasName("stdole.OLE_HANDLE")]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern int IPlayer2.GetDefaultLogo();
        /// <summary>
        /// Same OLE_HANDLE alias as the public SetCustomLogo; the bitmap handle is passed as an
        /// int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IPlayer2.SetCustomLogo([In, ComAliasName("stdole.OLE_HANDLE")] int hBitmap);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern int IPlayer2.GetBrightness();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IPlayer2.SetBrightness(int nBrightness);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern int IPlayer2.GetContrast();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IPlayer2.SetContrast(int nContrast);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern int IPlayer2.GetSaturation();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IPlayer2.SetSaturation(int nSaturation);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern int IPlayer2.GetVolume();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IPlayer2.SetVolume(int nVolume);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern int IPlayer2.GetAudioBalance();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IPlayer2.SetAudioBalance(int nBalance);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern bool IPlayer2.GetLoudEnable();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IPlayer2.SetLoudEnable(bool bEnable);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern int IPlayer2.GetPlaySpeed();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IPlayer2.SetPlaySpeed(int dSpeed);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern int IPlayer2.GetPreBufferTime();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IPlayer2.SetPreBufferTime(int nTime);
        /// <summary>
        /// Calls made through IPlayer2 still marshal the URL as an [In] BSTR, matching the public
        /// Open.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IPlayer2.Open([MarshalAs(UnmanagedType.BStr), In] string strUrl);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IPlayer2.Close();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IPlayer2.Play();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IPlayer2.Pause();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IPlayer2.Stop();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern int IPlayer2.GetDuration();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern int IPlayer2.GetPosition();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IPlayer2.SetPosition(int nPosition);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern int IPlayer2.GetBitRate();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern int IPlayer2.GetVideoWidth();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern int IPlayer2.GetVideoHeight();
        /// <summary>
        /// This is the last IPlayer2 member declared here. GetParameter and SetParameter have no
        /// explicit IPlayer2 counterparts in this class.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IPlayer2.SnapshotBitmap([MarshalAs(UnmanagedType.BStr), In] string strFileName);
        /// <summary>
        /// The events of _IPlayerEvents_Event have no managed body either; a runtime with COM event
        /// support joins them to the provider named on that interface.
        /// </summary>
        [method: MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern event _IPlayerEvents_OnMessageEventHandler OnMessage;
        /// <summary>
        /// The method: target applies InternalCall to the event's add and remove accessors, since a
        /// C# event declaration has no single method of its own.
        /// </summary>
        [method: MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern event _IPlayerEvents_OnOpenSuccessEventHandler OnOpenSuccess;
        [method: MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern event _IPlayerEvents_OnOpenFailedEventHandler OnOpenFailed;
        [method: MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern event _IPlayerEvents_OnBufferEventHandler OnBuffer;
        [method: MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern event _IPlayerEvents_OnPlayingEventHandler OnPlaying;
        [method: MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern event _IPlayerEvents_OnPlayCompleteEventHandler OnPlayComplete;
        [method: MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern event _IPlayerEvents_OnPlayFailedEventHandler OnPlayFailed;
        [method: MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern event _IPlayerEvents_OnNeedLicenseEventHandler OnNeedLicense;
        [method: MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern event _IPlayerEvents_OnDownloadCodecsEventHandler OnDownloadCodecs;
        [method: MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern event _IPlayerEvents_OnDvdEventEventHandler OnDvdEvent;
        [method: MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern event _IPlayerEvents_OnVideoSizeChangedEventHandler OnVideoSizeChanged;
        [method: MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern event _IPlayerEvents_OnStateChangedEventHandler OnStateChanged;
        [method: MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern event _IPlayerEvents_OnAskOpenChainEventHandler OnAskOpenChain;
        [method: MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern event _IPlayerEvents_OnSeekCompletedEventHandler OnSeekCompleted;
    }

    /// <summary>
    /// Being IDispatch-only, this interface is called through Invoke. A sink is matched to each
    /// call by DispId, 1 to 14, not by method name or declaration order.
    /// </summary>
    [ComImport, Guid("8B01EAF4-89C4-418F-A6D3-4D8E0BD3BF4F"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _IPlayerEvents
    {
        /// <summary>
        /// wParam is unsigned and lParam signed, both 32 bits wide. A handler has to keep these
        /// exact types to match the delegate below.
        /// </summary>
        [DispId(1)]
        void OnMessage(int nPlayerId, int nMessage, uint wParam, int lParam);
        [DispId(2)]
        void OnOpenSuccess(int nPlayerId);
        /// <summary>
        /// nReason is an int the component supplies. Nothing here gives its values a meaning.
        /// </summary>
        [DispId(3)]
        void OnOpenFailed(int nPlayerId, int nReason);
        /// <summary>
        /// nPercent is passed as an int. This interface does not check its range.
        /// </summary>
        [DispId(4)]
        void OnBuffer(int nPlayerId, int nPercent);
        [DispId(5)]
        void OnPlaying(int nPlayerId);
        [DispId(6)]
        void OnPlayComplete(int nPlayerId);
        [DispId(7)]
        void OnPlayFailed(int nPlayerId, int nReason);
        [DispId(8)]
        void OnNeedLicense(int nPlayerId);
        /// <summary>
        /// Both strings arrive as [In] BSTRs, so the receiver gets managed copies and cannot send
        /// changes back.
        /// </summary>
        [DispId(9)]
        void OnDownloadCodecs(int nPlayerId, [MarshalAs(UnmanagedType.BStr), In] string pCodecPath, [MarshalAs(UnmanagedType.BStr), In] string pDescription);
        /// <summary>
        /// nEventCode is an int, and pEventParameter is a string passed as an [In] BSTR.
        /// </summary>
        [DispId(10)]
        void OnDvdEvent(int nPlayerId, int nEventCode, [MarshalAs(UnmanagedType.BStr), In] string pEventParameter);
        [DispId(11)]
        void OnVideoSizeChanged(int nPlayerId);
        /// <summary>
        /// Both the previous and the new state are passed, so a handler can react to a transition
        /// without keeping the old value itself.
        /// </summary>
        [DispId(12)]
        void OnStateChanged(int nPlayerId, int nOldState, int nNewState);
        [DispId(13)]
        void OnAskOpenChain(int nPlayerId, int nErrorCode);
        /// <summary>
        /// nPosition is an int passed along when a seek completes.
        /// </summary>
        [DispId(14)]
        void OnSeekCompleted(int nPlayerId, int nPosition);
    }

    /// <summary>
    /// The managed side of _IPlayerEvents: one event per method, in DispId order. ComEventInterface
    /// names the provider type that a runtime creates, with the player as its container, when a
    /// handler is first added.
    /// </summary>
    [ComEventInterface(typeof(_IPlayerEvents), typeof(_IPlayerEvents_EventProvider)), TypeLibType(TypeLibTypeFlags.FHidden), ComVisible(false)]
    public interface _IPlayerEvents_Event
    {
        /// <summary>
        /// Each event's delegate type has the same parameter list as the _IPlayerEvents method of
        /// the same name.
        /// </summary>
        event _IPlayerEvents_OnMessageEventHandler OnMessage;
        event _IPlayerEvents_OnOpenSuccessEventHandler OnOpenSuccess;
        event _IPlayerEvents_OnOpenFailedEventHandler OnOpenFailed;
        event _IPlayerEvents_OnBufferEventHandler OnBuffer;
        event _IPlayerEvents_OnPlayingEventHandler OnPlaying;
        event _IPlayerEvents_OnPlayCompleteEventHandler OnPlayComplete;
        event _IPlayerEvents_OnPlayFailedEventHandler OnPlayFailed;
        event _IPlayerEvents_OnNeedLicenseEventHandler OnNeedLicense;
        event _IPlayerEvents_OnDownloadCodecsEventHandler OnDownloadCodecs;
        event _IPlayerEvents_OnDvdEventEventHandler OnDvdEvent;
        event _IPlayerEvents_OnVideoSizeChangedEventHandler OnVideoSizeChanged;
        event _IPlayerEvents_OnStateChangedEventHandler OnStateChanged;
        event _IPlayerEvents_OnAskOpenChainEventHandler OnAskOpenChain;
        event _IPlayerEvents_OnSeekCompletedEventHandler OnSeekCompleted;
    }

    /// <summary>
    /// ComVisible(false) keeps these delegates out of any COM type export; they exist only for
    /// managed subscribers. The delegates appear in alphabetical order rather than DispId order.
    /// This one mirrors _IPlayerEvents.OnAskOpenChain, DispId 13.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IPlayerEvents_OnAskOpenChainEventHandler([In] int nPlayerId, [In] int nErrorCode);

    /// <summary>
    /// Mirrors OnBuffer, DispId 4. [In] on an int passed by value restates the default direction.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IPlayerEvents_OnBufferEventHandler([In] int nPlayerId, [In] int nPercent);

    /// <summary>
    /// Mirrors OnDownloadCodecs, DispId 9, and keeps both strings as [In] BSTRs.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IPlayerEvents_OnDownloadCodecsEventHandler([In] int nPlayerId, [MarshalAs(UnmanagedType.BStr), In] string pCodecPath, [In, MarshalAs(UnmanagedType.BStr)] string pDescription);

    /// <summary>
    /// Mirrors OnDvdEvent, DispId 10: an event code plus one [In] BSTR parameter.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IPlayerEvents_OnDvdEventEventHandler([In] int nPlayerId, [In] int nEventCode, [In, MarshalAs(UnmanagedType.BStr)] string pEventParameter);

    /// <summary>
    /// Mirrors OnMessage, DispId 1. wParam stays uint, as in the source interface.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IPlayerEvents_OnMessageEventHandler([In] int nPlayerId, [In] int nMessage, [In] uint wParam, [In] int lParam);

    /// <summary>
    /// Mirrors OnNeedLicense, DispId 8. Only the player id is passed.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IPlayerEvents_OnNeedLicenseEventHandler([In] int nPlayerId);

    /// <summary>
    /// Mirrors OnOpenFailed, DispId 3.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IPlayerEvents_OnOpenFailedEventHandler([In] int nPlayerId, [In] int nReason);

    /// <summary>
    /// Mirrors OnOpenSuccess, DispId 2.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IPlayerEvents_OnOpenSuccessEventHandler([In] int nPlayerId);

    /// <summary>
    /// Mirrors OnPlayComplete, DispId 6.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IPlayerEvents_OnPlayCompleteEventHandler([In] int nPlayerId);

    /// <summary>
    /// Mirrors OnPlayFailed, DispId 7.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IPlayerEvents_OnPlayFailedEventHandler([In] int nPlayerId, [In] int nReason);

    /// <summary>
    /// Mirrors OnPlaying, DispId 5.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IPlayerEvents_OnPlayingEventHandler([In] int nPlayerId);

    /// <summary>
    /// Mirrors OnSeekCompleted, DispId 14, the highest id on the source interface.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IPlayerEvents_OnSeekCompletedEventHandler([In] int nPlayerId, [In] int nPosition);

    /// <summary>
    /// Mirrors OnStateChanged, DispId 12, with the old state before the new one.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IPlayerEvents_OnStateChangedEventHandler([In] int nPlayerId, [In] int nOldState, [In] int nNewState);

    /// <summary>
    /// Mirrors OnVideoSizeChanged, DispId 11. Only the player id is passed.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IPlayerEvents_OnVideoSizeChangedEventHandler([In] int nPlayerId);
}
