/*
 * Data types a block appended through IIRfTag.AppendBlock supports. No member is named by the files that use it, so none is declared here.
 */
namespace QuaveNia
{
    public enum enumRfTagBlockDataType
    {
    }
}
