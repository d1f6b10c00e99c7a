using System;

namespace Plugin.App.Models.SailPlay;

/// <summary>
/// Блюдо гостя SailPlay (подарок), найденное в номенклатуре iiko
/// </summary>
public class AttributeDishItem
{
    /// <summary>SKU в SailPlay (артикул iiko)</summary>
    public string Sku { get; set; }

    /// <summary>Id продукта iiko</summary>
    public Guid ProductId { get; set; }

    /// <summary>Название</summary>
    public string Name { get; set; }

    /// <summary>Цена</summary>
    public decimal Price { get; set; }
}
