/*
 * Declares the dispatch interface through which the host works with one tag: fetching blocks and
 * properties, appending and deleting them, showing and ending dialogs, drawing to a device
 * context, saving and loading through a stream or a file, and reading or setting values tied to
 * named linked objects. Calls are bound by the DispId on each member.
 */
namespace QuaveNia
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// InterfaceIsIDispatch makes the runtime bind each call by DispId rather than by vtable slot;
    /// the DispIds, not the declaration order, must match the component.
    /// </summary>
    [ComImport, Guid("19889854-F666-4034-93B2-C6FD03219526"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface IIRfTag
    {
        /// <summary>
        /// Blocks and properties come back as the RfTagBlock and RfTagProperty wrapper types,
        /// marshaled as COM interface pointers.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(5), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        RfTagBlock GetBlock([In] int Index);
        [DispId(6)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        RfTagProperty GetProperty([In] int Index);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(7)]
        int ShowDialog([In] enumRfTagDlg Type, [In] int Options, [In] int Parent);
        /// <summary>
        /// Looks a property up by its enumRfTagPropertyID value, while GetProperty takes a position
        /// index.
        /// </summary>
        [DispId(8)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        RfTagProperty GetPropertyID([In] enumRfTagPropertyID Index);
        /// <summary>
        /// hdc is declared with the OLE_HANDLE alias and carried as an int.
        /// </summary>
        [DispId(9), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool Render([In, ComAliasName("stdole.OLE_HANDLE")] int hdc, [In] int x, [In] int y, [In] int cx, [In] int cy, [In] int rotation);
        /// <summary>
        /// Stream is marshaled as a bare IUnknown pointer, so any COM object can be passed; Storing
        /// is an int flag, not a bool.
        /// </summary>
        [DispId(10), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool Serialize([In, MarshalAs(UnmanagedType.IUnknown)] object Stream, [In] int Storing);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(12)]
        bool EndDialog([In] enumRfTagDlg Dialog, [In] int Result);
        [DispId(13), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void BoundingRect(int rect);
        /// <summary>
        /// get_ and set_ with SpecialName and the shared DispId 0x10 form one parameterized
        /// property keyed by a linked object's name; C# calls them as plain methods, and the setter
        /// takes the new text as p1.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x10)]
        string get_BlocksValueWithLinkedObject([MarshalAs(UnmanagedType.BStr)] string LinkedObjectName);
        [SpecialName, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(0x10)]
        void set_BlocksValueWithLinkedObject([MarshalAs(UnmanagedType.BStr)] string LinkedObjectName, [MarshalAs(UnmanagedType.BStr)] string p1);
        /// <summary>
        /// Like Serialize, but with a file name passed as a BSTR in place of a stream.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x11)]
        bool SourceFile([In, MarshalAs(UnmanagedType.BStr)] string FileName, [In] int Storing);
        [DispId(0x12), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void RenameLinkedObject([In, MarshalAs(UnmanagedType.BStr)] string OldName, [MarshalAs(UnmanagedType.BStr), In] string NewName);
        [DispId(0x15), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int AppendBlock([MarshalAs(UnmanagedType.BStr)] string Name, [In] int Size, [In] enumRfTagBlockAttribute SupportedAttributes, [In] enumRfTagBlockDataType SupportedDataTypes, [In] int Range);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x16)]
        int DeleteBlock([In] int Index, [In] int Range);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x17)]
        int AppendProperty([MarshalAs(UnmanagedType.BStr)] string Name, [In] int ID, [In] int DataType, [In] enumRfTagCtrlType CtrlType, [MarshalAs(UnmanagedType.BStr)] string Entries, [In] int Flags, [In] int Range);
        [DispId(0x18), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int DeleteProperty([In] int Index, [In] int Range);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x1c)]
        void ClearAllBlocksStoredValues();
        [DispId(0x1d), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool StoreBlocksValues([In] int Index);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(30)]
        bool RestoreBlocksValues([In] int Index);
        [DispId(0x1f), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void UpdateData(int Retrieve);
        /// <summary>
        /// item travels as a VARIANT and format as a BSTR, the same pair the GetDataSourceDesc
        /// callback receives.
        /// </summary>
        [DispId(0x20), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLinkedObjectInfo([MarshalAs(UnmanagedType.Struct)] object item, [MarshalAs(UnmanagedType.BStr)] string format);
    }
}
