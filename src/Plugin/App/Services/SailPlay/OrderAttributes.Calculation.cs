/*
 * Calculation properties of the partial OrderAttributes class, which ISailPlayAttributesService
 * returns. The nullable properties start as null. The two collections start empty, so callers can
 * add to them without a null check.
 */
using System.Collections.Generic;
using Clients.SailPlay.Params;

namespace Plugin.App.Services.SailPlay
{
    public partial class OrderAttributes
    {
        public string PromoCode { get; set; }

        public bool? WriteOffForOrder { get; set; }

        public decimal? DiscountAmount { get; set; }

        public decimal? DiscountAmountForOrder { get; set; }

        public ICollection<OrderAttribute> OrderAttr { get; set; } = new List<OrderAttribute>();

        public List<AttributeDish> AttrDishes { get; set; } = new List<AttributeDish>();

        public decimal? MarketingActionBonus { get; set; }
        public decimal? DiscountActionBonus { get; set; }
    }
}
