/*
 * Result type of IOrderPromocodeService.CheckPromocode; Ok is zero, so it is the default value.
 */
namespace Plugin.App.Enums
{
    public enum PromocodeStatus
    {
	    Ok,
		NotFound,
	    NotAvailable
    }
}
