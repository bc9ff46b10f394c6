/*
 * A plain list of presentation styles that adds the IPresentationStyles interface and nothing
 * else.
 */
using System.Collections.Generic;

namespace Calrivex.Meta.Presentation
{
	public class PresentationStyles: List<IPresentationStyle>, IPresentationStyles
	{
	}

}
