// Стенд: клиент SailPlay (сервер недоступен) — общая часть ответов.
using Clients.SailPlay.Enums;

namespace Clients.SailPlay.ResponceContent;

public class BaseResponceContent
{
    public ResponceStatus Status { get; set; }

    public int? StatusCode { get; set; }

    public string Message { get; set; }
}
