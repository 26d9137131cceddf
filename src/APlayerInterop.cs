namespace APlayerLib
{
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// Declaration order here is the vtable order. With no InterfaceType attribute the interface is
/// dual, so early-bound calls go by slot position, not by DispId. Inserting, removing or reordering
/// a member shifts every later slot and calls the wrong native method.
/// </summary>
[ComImport(), Guid("90E22B88-29FD-4AA5-B78A-AB0C56F9E1D3"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
public interface IPlayer
{
    /// <summary>
    /// Without PreserveSig the runtime hides the native HRESULT: a failing code is thrown as an
    /// exception, and the declared return is the out value. Here that value is a BSTR, which the
    /// marshaller converts to a managed string and then frees.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1)]
    string GetVersion();
    /// <summary>
    /// InternalCall means there is no managed body; the call goes through the runtime's COM wrapper
    /// to the native object, at the slot that this member's position selects.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(2)]
    int GetPlayerId();
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(3)]
    void SetPlayerId([In] int nPlayerId);
    /// <summary>
    /// A bool in a COM interface method marshals by default as a VARIANT_BOOL, so true crosses as
    /// -1 and false as 0, not as a 4-byte Win32 BOOL.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(4)]
    bool GetLogoVisible();
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(5)]
    void SetLogoVisible([In] bool bVisible);
    /// <summary>
    /// ComAliasName only records the type library's OLE_HANDLE type; marshalling still moves the
    /// value as a plain 32-bit int.
    /// </summary>
    [return: ComAliasName("stdole.OLE_HANDLE")]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(6)]
    int GetDefaultLogo();
    /// <summary>
    /// The handle crosses as an int with the same OLE_HANDLE alias as the value GetDefaultLogo
    /// returns.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(7)]
    void SetCustomLogo([ComAliasName("stdole.OLE_HANDLE"), In] int hBitmap);
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(8)]
    int GetBrightness();
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(9)]
    void SetBrightness([In] int nBrightness);
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(10)]
    int GetContrast();
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(11)]
    void SetContrast([In] int nContrast);
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(12)]
    int GetSaturation();
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(13)]
    void SetSaturation([In] int nSaturation);
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(14)]
    int GetVolume();
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(15)]
    void SetVolume([In] int nVolume);
    /// <summary>
    /// DispIds are written partly in hex from here on but keep counting by one: 0x10 is 16,
    /// following 15 on SetVolume.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x10)]
    int GetAudioBalance();
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x11)]
    void SetAudioBalance([In] int nBalance);
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x12)]
    bool GetLoudEnable();
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x13)]
    void SetLoudEnable([In] bool bEnable);
    /// <summary>
    /// DispId 20 is decimal and equals 0x14, so the numbering runs unbroken from 0x13 to 0x15;
    /// late-bound IDispatch callers go by these numbers rather than by slot order.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(20)]
    int GetPlaySpeed();
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x15)]
    void SetPlaySpeed([In] int dSpeed);
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x16)]
    int GetPreBufferTime();
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x17)]
    void SetPreBufferTime([In] int nTime);
    /// <summary>
    /// With [In] BStr the marshaller allocates a BSTR copy of the string for the call and frees it
    /// afterwards; nothing the native side does to it comes back.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x18)]
    void Open([MarshalAs(UnmanagedType.BStr), In] string strUrl);
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x19)]
    void Close();
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x1a)]
    void Play();
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x1b)]
    void Pause();
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x1c)]
    void Stop();
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x1d)]
    int GetDuration();
    /// <summary>
    /// Likewise 30 is 0x1e, sitting between 0x1d and 0x1f.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(30)]
    int GetPosition();
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x1f)]
    void SetPosition([In] int nPosition);
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x20)]
    int GetBitRate();
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x21)]
    int GetVideoWidth();
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x22)]
    int GetVideoHeight();
    /// <summary>
    /// 0x23 is 35, the last DispId here; IPlayer2 continues from 0x24.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x23)]
    void SnapshotBitmap([MarshalAs(UnmanagedType.BStr), In] string strFileName);
}

/// <summary>
/// IPlayer2 has its own IID, so casting an IPlayer reference to IPlayer2 makes the runtime issue a
/// QueryInterface for it, which fails with InvalidCastException if the object does not support it.
/// </summary>
[ComImport(), Guid("90E22B88-29FD-4AA5-B78A-AB0C56F9E2D3"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDual)]
public interface IPlayer2 : IPlayer
{
    /// <summary>
    /// Every IPlayer member is declared again, in the same order and with the same DispIds, because
    /// COM interop builds a derived interface's vtable only from members declared in that
    /// interface. Without these, GetParameter and SetParameter would take the first slots and
    /// misroute calls. They hide the IPlayer members, so calls through an IPlayer2 reference bind
    /// here.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1)]
    string GetVersion();
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(2)]
    int GetPlayerId();
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(3)]
    void SetPlayerId([In] int nPlayerId);
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(4)]
    bool GetLogoVisible();
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(5)]
    void SetLogoVisible([In] bool bVisible);
    [return: ComAliasName("stdole.OLE_HANDLE")]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(6)]
    int GetDefaultLogo();
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(7)]
    void SetCustomLogo([ComAliasName("stdole.OLE_HANDLE"), In] int hBitmap);
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(8)]
    int GetBrightness();
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(9)]
    void SetBrightness([In] int nBrightness);
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(10)]
    int GetContrast();
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(11)]
    void SetContrast([In] int nContrast);
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(12)]
    int GetSaturation();
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(13)]
    void SetSaturation([In] int nSaturation);
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(14)]
    int GetVolume();
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(15)]
    void SetVolume([In] int nVolume);
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x10)]
    int GetAudioBalance();
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x11)]
    void SetAudioBalance([In] int nBalance);
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x12)]
    bool GetLoudEnable();
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x13)]
    void SetLoudEnable([In] bool bEnable);
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(20)]
    int GetPlaySpeed();
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x15)]
    void SetPlaySpeed([In] int dSpeed);
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x16)]
    int GetPreBufferTime();
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x17)]
    void SetPreBufferTime([In] int nTime);
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x18)]
    void Open([MarshalAs(UnmanagedType.BStr), In] string strUrl);
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x19)]
    void Close();
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x1a)]
    void Play();
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x1b)]
    void Pause();
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x1c)]
    void Stop();
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x1d)]
    int GetDuration();
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(30)]
    int GetPosition();
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x1f)]
    void SetPosition([In] int nPosition);
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x20)]
    int GetBitRate();
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x21)]
    int GetVideoWidth();
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x22)]
    int GetVideoHeight();
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x23)]
    void SnapshotBitmap([MarshalAs(UnmanagedType.BStr), In] string strFileName);
    /// <summary>
    /// The two new members follow all inherited slots, taking the positions after SnapshotBitmap
    /// and DispIds 0x24 (36) and 0x25 (37); the value comes back as a BSTR converted to a managed
    /// string.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x24)]
    string GetParameter([In] int nParameterId);
    /// <summary>
    /// The int id goes first, then the string as a BSTR; the int result is the native out value,
    /// since a failing HRESULT is raised as an exception instead.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x25)]
    int SetParameter([In] int nParameterId, [MarshalAs(UnmanagedType.BStr), In] string strParameter);
}
}
