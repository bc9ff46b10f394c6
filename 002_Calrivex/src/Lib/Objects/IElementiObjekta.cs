namespace Calrivex.Lib.Objects
{
    /// <summary>
    /// Lista elemenata jednog objekta.
    /// </summary>
    public interface IElementiObjekta : ILista<IElement>
    {
    }
}
