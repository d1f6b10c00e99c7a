/*
 * Two opening modes; Default is zero, and WithoutActionChoice is the only other choice.
 */
namespace Plugin.App.Enums
{
    public enum OpenKind
    {
        Default,
        WithoutActionChoice
    }
}
