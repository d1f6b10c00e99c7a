// Стенд: клиент Payload (сервер недоступен) — ответ с пэйлоадом.
namespace Clients.Payload.Models;

/// <summary>Пэйлоад под ключом (JObject; null — ключа нет).</summary>
public class PayloadResponse
{
    public object Payload { get; set; }
}
