/*
 * Two right-side positions, top or bottom; TopRight is the default.
 */
namespace RealPresenceContent.View
{
    public enum BubbleProjecturePosition
    {
        TopRight,
        BottomRight
    }
}
