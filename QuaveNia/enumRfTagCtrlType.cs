/*
 * Control type of a property appended through IIRfTag.AppendProperty. No member is named by the files that use it, so none is declared here.
 */
namespace QuaveNia
{
    public enum enumRfTagCtrlType
    {
    }
}
