/*
 * Declares SailPlayOrderSenderService as a sealed class with no members, state or behavior.
 */
using Plugin.App.Enums;
using Plugin.App.Interfaces;
using Plugin.App.Models;
using Plugin.App.Models.SailPlay;
using Plugin.Sdk.Services;
using YandexPay.Sdk.Interfaces;

namespace Plugin.App.Services.SailPlay
{
    public sealed class SailPlayOrderSenderService
    {
    }
}
