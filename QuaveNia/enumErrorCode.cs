/*
 * Error code the component passes to the SetError callback. No member is named by the files that use it, so none is declared here.
 */
namespace QuaveNia
{
    public enum enumErrorCode
    {
    }
}
