/*
 * Pairs connection data with a piece of MDX text; both are plain settable properties, and the
 * parameterless constructor leaves them null.
 */
using System;
using Calrivex.Lib.Core;

namespace Calrivex.Lib.Olap.Mdx.Parameters
{
  [Serializable]
  public class MDXSubstitution
  {
    public MDXSubstitution(IConnectionData connectionData, string mdx)
    {
      ConnectionData = connectionData;
      this.MDX = mdx;
    }

    public MDXSubstitution()
    {
    }

    public IConnectionData ConnectionData { get; set; }
    public string MDX { get; set; }
  }
}
