/*
 * Tells how a guest was identified at check-in; Unknown is zero, so it is the default value.
 */
namespace Plugin.App.Enums
{
    public enum CheckInType
    {
        Unknown,
        Card,
        Phone
    }
}
