using System.Collections.Generic;

namespace Plugin.App.Models.GuestScreen;

/// <summary>
/// Акция для гостевого экрана
/// </summary>
public class Promotion
{
    /// <summary>Ссылка на картинку</summary>
    public string ImageUrl { get; set; }

    /// <summary>Название</summary>
    public string Name { get; set; }

    /// <summary>Цена</summary>
    public decimal Price { get; set; }

    /// <summary>Теги (тип акции)</summary>
    public List<string> Tags { get; set; }
}
