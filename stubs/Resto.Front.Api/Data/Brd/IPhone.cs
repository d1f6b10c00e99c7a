// Стенд: iikoFront Resto.Front.Api V8.
namespace Resto.Front.Api.Data.Brd;

/// <summary>Телефон клиента.</summary>
public interface IPhone
{
    string Value { get; }
    bool IsMain { get; }
}
