// Стенд: клиент Payload (сервер недоступен), отвечает из хранилища в памяти, которое заполняют тесты.
using System.Collections.Concurrent;
using System.Threading.Tasks;
using Clients.Payload.Interfaces;
using Clients.Payload.Models;
using Newtonsoft.Json.Linq;

namespace Clients.Payload.Client;

public class PayloadClient : IPayloadClient
{
    public static ConcurrentDictionary<string, JObject> Store { get; } = new();

    public Task<PayloadResponse> GetInfoAsync(string key, int timeout) =>
        Task.FromResult(new PayloadResponse
        {
            Payload = key != null && Store.TryGetValue(key, out var payload) ? payload.DeepClone() : null
        });
}
