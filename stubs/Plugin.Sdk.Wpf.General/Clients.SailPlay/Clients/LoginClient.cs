// Стенд: клиент SailPlay (сервер недоступен) — его не вызывает ни один код.
using Clients.SailPlay.Interfaces;

namespace Clients.SailPlay.Clients;

/// <summary>Вход в SailPlay (не вызывается).</summary>
public class LoginClient : ILoginClient
{
}
