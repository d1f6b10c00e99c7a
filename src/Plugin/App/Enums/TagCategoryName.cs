/*
 * Selects the category for ISailPlayUserService.GetCategoryTags; Unknown is zero, so it is the
 * default value.
 */
namespace Plugin.App.Enums
{
    public enum TagCategoryName
    {
        Unknown,
        Visible,
        Manual,
        FromLocalConfig
    }
}
