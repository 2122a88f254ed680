/*
 * Host handler type for the description callback; ComVisible(false) keeps it out of COM's view.
 */
namespace QuaveNia
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    [return: MarshalAs(UnmanagedType.BStr)]
    public delegate string IIRfTagEvent_GetDataSourceDescEventHandler([MarshalAs(UnmanagedType.Struct)] object item, [MarshalAs(UnmanagedType.BStr)] string format);
}
