// Стенд: клиент SailPlay (сервер недоступен) — общая часть клиентов, отвечает из SailPlayServer в памяти.
using System.Net;
using Clients.SailPlay.Enums;
using Clients.SailPlay.ResponceContent;
using Clients.SailPlay.Services;
using Newtonsoft.Json;
using RestSharp;

namespace Clients.SailPlay;

public abstract class SailPlayClientBase
{
    protected static SailPlayServer Server => SailPlayServer.Current;

    protected static T Copy<T>(T value) => JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(value));

    /// <summary>
    /// Fail also answers HTTP 200 here. No RestSharp request is sent, so network errors and
    /// timeouts never occur.
    /// </summary>
    protected static RestResponse<T> Answer<T>(T data, ResponceStatus status = ResponceStatus.Success)
        where T : BaseResponceContent
    {
        var copy = Copy(data);
        copy.Status = status;
        return new RestResponse<T>(new RestRequest())
        {
            Data = copy,
            Content = JsonConvert.SerializeObject(copy),
            StatusCode = HttpStatusCode.OK,
            ResponseStatus = ResponseStatus.Completed,
            IsSuccessStatusCode = true
        };
    }

    protected static RestResponse<T> Fail<T>(string message) where T : BaseResponceContent, new() =>
        Answer(new T { Message = message }, ResponceStatus.Error);
}
