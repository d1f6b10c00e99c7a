// Стенд: клиент SailPlay (сервер недоступен) — категория корзины.
namespace Clients.SailPlay.Models;

public class BasketCategory
{
    public string Sku { get; set; }

    public string Name { get; set; }

    public string ParentSku { get; set; }
}
