/*
 * Handler type for reading a data-source value; the value comes back through ref Value.
 */
namespace QuaveNia
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate bool IIRfTagEvent_GetDataSourceValueEventHandler([MarshalAs(UnmanagedType.Struct)] object item, [MarshalAs(UnmanagedType.Struct)] ref object Value);
}
