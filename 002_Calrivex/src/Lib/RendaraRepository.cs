using Calrivex.Lib.Core;
using Calrivex.Lib.Objects;

namespace Calrivex.Lib
{
    /// <summary>
    /// The engine's default repository: objects saved as files under RENDARA.RepositoryFolder,
    /// one folder per type.
    /// </summary>
    public class RendaraRepository : SimpleRepositoryEngine
    {
        public RendaraRepository()
            : base(RENDARA.RepositoryFolder.TrimEnd('\\'), LocationTypeEnum.Disk)
        {
        }
    }
}
