/*
 * Plain enum naming three fade-cancel choices, valued 0 to 2 in order.
 */
namespace XNALibrary
{
    public enum FadeCancelOptions
    {
        Source,
        Target,
        Current
    }
}
