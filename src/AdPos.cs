public enum AdPos
{
    /// <summary>
    /// Values are single bits so positions can be combined with bitwise OR.
    /// </summary>
    LEFT = 0x1,      // Flags the view against the left wall
    TOP = 0x2,      // Flags the view against the top wall
    RIGHT = 0x4,      // Flags the view against the right wall
    BOTTOM = 0x8,      // Flags the view against the bottom wall
    CENTER_VERTICAL = 0x10,     // Flags the view to be vertically centered
    CENTER_HORIZONTAL = 0x20,     // Flags the view to be horizontally centered
    /// <summary>
    /// Standalone bit, separate from the two single-axis centering flags.
    /// </summary>
    CENTER = 0x40,
};
