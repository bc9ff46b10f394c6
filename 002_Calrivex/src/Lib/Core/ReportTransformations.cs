/*
 * A list of transformations whose Remove(Type) drops every entry of exactly that runtime type,
 * leaving subclasses in place.
 */
using System;
using System.Collections.Generic;

namespace Calrivex.Lib.Core
{
	/**
 * Collection of report transformations.
 */
	[Serializable]
	public class ReportTransformations : List<ITransformation>, ITransformations
	{
		public void Remove(Type type)
		{
			this.RemoveAll((x) => { return x.GetType() == type; });
		}
	}
}
