// Стенд: iikoFront Resto.Front.Api V8.
using Resto.Front.Api.Data.Orders;

namespace Resto.Front.Api.InMemory;

internal sealed class CompoundItem : CookingItem, IOrderCompoundItem
{
    public CompoundComponent Primary { get; set; }
    public CompoundComponent Secondary { get; set; }
    public override decimal ResultSum => (Price + ModifiersSum + (Primary?.ModifiersSum ?? 0) + (Secondary?.ModifiersSum ?? 0)) * Amount;
    IOrderCompoundItemComponent IOrderCompoundItem.PrimaryComponent => Primary;
    IOrderCompoundItemComponent IOrderCompoundItem.SecondaryComponent => Secondary;

    public override OrderEntry Copy()
    {
        var copy = (CompoundItem)base.Copy();
        copy.Primary = (CompoundComponent)Primary?.Copy();
        copy.Secondary = (CompoundComponent)Secondary?.Copy();
        return copy;
    }
}
