/*
 * Property ID by which IIRfTag.GetPropertyID looks a property up. No member is named by the files that use it, so none is declared here.
 */
namespace QuaveNia
{
    public enum enumRfTagPropertyID
    {
    }
}
