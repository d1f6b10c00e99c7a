// Стенд: настройки Toppen (библиотека производителя недоступна).
namespace Clients.Toppen.Models;

/// <summary>Как распознать код Toppen: префикс и полная длина кода.</summary>
public class ToppenConfig
{
    public string CodePrefix { get; set; }

    public int CodeLength { get; set; }
}
