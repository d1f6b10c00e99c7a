using System;
using System.Collections.Generic;

namespace Plugin.App.Models.GuestScreen;

/// <summary>
/// Данные лояльности для плагина гостевого экрана
/// </summary>
public class LoyaltyData
{
    /// <summary>Картинки акций для приветствия (без заказа)</summary>
    public List<string> GreetingPromoImages { get; set; }

    /// <summary>Акции с картинками</summary>
    public List<Promotion> Promotions { get; set; }

    /// <summary>Продукты, которые не показываются</summary>
    public List<Guid> IgnoredProductsIds { get; set; }

    /// <summary>Баллы, которые гость списывает</summary>
    public decimal ExternalLoyaltyBonusSpent { get; set; }

    /// <summary>Рекомендации</summary>
    public List<Recomendation> Recomendations { get; set; }

    /// <summary>Названия применённых акций</summary>
    public List<string> PromotionsAppliedNames { get; set; }

    /// <summary>Количество применённых акций</summary>
    public int PromotionsApplied { get; set; }

    /// <summary>Баллы гостя</summary>
    public int ClientPointsTotal { get; set; }

    /// <summary>Ожидаемая скидка</summary>
    public decimal ExceptedDiscount { get; set; }

    /// <summary>Баллы, которые гость может списать</summary>
    public decimal ClientPointsAvailable { get; set; }

    /// <summary>Баллы, начисляемые за заказ</summary>
    public int OrderPointsEarned { get; set; }

    /// <summary>Списание баллов разрешено</summary>
    public bool BonusSpendEnabled { get; set; }

    /// <summary>Лояльность включена</summary>
    public bool LoyaltyEnabled { get; set; }

    /// <summary>Начисление баллов включено</summary>
    public bool BonusEarnEnabled { get; set; }
}
