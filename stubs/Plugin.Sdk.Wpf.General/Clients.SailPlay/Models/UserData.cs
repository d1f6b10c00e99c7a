// Стенд: клиент SailPlay (сервер недоступен) — гость SailPlay.
using System.Collections.Generic;
using Clients.SailPlay.Enums;
using Clients.SailPlay.ResponceContent;

namespace Clients.SailPlay.Models;

public class UserData : BaseResponceContent
{
    public long Id { get; set; }

    public string OriginUserId { get; set; }

    public string Phone { get; set; }

    public string FirstName { get; set; }

    public string MiddleName { get; set; }

    public string LastName { get; set; }

    public string BirthDate { get; set; }

    public Gender? Sex { get; set; }

    public UserPoints Points { get; set; } = new();

    public List<string> Tags { get; set; } = new();

    public List<string> GiftSkus { get; set; } = new();
}
