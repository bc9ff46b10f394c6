/*
 * Query command with code text, MDX query parameters, settings, a transformation list and a
 * CommandTransforming event.
 */
using System.Xml.Serialization;
using Calrivex.Lib.Olap.Mdx.Parameters;

namespace Calrivex.Lib.Core
{
    public interface IQueryCommand : ITransformationProvider<IQueryCommand>, ISettingsProvider
    {
        event CommandTransformHandler CommandTransforming;

        QueryParameters Parameters { get; set; }

        string Code { get; set; }
    }
}
