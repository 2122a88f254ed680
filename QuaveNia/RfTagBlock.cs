/*
 * Wrapper type for one block of a tag, as IIRfTag.GetBlock hands it back; no member of it is
 * called by these files.
 */
namespace QuaveNia
{
    public interface RfTagBlock
    {
    }
}
