/// <summary>
/// Orders tree nodes for a WinForms tree sort: a node named "properties" always comes first, then
/// nodes are ranked by the type of their Tag, with string tags before OLAP elements, measures by
/// caption, other elements by ordinal, and node text as the last resort.
/// </summary>
public class ElementSorter : System.Collections.IComparer
{
	public int Compare(object x, object y)
	{
		System.Windows.Forms.TreeNode leftNode = x as System.Windows.Forms.TreeNode;
		System.Windows.Forms.TreeNode rightNode = y as System.Windows.Forms.TreeNode;
		// Two "properties" nodes compare equal; otherwise the single "properties" node sorts
		// ahead.
		if (leftNode.Name == "properties" || rightNode.Name == "properties")
		{
			if (leftNode.Name == rightNode.Name)
			{
				return 0;
			}
			return leftNode.Name == "properties" ? -1 : 1;
		}
		else
		{
			object left = leftNode.Tag;
			object right = rightNode.Tag;

			// String tags sort alphabetically among themselves and ahead of any OLAP element tag.
			if (left is string && right is string)
			{
				return ((System.String)left).CompareTo((System.String)right);
			}
			else if (left is string && right is Calrivex.Lib.Olap.Core.IOlapElement)
			{
				return -1;
			}
			else if (left is Calrivex.Lib.Olap.Structure.Measure && right is Calrivex.Lib.Olap.Structure.Measure)
			{
				return ((Calrivex.Lib.Olap.Structure.Measure)left).Caption.CompareTo(((Calrivex.Lib.Olap.Structure.Measure)right).Caption);
			}
			else if (left is Calrivex.Lib.Olap.Core.IOlapElement && right is Calrivex.Lib.Olap.Core.IOlapElement)
			{
				return ((Calrivex.Lib.Olap.Core.IOlapElement)left).Ordinal.CompareTo(((Calrivex.Lib.Olap.Core.IOlapElement)right).Ordinal);
			}
			else if (left is Calrivex.Lib.Olap.Core.IOlapElement && right is string)
			{
				return 1;
			}
			else {
				// Any other pair, such as null or unrecognised tags, falls back to the visible
				// node text.
				return System.String.Compare(leftNode.Text, rightNode.Text);
			}
		}
	}
}
