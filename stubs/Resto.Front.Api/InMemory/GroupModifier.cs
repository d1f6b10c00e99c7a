// Стенд: iikoFront Resto.Front.Api V8.
using System.Collections.Generic;
using Resto.Front.Api.Data.Assortment;

namespace Resto.Front.Api.InMemory;

internal sealed class GroupModifier : IGroupModifier
{
    public IProductGroup ProductGroup { get; set; }
    public int MinimumAmount { get; set; }
    public int MaximumAmount { get; set; }
    public IReadOnlyList<IChildModifier> Items { get; set; }
}
