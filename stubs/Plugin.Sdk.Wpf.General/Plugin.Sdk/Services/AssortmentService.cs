// Стенд: библиотека производителя Plugin.Sdk (не раздаётся) — поиск продуктов в номенклатуре терминала.
using System.Linq;
using Plugin.Sdk.Interfaces;
using Resto.Front.Api;
using Resto.Front.Api.Data.Assortment;

namespace Plugin.Sdk.Services;

public sealed class AssortmentService : IAssortmentService
{
    private readonly IOperationService _operations;

    public AssortmentService(IOperationService operations)
    {
        _operations = operations;
    }

    public IProduct GetProductByIdentifier(string sku) =>
        string.IsNullOrWhiteSpace(sku) ? null : _operations.GetProducts().FirstOrDefault(p => p.Number == sku.Trim());
}
