/*
 * Dialog kind that IIRfTag shows and ends. No member is named by the files that use it, so none is declared here.
 */
namespace QuaveNia
{
    public enum enumRfTagDlg
    {
    }
}
