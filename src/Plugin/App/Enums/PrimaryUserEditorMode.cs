/*
 * Registration is pinned to zero, so it is the default; NewCard follows as one.
 */
namespace Plugin.App.Enums
{
    public enum PrimaryUserEditorMode
    {
        Registration = 0,
        NewCard
    }
}
