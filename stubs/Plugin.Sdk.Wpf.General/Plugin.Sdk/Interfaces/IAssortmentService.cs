// Стенд: библиотека производителя Plugin.Sdk (не раздаётся) — номенклатура терминала.
using Resto.Front.Api.Data.Assortment;

namespace Plugin.Sdk.Interfaces;

/// <summary>Поиск продуктов номенклатуры терминала.</summary>
public interface IAssortmentService
{
    /// <summary>Продукт по артикулу (SKU); null — не найден.</summary>
    IProduct GetProductByIdentifier(string sku);
}
