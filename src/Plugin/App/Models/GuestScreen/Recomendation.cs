namespace Plugin.App.Models.GuestScreen;

/// <summary>
/// Рекомендуемое блюдо для гостевого экрана
/// </summary>
public class Recomendation
{
    /// <summary>Название</summary>
    public string Name { get; set; }

    /// <summary>Цена</summary>
    public decimal Price { get; set; }
}
