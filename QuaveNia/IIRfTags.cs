/*
 * Declares the factory dispinterface that names tag kinds and creates tags, either new for a given
 * enumRfTagID or rebuilt from a stream passed as a bare IUnknown.
 */
namespace QuaveNia
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("FCBCDB59-C2A5-4420-8579-083055AE9798"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable), ComImport]
    public interface IIRfTags
    {
        [DispId(2), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetName([In] enumRfTagID Index);
        /// <summary>
        /// Returns the RfTag wrapper type, marshaled as a COM interface pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(3)]
        [return: MarshalAs(UnmanagedType.Interface)]
        RfTag GetNew([In] enumRfTagID Index);
        [DispId(5), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        RfTag GetNewFromStream([MarshalAs(UnmanagedType.IUnknown)] object Stream);
    }
}
