using Calrivex.Lib.Configuration;

namespace Calrivex.Meta.Presentation
{
    /// <summary>
    /// Базовый класс стилей представления.
    /// </summary>
    public class PresentationStyle : Calrivex.Lib.Configuration.GenericConfiguration
    {
    }
}
