/*
 * Passed to guest and new-card creation in ISailPlayUserService; Handle is zero, so it is the
 * default.
 */
namespace Plugin.App.Enums
{
    public enum RegistrationType
    {
        Handle,
        Auto
    }
}
