namespace Plugin.App.Models;

/// <summary>
/// Настройки отправки номенклатуры в корзину SailPlay
/// </summary>
public class ProductSendSettings
{
    /// <summary>Бренд, под которым отправляется номенклатура; пусто — бренд не отправляется</summary>
    public string BrandName { get; set; }
}
