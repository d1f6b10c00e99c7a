/*
 * Boolean checks for two kinds of scanned check-in code, a phone number and a card number.
 */
namespace Plugin.App.Interfaces
{
    public interface IValidateService
    {
        bool ToppenCheckin(string scannedCode);

        bool QuickCheckin(string scannedCode);

        bool Phone(string phoneNumber);

        bool Card(string cardNumber);
    }
}
