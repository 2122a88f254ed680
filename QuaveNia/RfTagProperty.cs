/*
 * Wrapper type for one property of a tag, as IIRfTag.GetProperty and GetPropertyID hand it back;
 * no member of it is called by these files.
 */
namespace QuaveNia
{
    public interface RfTagProperty
    {
    }
}
