/*
 * Declares the callbacks the component raises through its connection point: describing and reading
 * data-source items, writing them, fetching system information and reporting errors. The sink
 * helper's methods carry the same signatures and forward each call to a host delegate.
 */
namespace QuaveNia
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("E944219D-60B3-4031-96F6-F30AE8EE7AB1"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface IIRfTagEvent
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDataSourceDesc([MarshalAs(UnmanagedType.Struct)] object item, [MarshalAs(UnmanagedType.BStr)] string format);
        /// <summary>
        /// Value is a ref VARIANT, so a handler hands its answer back by assigning Value and
        /// returns a bool alongside it.
        /// </summary>
        [DispId(2), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool GetDataSourceValue([MarshalAs(UnmanagedType.Struct)] object item, [MarshalAs(UnmanagedType.Struct)] ref object Value);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(3), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        string GetSystemInfo(int group, [MarshalAs(UnmanagedType.BStr)] string format);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(4)]
        bool SetDataSourceValue([MarshalAs(UnmanagedType.Struct)] object item, [MarshalAs(UnmanagedType.Struct)] object Value);
        /// <summary>
        /// SetError also passes Value by ref, letting the handler write a value back along with its
        /// bool answer.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(5)]
        bool SetError(enumErrorCode code, [MarshalAs(UnmanagedType.Struct)] object item, [MarshalAs(UnmanagedType.Struct)] ref object Value);
    }
}
