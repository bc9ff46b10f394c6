/*
 * Event signatures for an element finder: a view switch, a request for a view's elements, a search
 * with function, item limit and criteria, and accept, reset and selection notices.
 */
using Calrivex.Lib.Olap.Mdx.Parameters;


namespace Calrivex.Lib.WinControls.Finders
{
	internal delegate void ElementFinderViewChanged(ElementFinderView oldView, ElementFinderView newView);

	internal delegate void ElementFinderNeedElements(ElementFinderView forView);

	internal delegate void ElementFinderSearch(ElementFinderFunction func, int maxItems, string criteria);

	internal delegate void ElementFinderAccept();

	internal delegate void ElementFinderReset();

	internal delegate void ElementFinderSelectionChanged();
}
