// Стенд: библиотека производителя YandexPay.Sdk (не раздаётся) — преобразование отсканированной строки.
namespace YandexPay.Sdk.Interfaces;

public interface IStringTransformer
{
}
