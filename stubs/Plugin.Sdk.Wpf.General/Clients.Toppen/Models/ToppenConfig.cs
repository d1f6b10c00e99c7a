// Стенд: настройки Toppen (библиотека производителя недоступна).
namespace Clients.Toppen.Models;

public class ToppenConfig
{
    public string CodePrefix { get; set; }

    public int CodeLength { get; set; }
}
