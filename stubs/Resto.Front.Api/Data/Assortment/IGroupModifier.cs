// Стенд: iikoFront Resto.Front.Api V8.
using System.Collections.Generic;

namespace Resto.Front.Api.Data.Assortment;

/// <summary>Групповая модификация блюда: группа модификаторов и ограничения на их количество.</summary>
public interface IGroupModifier
{
    IProductGroup ProductGroup { get; }
    int MinimumAmount { get; }
    int MaximumAmount { get; }
    IReadOnlyList<IChildModifier> Items { get; }
}
