/*
 * Handler type for the system information callback; its string goes back as a BSTR.
 */
namespace QuaveNia
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    [return: MarshalAs(UnmanagedType.BStr)]
    public delegate string IIRfTagEvent_GetSystemInfoEventHandler(int group, [MarshalAs(UnmanagedType.BStr)] string format);
}
