/*
 * Handler type for error reports; the handler may write back through ref Value.
 */
namespace QuaveNia
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate bool IIRfTagEvent_SetErrorEventHandler(enumErrorCode code, [MarshalAs(UnmanagedType.Struct)] object item, [MarshalAs(UnmanagedType.Struct)] ref object Value);
}
