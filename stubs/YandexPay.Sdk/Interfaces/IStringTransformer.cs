// Стенд: библиотека производителя YandexPay.Sdk (не раздаётся) — преобразование отсканированной строки.
namespace YandexPay.Sdk.Interfaces;

/// <summary>Преобразует отсканированную строку перед разбором.</summary>
public interface IStringTransformer
{
    string Transform(string value);
}
