namespace Calrivex.Lib.Core
{
    /// <summary>
    /// The result of an execution: its data container and the structure that describes it.
    /// </summary>
    public interface IDataSource : IDataContainerProvider, IDataStructureProvider
    {
    }
}
