// Стенд: клиент Payload (сервер недоступен) — ответ с пэйлоадом.
namespace Clients.Payload.Models;

public class PayloadResponse
{
    public object Payload { get; set; }
}
