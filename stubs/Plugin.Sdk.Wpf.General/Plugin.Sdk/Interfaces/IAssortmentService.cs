// Стенд: библиотека производителя Plugin.Sdk (не раздаётся) — номенклатура терминала.
using Resto.Front.Api.Data.Assortment;

namespace Plugin.Sdk.Interfaces;

public interface IAssortmentService
{
    IProduct GetProductByIdentifier(string sku);
}
