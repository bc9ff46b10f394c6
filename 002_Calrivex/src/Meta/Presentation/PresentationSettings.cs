/*
 * A plain list of presentation settings that adds the IPresentationSettings interface and nothing
 * else.
 */
using System.Collections.Generic;

namespace Calrivex.Meta.Presentation
{
	public class PresentationSettings: List<IPresentationSetting>, IPresentationSettings
	{
	}

}
