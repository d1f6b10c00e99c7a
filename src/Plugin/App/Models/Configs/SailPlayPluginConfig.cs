using Clients.SailPlay.Models;
using Clients.Toppen.Models;
using YandexPay.Sdk.Models;

namespace Plugin.App.Models.Configs;

/// <summary>
/// Конфигурация плагина SailPlay (файл sailplay_plugin_config.json)
/// </summary>
public class SailPlayPluginConfig
{
    /// <summary>Учётная запись SailPlay</summary>
    public SailPlayConfig FirstSailPlayAccount { get; set; }

    /// <summary>Настройки Toppen</summary>
    public ToppenConfig ToppenConfig { get; set; } = new ToppenConfig();

    /// <summary>Настройки Яндекс Пэй</summary>
    public YPayConfiguration YaPayConfig { get; set; } = new YPayConfiguration();

    /// <summary>Плагин выключен</summary>
    public bool PluginDisabled { get; set; }

    /// <summary>Не показывать выбор действия, если у заказа есть гость</summary>
    public bool SkipActionChoice { get; set; }

    /// <summary>Тёмная тема</summary>
    public bool DarkMode { get; set; }

    /// <summary>Разрешено списание баллов</summary>
    public bool IsBonusesUse { get; set; }

    /// <summary>Печатать дополнительную информацию</summary>
    public bool PrintAdditionalInformation { get; set; }

    /// <summary>Показывать окно лояльности автоматически</summary>
    public bool AutoShowLoyalty { get; set; }

    /// <summary>Автоматическая регистрация гостей</summary>
    public bool AutoRegistrationEnabled { get; set; }

    /// <summary>Регистрация гостей разрешена</summary>
    public bool RegistrationEnabled { get; set; }

    /// <summary>Допустимая длина номера карты: "10" или "8-12"</summary>
    public string RangeCountCharCardNumber { get; set; }

    /// <summary>Правило обработки заказов</summary>
    public OrderHandlingRule OrderHandlingRule { get; set; }

    /// <summary>
    /// Правило сканирования: регулярное выражение, из совпадения которого берётся значение
    /// (первая группа, если есть). Пусто — значение не меняется.
    /// </summary>
    public string ScanRule { get; set; }

    /// <summary>Настройки отправки номенклатуры в SailPlay</summary>
    public ProductSendSettings ProductSendSettings { get; set; }
}
