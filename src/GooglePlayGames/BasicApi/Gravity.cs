/*
 * Popup placement on Android; the members carry explicit hex values rather than sequential
 * numbers.
 */
namespace GooglePlayGames.BasicApi  
{
    /// <summary>
    /// The direction to show popups on Android.
    /// </summary>
    public enum Gravity
    {
        TOP = 0x30,
        BOTTOM = 0x50,
        LEFT = 0x03,
        RIGHT = 0x05,
        CENTER_HORIZONTAL = 0x01
    }
}
