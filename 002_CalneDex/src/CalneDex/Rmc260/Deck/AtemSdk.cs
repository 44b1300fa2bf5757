/*
 * Declares the COM interfaces through which managed code drives a native switcher object model. A
 * name lookup yields an integer property set. Accessor and property-set interfaces read and write
 * 32-bit, 64-bit, floating, string and color values, and several single-method interfaces return a
 * raw handle, pointer or unsigned value. Providers hand back the richer interfaces as
 * runtime-wrapped objects, while handle and pointer getters return bare IntPtr values. Every
 * method returns its HRESULT as an int instead of throwing, so each caller must check it. Because
 * the interfaces derive only from IUnknown, native code binds each call by declaration position,
 * not by name.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace CalneDex.Rmc260.Deck
{
    /// <summary>
    /// Managed code implements this interface and passes it to IPropertyAccessor.Subscribe, and the
    /// runtime exposes the object to native code through a COM callable wrapper. It is public,
    /// while the interfaces that take it are internal.
    /// </summary>
    [ComImport,
    Guid("5BC629A0-4271-4597-9E87-9B563F519238"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IBMDSwitcherMixEffectBlockCallback
    {
        /// <summary>
        /// The int is the HRESULT sent back to the native caller. eventType arrives as a raw int
        /// with no managed enumeration applied, so any mapping is up to the implementer.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int Notify(int eventType);
    }
}

namespace DeckControls
{
    using CalneDex.Rmc260.Deck;

    /// <summary>
    /// Starting point for property work: it resolves a name, marshalled as a BSTR, to an
    /// IIntegerProperties object.
    /// </summary>
    [ComImport,
    Guid("1EEE089A-5422-4A76-B068-F6EDCFBD3AC0"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface ILookupByName
    {
        /// <summary>
        /// Two separate failure signals come back, the HRESULT and the error out value. Check both
        /// before using properties, which is null when the native side returns no pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int FindByName([MarshalAs(UnmanagedType.BStr)] string name, out IIntegerProperties properties, out int error);
    }
    /// <summary>
    /// Slots are matched by position in the native vtable, so methods here must not be reordered,
    /// removed or inserted mid-list. Pairs with the same signature, such as GetProgramInput and
    /// GetPreviewInput, are still distinct slots and are not interchangeable.
    /// </summary>
    [ComImport,
    Guid("1F0A8C19-B39B-4B50-800B-63BC459FE6D5"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IPropertyAccessor
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetProgramInput(out long value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetProgramInput(long value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetPreviewInput(out long value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetPreviewInput(long value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetInt32(out int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int ReadInt32(out int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetInt32(int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int PerformAutoTransition();
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int PerformCut();
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetState(out int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetDouble(out double value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetTransitionPosition(double value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetUInt32(out uint value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int PerformFadeToBlack();
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int ReadUInt32(out uint value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetUInt32(uint value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int QueryUInt32(out uint value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetInTransition(out int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int WriteInt32(int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetFadeToBlackStatus(out int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int ReadIndex(out int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetCount(out int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetState(int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int ReadCount(out int value);
        /// <summary>
        /// iid is passed by reference as the GUID of the interface wanted. The pointer comes back
        /// raw, and the runtime neither wraps it nor counts references on it, so the caller must
        /// convert it to an object and release it.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int CreateIterator(ref Guid iid, out IntPtr handle);
        /// <summary>
        /// The runtime keeps one callable wrapper per managed object, so passing the same callback
        /// instance to Unsubscribe gives the native side the same pointer it was subscribed with.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int Subscribe(IBMDSwitcherMixEffectBlockCallback callback);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int Unsubscribe(IBMDSwitcherMixEffectBlockCallback callback);
    }
    /// <summary>
    /// Returns the string property set as a runtime-wrapped object. Check the HRESULT first,
    /// because properties may be null on failure.
    /// </summary>
    [ComImport,
    Guid("759CFA56-DE34-43C6-8E85-A8B4108A7E80"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IStringPropertiesProvider
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetStringProperties(out IStringProperties properties);
    }
    /// <summary>
    /// IIntPtrGetter, IIntPtrProvider, IIntPtrSource and IIntPtrRetriever share one signature but
    /// have distinct GUIDs. The runtime asks the native object for an interface by GUID, so a cast
    /// to the wrong one fails even though the shapes match.
    /// </summary>
    [ComImport,
    Guid("63032A58-35FC-4AE3-86E3-49DFF879EA4A"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IIntPtrGetter
    {
        /// <summary>
        /// The returned handle is a bare IntPtr with no lifetime management from the runtime.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetHandle(out IntPtr handle);
    }
    [ComImport,
    Guid("E910816F-59CB-4224-A77F-06DE3D232275"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IIntPtrProvider
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetHandle(out IntPtr handle);
    }
    [ComImport,
    Guid("D21B6DA6-579B-4630-9213-6D59925971C8"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IIntPtrSource
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetHandle(out IntPtr handle);
    }
    [ComImport,
    Guid("96153CDA-C894-42EA-BA90-C387018CC334"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IIntPtrRetriever
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetHandle(out IntPtr handle);
    }
    /// <summary>
    /// Despite its name, this set also exposes string, indexed, keyed-pair, color and raw-handle
    /// slots. The same rule applies: declaration order is the native vtable order.
    /// </summary>
    [ComImport,
    Guid("FD979282-9281-4FDC-8C1F-012F3FB12245"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IIntegerProperties
    {
        /// <summary>
        /// The marshaller copies the returned BSTR into a managed string and frees the native copy.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetProductName([MarshalAs(UnmanagedType.BStr)] out string value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetInt32(out int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetInt32(int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetIndexedInt32(int index, out int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int ReadIndexedInt32(int index, out int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int ReadInt32(out int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int WriteInt32(int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int QueryIndexedInt32(int index, out int value);
        /// <summary>
        /// The pair setters take only index and value, while the pair readers below also take a
        /// key, so reading back a written pair needs a key the write never supplied.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetIndexedPair(int index, int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetIndexedPair(int index, int key, out int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int FetchIndexedInt32(int index, out int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int WriteIndexedPair(int index, int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int ReadIndexedPair(int index, int key, out int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetCounter(out int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetCounter(int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int ReadCounter(out int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetSize(out int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetSize(int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int ReadSize(out int value);
        /// <summary>
        /// Color is read as four separate bytes plus its own error out. SetColorComponents has no
        /// such out, so only its HRESULT reports failure.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetColorComponents(out byte c0, out byte c1, out byte c2, out byte c3, out int error);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetColorComponents(byte c0, byte c1, byte c2, byte c3);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int Reset();
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetMode(out int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int ReadMode(out int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetLevel(out int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetLevel(int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int ReadLevel(out int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetRate(out int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetRate(int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetUInt32(uint value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int Commit();
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int ReadFlags(out int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetDepth(out int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int ReadDepth(out int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetDepth(int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetOffset(out int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int ReadOffset(out int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int WriteOffset(int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetAlpha(out int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int ReadAlpha(out int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetAlpha(int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetTimeout(out int value);
        /// <summary>
        /// Works like the accessor's CreateIterator: the GUID chooses the interface, and the
        /// caller owns the raw pointer returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int CreateIterator(ref Guid iid, out IntPtr handle);
        /// <summary>
        /// SetHandle and ReleaseHandle take raw pointers that the runtime does not reference-count,
        /// so the caller and the native side must agree on who keeps each handle alive.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetHandle(IntPtr handle);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int ReleaseHandle(IntPtr handle);
    }
    /// <summary>
    /// The string-centred property set, reached through IStringPropertiesProvider. Its slot order
    /// is fixed by position, the same as for the other interfaces.
    /// </summary>
    [ComImport,
    Guid("78B814D6-E98D-47B0-8B9A-0429DF56E462"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IStringProperties
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetInt32(out int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int ReadInt32(out int value);
        /// <summary>
        /// For the call, the marshaller allocates a BSTR from value and frees it afterwards. The
        /// native side must not keep that pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetString([MarshalAs(UnmanagedType.BStr)] string value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetName([MarshalAs(UnmanagedType.BStr)] out string value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int WriteString([MarshalAs(UnmanagedType.BStr)] string value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int ReadString([MarshalAs(UnmanagedType.BStr)] out string value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetFlags(out int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int Reset();
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int ReadFlags(out int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetIndex(out int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int ReadIndex(out int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetInt32(int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetCount(out int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int SetUInt32(uint value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetUInt32(out uint value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int ReadCount(out int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int WriteInt32(int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetLimit(out int value);
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetInputId(out long value);
    }
    /// <summary>
    /// Returns an IPropertyAccessor wrapped by the runtime. That interface is the one that takes
    /// callback subscriptions.
    /// </summary>
    [ComImport,
    Guid("488EE33F-BEDB-46DA-9EF9-5BE2F570D759"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IPropertyAccessorProvider
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetPropertyAccessor(out IPropertyAccessor accessor);
    }
    /// <summary>
    /// IPointerGetter, IPointerProvider and IPointerSource follow the same pattern as the IntPtr
    /// interfaces. They have identical signatures, and only their GUIDs set them apart when the
    /// runtime queries for them.
    /// </summary>
    [ComImport,
    Guid("AF65039F-C4D0-4C85-8CB0-AE060EDDC0B9"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IPointerGetter
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetPointer(out IntPtr pointer);
    }
    [ComImport,
    Guid("4501543C-E0FF-46F2-AC34-883E0796EB1D"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IPointerProvider
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetPointer(out IntPtr pointer);
    }
    [ComImport,
    Guid("97959903-651E-4F68-BA42-1FA61508F189"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IPointerSource
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetPointer(out IntPtr pointer);
    }
    /// <summary>
    /// Returns a single unsigned 32-bit value. As everywhere in these declarations, the value can
    /// be trusted only when the HRESULT signals success.
    /// </summary>
    [ComImport,
    Guid("5FA28BFC-7934-42F4-BED8-8744D62D210F"),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IValueGetter
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int GetValue(out uint value);
    }
}
