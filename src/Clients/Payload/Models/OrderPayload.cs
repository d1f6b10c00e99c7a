using System;
using System.Collections.Generic;
using Clients.SailPlay.Params;
using Newtonsoft.Json;

namespace Clients.Payload.Models;

/// <summary>
/// Доп. информация о заказе
/// </summary>
public class OrderPayload
{
    /// <summary>
    /// ID точки продаж
    /// </summary>
    [JsonProperty("store_department_id")]
    public string StoreDepartmentId { get; set; }

    /// <summary>
    /// GUID терминала
    /// </summary>
    [JsonProperty("terminal_id")]
    public Guid TerminalId { get; set; }

    /// <summary>
    /// Номер чека
    /// </summary>
    [JsonProperty("component_key")]
    public string ComponentKey { get; set; }

    /// <summary>
    /// GUID заказа iiko
    /// </summary>
    [JsonProperty("iiko_order_id")]
    public Guid OrderId { get; set; }

    /// <summary>
    /// id заказа SailPlay
    /// </summary>
    [JsonProperty("sailplay_order_id")]
    public string OrderIdSailPlay { get; set; }

    /// <summary>
    /// Доп. информация об операции
    /// </summary>
    [JsonProperty("order_info")]
    public Dictionary<CalcParam, object> OrderInfo { get; set; }
}
