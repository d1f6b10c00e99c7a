/*
 * Contract covering the brand name, the product send settings and sending the nomenclature.
 */
using Plugin.App.Models;

namespace Plugin.App.Interfaces
{
    public interface ISailPlayBasketService
    {
        void UpdateBrandName();

        ProductSendSettings GetSendingSettings();

        void SendNomenclature();
    }
}
