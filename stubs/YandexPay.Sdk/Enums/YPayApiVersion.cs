// Стенд: библиотека производителя YandexPay.Sdk (не раздаётся) — версия API Яндекс Пэй.
namespace YandexPay.Sdk.Enums;

public enum YPayApiVersion
{
    V1 = 1,
    V4 = 4
}
