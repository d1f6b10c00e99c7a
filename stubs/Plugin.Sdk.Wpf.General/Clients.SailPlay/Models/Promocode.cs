// Стенд: клиент SailPlay (сервер недоступен) — промокод.
using Clients.SailPlay.ResponceContent;

namespace Clients.SailPlay.Models;

public class Promocode : BaseResponceContent
{
    public string Code { get; set; }

    public bool IsAvailable { get; set; }
}
