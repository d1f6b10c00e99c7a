// Стенд: клиент Payload (сервер недоступен).
using System.Threading.Tasks;
using Clients.Payload.Models;

namespace Clients.Payload.Interfaces;

public interface IPayloadClient
{
    Task<PayloadResponse> GetInfoAsync(string key, int timeout);
}
