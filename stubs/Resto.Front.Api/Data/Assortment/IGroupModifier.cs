// Стенд: iikoFront Resto.Front.Api V8.
using System.Collections.Generic;

namespace Resto.Front.Api.Data.Assortment;

public interface IGroupModifier
{
    IProductGroup ProductGroup { get; }
    int MinimumAmount { get; }
    int MaximumAmount { get; }
    IReadOnlyList<IChildModifier> Items { get; }
}
