// Стенд: клиент SailPlay (сервер недоступен) — товар корзины.
namespace Clients.SailPlay.Models;

public class BasketProduct
{
    public string Sku { get; set; }

    public string Name { get; set; }

    public decimal Price { get; set; }

    public string CategorySku { get; set; }
}
