/*
 * Tag kind that IIRfTags names and creates. No member is named by the files that use it, so none is declared here.
 */
namespace QuaveNia
{
    public enum enumRfTagID
    {
    }
}
