/*
 * Handler type for writing a data-source value; both arguments arrive as VARIANTs.
 */
namespace QuaveNia
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate bool IIRfTagEvent_SetDataSourceValueEventHandler([MarshalAs(UnmanagedType.Struct)] object item, [MarshalAs(UnmanagedType.Struct)] object Value);
}
