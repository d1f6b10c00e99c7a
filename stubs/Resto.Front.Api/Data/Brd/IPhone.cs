// Стенд: iikoFront Resto.Front.Api V8.
namespace Resto.Front.Api.Data.Brd;

public interface IPhone
{
    string Value { get; }
    bool IsMain { get; }
}
