// Стенд: клиент Payload (сервер недоступен).
using System.Threading.Tasks;
using Clients.Payload.Models;

namespace Clients.Payload.Interfaces;

/// <summary>Пэйлоады по ключу.</summary>
public interface IPayloadClient
{
    Task<PayloadResponse> GetInfoAsync(string key, int timeout);
}
