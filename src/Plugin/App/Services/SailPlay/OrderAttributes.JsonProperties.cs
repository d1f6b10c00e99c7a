/*
 * Maps order attributes onto snake_case JSON keys for Newtonsoft.Json. Members marked
 * NullValueHandling.Ignore are nullable and left out of the output when null. Members without that
 * setting follow the serializer's own null handling, and non-nullable value types are always
 * written with a value.
 */
using System;

using Newtonsoft.Json;

namespace Plugin.App.Services.SailPlay
{
    public partial class OrderAttributes
    {
        [JsonProperty("payment_method")]
        public string PaymentMethod { get; set; }

        [JsonProperty("delivery_type")]
        public string DeliveryType { get; set; }

        /// <summary>
        /// Non-nullable, so an unset value is written as default(DateTime) rather than omitted.
        /// </summary>
        [JsonProperty("open_date_time")]
        public DateTime OpenDateTime { get; set; }
        /// <summary>
        /// Only this key string is written for the close time, so any reader of this JSON has to
        /// match it exactly as spelled here.
        /// </summary>
        [JsonProperty("close_sate_time", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? CloseDateTime { get; set; }


        [JsonProperty("cashier_id", NullValueHandling = NullValueHandling.Ignore)]
        public Guid? CashierId { get; set; }

        [JsonProperty("cashier_name", NullValueHandling = NullValueHandling.Ignore)]
        public string CashierName { get; set; }


        [JsonProperty("waiter_id", NullValueHandling = NullValueHandling.Ignore)]
        public Guid? WaiterId { get; set; }

        [JsonProperty("waiter_name", NullValueHandling = NullValueHandling.Ignore)]
        public string WaiterName { get; set; }

        /// <summary>
        /// Nullable so that an unknown balance is dropped from the JSON rather than sent as 0.
        /// </summary>
        [JsonProperty("before_total_points", NullValueHandling = NullValueHandling.Ignore)]
        public int? BeforeTotalPoints { get; set; }


        [JsonProperty("source", NullValueHandling = NullValueHandling.Ignore)]
        public string Source { get; set; }


        /// <summary>
        /// A plain bool is never omitted, so false is written explicitly.
        /// </summary>
        [JsonProperty("write_off")]
        public bool WriteOff { get; set; }


        /// <summary>
        /// Three states reach the JSON: true, false, or an absent key when null.
        /// </summary>
        [JsonProperty("check_in_by_hand", NullValueHandling = NullValueHandling.Ignore)]
        public bool? CheckInByHand { get; set; }


        [JsonProperty("not_discount")]
        public bool NotDiscount { get; set; }


        [JsonProperty("external_discount", NullValueHandling = NullValueHandling.Ignore)]
        public decimal? ExternalDiscount { get; set; }

        [JsonProperty("external_discount_payment", NullValueHandling = NullValueHandling.Ignore)]
        public decimal? ExternalDiscountPayment { get; set; }


        [JsonProperty("plugin_version")]
        public string PluginVersion { get; set; }


        [JsonProperty("order_status")]
        public string OrderStatus { get; set; }

        [JsonProperty("restaurant_name")]
        public string RestaurantName { get; set; }

        [JsonProperty("terminal_group_name")]
        public string TerminalGroupName { get; set; }

        [JsonProperty("terminal_name")]
        public string TerminalName { get; set; }


        [JsonProperty("is_order_split", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsOrderSplit { get; set; }

        /// <summary>
        /// Child orders are carried as one string, not a JSON array.
        /// </summary>
        [JsonProperty("child_orders", NullValueHandling = NullValueHandling.Ignore)]
        public string ChildOrders { get; set; }


        [JsonProperty("timeout", NullValueHandling = NullValueHandling.Ignore)]
        public bool? Timeout { get; set; }

        [JsonProperty("expected_discount_missing", NullValueHandling = NullValueHandling.Ignore)]
        public bool? ExpectedDiscountMissing { get; set; }

        /// <summary>
        /// The attribute name is emitted verbatim, including capitals and the dot.
        /// </summary>
        [JsonProperty("Ready_to_YA.PAY", NullValueHandling = NullValueHandling.Ignore)]
        public string ReadyToYA { get; set; }


        [JsonProperty("payment_type")]
        public string PaymentType { get; set; }
    }
}
