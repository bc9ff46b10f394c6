/*
 * A plain list of style rules that adds the IPresentationRules interface and nothing else.
 */
using System.Collections.Generic;

namespace Calrivex.Meta.Presentation
{
	public class PresentationRules: List<IStyleRule>, IPresentationRules
	{
	}

}
