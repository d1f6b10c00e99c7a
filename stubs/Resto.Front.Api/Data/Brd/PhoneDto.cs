// Стенд: iikoFront Resto.Front.Api V8.
namespace Resto.Front.Api.Data.Brd;

public sealed class PhoneDto : IPhone
{
    public string Value { get; set; }

    public bool IsMain { get; set; }
}
