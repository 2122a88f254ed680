/*
 * The tag's wrapper type over IIRfTag, as IIRfTags.GetNew and GetNewFromStream hand it back; it
 * carries IIRfTag's interface ID, so every IIRfTag call works on it.
 */
namespace QuaveNia
{
    using System.Runtime.InteropServices;

    [ComImport, Guid("19889854-F666-4034-93B2-C6FD03219526")]
    public interface RfTag : IIRfTag
    {
    }
}
