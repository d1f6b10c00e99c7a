using System;

namespace Plugin.App.Models.SailPlay;

/// <summary>
/// Модификатор в окне выбора модификаторов
/// </summary>
public class ModifyItem
{
    /// <summary>Id продукта-модификатора</summary>
    public Guid Id { get; set; }

    /// <summary>Название</summary>
    public string Name { get; set; }

    /// <summary>Выбранное количество</summary>
    public int Amount { get; set; }

    /// <summary>Максимальное количество</summary>
    public int MaxAmount { get; set; }

    /// <summary>Минимальное количество</summary>
    public int MinAmount { get; set; }

    /// <summary>Достигнут максимум</summary>
    public bool IsMaxAmount { get; set; }

    /// <summary>Достигнут минимум</summary>
    public bool IsMinAmount { get; set; }
}
