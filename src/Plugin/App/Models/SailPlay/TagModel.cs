namespace Plugin.App.Models.SailPlay;

/// <summary>
/// Тег гостя SailPlay
/// </summary>
public class TagModel
{
    /// <summary>Значение тега</summary>
    public string TagValue { get; set; }
}
