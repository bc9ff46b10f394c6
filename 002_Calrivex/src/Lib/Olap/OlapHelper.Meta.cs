/*
 * Bridges ADOMD.NET cube metadata and the library's own Structure types. Most lookups build a
 * small MDX query with an empty axis 0 and the target set on axis 1, run it through the
 * connection's ExecuteCellSet, and copy unique names and captions from the returned members and
 * levels into Structure objects. GetAdomdMemberFromUniqueName and GetAdomdLevelFromUniqueName are
 * the base resolvers that the caption, search, child and list helpers call. Searches wrap Filter,
 * Head/Tail and Order around a level's members or a member's children. The List_ helpers run these
 * on a fresh connection and convert results into ISubParticle lists, and CreateTransform rebuilds
 * a query structure from a grid layout and wraps one element transformation.
 */
namespace Calrivex.Lib.Olap
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Calrivex.Lib.Olap.Mdx;

	using Calrivex.Lib.Olap.Structure;
	using Calrivex.Lib.Core;
	using Calrivex.Lib.Olap.Mdx.Parameters;

	using Microsoft.AnalysisServices.AdomdClient;
	using Calrivex.Lib.Olap.Mdx.Transformations;
	using Calrivex.Lib.Olap.Data;
	using Calrivex.Lib.Olap.Core.Parameters;

	using Member = Microsoft.AnalysisServices.AdomdClient.Member;
	using Level = Microsoft.AnalysisServices.AdomdClient.Level;
	using Hierarchy = Microsoft.AnalysisServices.AdomdClient.Hierarchy;
	using Dimension = Microsoft.AnalysisServices.AdomdClient.Dimension;
	using CubeDef = Microsoft.AnalysisServices.AdomdClient.CubeDef;
	using DimensionTypeEnum = Microsoft.AnalysisServices.AdomdClient.DimensionTypeEnum;
	using MemberCollection = Microsoft.AnalysisServices.AdomdClient.MemberCollection;
	using Measure = global::Calrivex.Lib.Olap.Structure.Measure;

	/// <summary>
	/// Stateless static helpers; every method works only on its arguments and the connection passed
	/// in, so nothing is shared between calls.
	/// </summary>
	public class OlapHelper
	{
		/// <summary>
		/// Returns a collection holding exactly one MdxElementTransformation built from a source
		/// coordinate, a set of target coordinates and the structure reset from the grid. The
		/// structure argument is changed in place before the transformation is created.
		/// </summary>
		public static ITransformations CreateTransform(
			int srcAxis, string srcElementUniqueName, string srcHierarchyUniqueName, int srcRow, int srcCol, string srcCaption,
			int targetAxis, string targetElementUniqueName, string targetHierarchyUniqueName, int targetRow, int targetCol, string targetCaption,
			string action, Calrivex.Lib.Olap.Structure.IOlapStructure structure, IQueryCommand queryCommand, OlapTable table)
		{
			#region Cg MdxElementTransformationType

			// Enum.Parse is case-sensitive here and throws ArgumentException when action matches
			// no MdxElementTransformationType name, so no partial collection is ever returned.
			MdxElementTransformationType tran = (MdxElementTransformationType)Enum.Parse(typeof(MdxElementTransformationType), action);

			ITransformations redo = new MdxTransformationCollection();

			// Axis 0 maps to Columns and axis 1 to Rows; any other axis number leaves the surface
			// Unknown while the raw number is still passed on to Coord.
			CoordSurface srcSurface = CoordSurface.Unknown;

			if (srcAxis == 0)
				srcSurface = CoordSurface.Columns;

			if (srcAxis == 1)
				srcSurface = CoordSurface.Rows;

			CoordSurface targetSurface = CoordSurface.Unknown;

			if (targetAxis == 0)
				targetSurface = CoordSurface.Columns;

			if (targetAxis == 1)
				targetSurface = CoordSurface.Rows;

			Coords targetCoords = new Coords();

			Coord dummyCoordCopy = null;

			Coord dummyCoordDiff = null;

			#region Add New Member Contruction

			// For AddElement, srcElementUniqueName is a packed string rather than a single name,
			// and one target coordinate is produced per packed entry instead of a single target.
			if (tran == MdxElementTransformationType.AddElement)
			{
				// Expected layout: a type token, then a bracketed name, then zero or more
				// "name||caption" entries, all separated by "~~". Empty pieces are dropped, so at
				// least two non-empty pieces are needed or the indexing below throws.
				string[] arr = srcElementUniqueName.Split(new string[] { "~~" }, StringSplitOptions.RemoveEmptyEntries);

				bool isMeasure = arr[0] == "[m]" || arr[0] == "[mes]"; //MS returns [mes] for [m] in several areas, so this check is needed.

				// Strips the first and last character. For example, arr[1] = "[X]" gives "X"; the
				// result serves as both name and caption of the source coordinate and as each
				// target's Destination.
				string sUniqueName = arr[1].Substring(1, arr[1].Length - 2);

				dummyCoordCopy = new Coord(srcSurface, srcAxis, 0, 0, sUniqueName, sUniqueName);

				// Starts at 2 because entries 0 and 1 are the type token and the name. With
				// exactly two pieces the loop never runs and targetCoords stays empty.
				for (int i = 2; i < arr.Count(); i++)
				{
					// Each entry needs a caption after "||"; an entry with no caption leaves arr1
					// with one element and arr1[1] throws.
					string[] arr1 = arr[i].Split(new string[] { "||" }, StringSplitOptions.RemoveEmptyEntries);

					string destUniqueName = arr1[0];

					string destCaption = arr1[1];

					// Every target shares the caller's target surface, axis, hierarchy, row and
					// column; only the unique name and caption differ per entry.
					dummyCoordDiff = new Coord(targetSurface, targetAxis, targetHierarchyUniqueName, destUniqueName, isMeasure, targetRow, targetCol, destCaption);

					dummyCoordDiff.Destination = sUniqueName;

					targetCoords.Add(dummyCoordDiff);
				}

			}

			#endregion
			else
			{
				// For all other actions the source coordinate is passed true and the single target
				// false in the same Coord argument that carries isMeasure in the AddElement
				// branch.
				dummyCoordCopy = new Coord(srcSurface, srcAxis, srcHierarchyUniqueName, srcElementUniqueName, true, srcRow, srcCol, srcCaption);


				dummyCoordDiff = new Coord(targetSurface, targetAxis, targetHierarchyUniqueName, targetElementUniqueName, false, targetRow, targetCol, targetCaption);

				targetCoords.Add(dummyCoordDiff);

			}


			//we reset the structure based on the grid layout...

			IOlapStructure vs = structure;

			// Both axis lists are emptied and refilled from the table, so whatever the structure
			// held before is replaced by the grid's current column and row hierarchies.
			vs.Axis0Hierarchies.Clear();

			vs.Axis1Hierarchies.Clear();

			foreach (HierarchyItem hi in table.ColumnHierarchies)
			{
				HierarchyItem h = hi;

				// Rebuilt layout coordinates use the hierarchy unique name as both hierarchy and
				// element name and -1 for row and column, since they describe a whole hierarchy
				// rather than a cell.
				Coord co = new Coord(CoordSurface.Columns, h.Axis, h.UniqueName, h.UniqueName, false, -1, -1, h.Caption);

				vs.Axis0Hierarchies.Add(co);
			}

			foreach (HierarchyItem hi in table.RowHierarchies)
			{
				HierarchyItem h = hi;

				Coord co = new Coord(CoordSurface.Rows, h.Axis, h.UniqueName, h.UniqueName, false, -1, -1, h.Caption);

				vs.Axis1Hierarchies.Add(co);
			}


			// The transformation receives the structure that was just rebuilt, not a copy, so
			// later changes to structure are seen by it.
			ITransformation transformation = new MdxElementTransformation(tran, queryCommand, dummyCoordCopy, targetCoords, vs);

			redo.Add(transformation);

			return redo;

			#endregion

		}

		#region General Methods

		public static Hierarchy GetHierarchyFromUniqueName(string uniqueName, IMDXConnection connection)
		{
			return null;
		}

		public static Dimension GetDimensionFromUniqueName(string uniqueName, OlapConnection connection)
		{
			return null;
		}

		public static CubeDef GetCubeFromUniqueName(string uniqueName, OlapConnection connection)
		{
			return null;
		}

		#endregion

		#region Level Methods

		/// <summary>
		/// Resolves the ADOMD level, then copies name, caption, member count and depth, plus a
		/// parent Hierarchy and, when available, its Dimension. Returns null when the level cannot
		/// be resolved.
		/// </summary>
		public static global::Calrivex.Lib.Olap.Structure.Level GetLevelFromUniqueName(string uniqueName, OlapConnection connection)
		{
			global::Calrivex.Lib.Olap.Structure.Level ret = null;

			Level level = GetAdomdLevelFromUniqueName(uniqueName, connection);

			if (level != null)
			{
				ret = new global::Calrivex.Lib.Olap.Structure.Level();

				ret.UniqueName = level.UniqueName;

				ret.Caption = level.Caption;

				// MemberCount is narrowed to int with an unchecked cast, so a count above
				// int.MaxValue wraps.
				ret.Cardinality = (int)level.MemberCount;

				ret.LevelDepth = level.LevelNumber;


				#region Parent Hierarchy

				global::Calrivex.Lib.Olap.Structure.Hierarchy h = new global::Calrivex.Lib.Olap.Structure.Hierarchy();

				global::Calrivex.Lib.Olap.Structure.Dimension d = new global::Calrivex.Lib.Olap.Structure.Dimension();

				h.UniqueName = level.ParentHierarchy.UniqueName;

				h.Caption = level.ParentHierarchy.Caption;

				// The Dimension is only attached when ADOMD reports one; otherwise the hierarchy
				// keeps whatever Parent its constructor sets.
				if (level.ParentHierarchy.ParentDimension != null)
				{

					d.Caption = level.ParentHierarchy.ParentDimension.Caption;

					d.UniqueName = level.ParentHierarchy.ParentDimension.UniqueName;

					d.DimensionType = (int)level.ParentHierarchy.ParentDimension.DimensionType;

					h.Parent = d;

				}

				#endregion

				ret.Parent = h;
			}

			return ret;

		}

		/// <summary>
		/// Only hierarchy name and caption are copied. The name must resolve to a level; a null
		/// result from the lookup surfaces as a NullReferenceException.
		/// </summary>
		public static global::Calrivex.Lib.Olap.Structure.Hierarchy GetLevelHierarchyFromUniqueName(string uniqueName, OlapConnection connection)
		{
			Level level = GetAdomdLevelFromUniqueName(uniqueName, connection);

			return new global::Calrivex.Lib.Olap.Structure.Hierarchy() { UniqueName = level.ParentHierarchy.UniqueName, Caption = level.ParentHierarchy.Caption };

		}

		/// <summary>
		/// Returns every level of the resolved level's hierarchy in ADOMD order, including the
		/// level itself, each with only unique name and caption set.
		/// </summary>
		public static global::Calrivex.Lib.Olap.Structure.Level[] GetSiblingLevels(string levelUniqueName, OlapConnection connection)
		{
			List<global::Calrivex.Lib.Olap.Structure.Level> levels = new List<global::Calrivex.Lib.Olap.Structure.Level>();

			Level level = GetAdomdLevelFromUniqueName(levelUniqueName, connection);

			foreach (Level lvl in level.ParentHierarchy.Levels)
			{
				global::Calrivex.Lib.Olap.Structure.Level l = new global::Calrivex.Lib.Olap.Structure.Level();

				l.UniqueName = lvl.UniqueName;

				l.Caption = lvl.Caption;

				levels.Add(l);
			}

			return levels.ToArray();

		}

		#endregion

		#region Member Methods

		/// <summary>
		/// Thin mapping over GetAdomdMemberFromUniqueName; returns null when the expression yields
		/// no member, otherwise a Member carrying unique name and caption only.
		/// </summary>
		public static global::Calrivex.Lib.Olap.Structure.Member GetMemberFromUniqueName(string uniqueName, OlapConnection connection)
		{
			global::Calrivex.Lib.Olap.Structure.Member ret = null;

			Member om = GetAdomdMemberFromUniqueName(uniqueName, connection);

			if (om != null)
			{

				ret = new global::Calrivex.Lib.Olap.Structure.Member();

				ret.UniqueName = om.UniqueName;

				ret.Caption = om.Caption;
			}

			return ret;
		}

		/// <summary>
		/// Same mapping as GetMemberFromUniqueName but over the stricter lookup, so null also comes
		/// back when the first result tuple holds more than one member.
		/// </summary>
		public static global::Calrivex.Lib.Olap.Structure.Member GetMemberFromUniqueNameIfItIsMember(string uniqueName, OlapConnection connection)
		{
			global::Calrivex.Lib.Olap.Structure.Member ret = null;

			Member om = GetAdomdMemberFromUniqueNameIfItIsMember(uniqueName, connection);

			if (om != null)
			{

				ret = new global::Calrivex.Lib.Olap.Structure.Member();

				ret.UniqueName = om.UniqueName;

				ret.Caption = om.Caption;

			}

			return ret;
		}

		/// <summary>
		/// Runs SearchAdomdMembers, then resolves the level of the first result with one more
		/// server lookup and applies that level and its hierarchy to every result, so all results
		/// are treated as belonging to one level.
		/// </summary>
		public static global::Calrivex.Lib.Olap.Structure.Member[] SearchMembers(string searchPattern,

			ElementFinderFunction function, string criteria, string limit, OlapConnection connection)
		{
			List<global::Calrivex.Lib.Olap.Structure.Member> members = new List<global::Calrivex.Lib.Olap.Structure.Member>();

			Member[] results = SearchAdomdMembers(searchPattern, function, criteria, limit, connection);

			global::Calrivex.Lib.Olap.Structure.Level sL = null;

			global::Calrivex.Lib.Olap.Structure.Hierarchy sH = null;

			bool isMeasure = false;

			if (results != null && results.Length > 0)
			{
				if (results[0] != null)

					sL = GetLevelFromUniqueName(results[0].LevelName, connection);

				if (sL != null)

					sH = sL.Hierarchy;


				// The measure test also reads only the first result: if its dimension is the
				// Measure dimension, every result becomes a Measure without ChildCount.
				if (results[0].ParentLevel.ParentHierarchy.ParentDimension.DimensionType ==

					DimensionTypeEnum.Measure)

					isMeasure = true;

				foreach (Member m in results)
				{
					if (isMeasure)
					{
						Measure measure = new Measure();

						measure.UniqueName = m.UniqueName;

						measure.Caption = m.Caption;

						measure.Parent = sL;

						members.Add(measure);
					}
					else
					{
						global::Calrivex.Lib.Olap.Structure.Member member = new global::Calrivex.Lib.Olap.Structure.Member();

						member.UniqueName = m.UniqueName;

						member.Caption = m.Caption;

						member.ChildCount = (int)m.ChildCount;

						member.Parent = sL;

						members.Add(member);
					}
				}
			}

			return members.ToArray();
		}

		/// <summary>
		/// Same conversion as SearchMembers, but the caller supplies the level and the measure
		/// flag, so no extra level lookup is made. Null or empty results give an empty array.
		/// </summary>
		public static global::Calrivex.Lib.Olap.Structure.Member[] SearchMembersWeb(string searchPattern,

			ElementFinderFunction function, string criteria, string limit, OlapConnection connection, bool isMeasure, Calrivex.Lib.Olap.Structure.Level sL)
		{
			List<global::Calrivex.Lib.Olap.Structure.Member> members = new List<global::Calrivex.Lib.Olap.Structure.Member>();

			Member[] results = SearchAdomdMembers(searchPattern, function, criteria, limit, connection);

			if (results != null)
			{
				foreach (Member m in results)
				{
					if (isMeasure)
					{
						Measure measure = new Measure();

						measure.UniqueName = m.UniqueName;

						measure.Caption = m.Caption;

						measure.Parent = sL;

						members.Add(measure);
					}
					else
					{
						global::Calrivex.Lib.Olap.Structure.Member member = new global::Calrivex.Lib.Olap.Structure.Member();

						member.UniqueName = m.UniqueName;

						member.Caption = m.Caption;

						member.ChildCount = (int)m.ChildCount;

						member.Parent = sL;

						members.Add(member);
					}
				}
			}

			return members.ToArray();
		}

		/// <summary>
		/// Unlike the search methods this returns null, not an empty array, when the connection
		/// returns no cell set; members are read from axis 0 by GetAdomdMembers.
		/// </summary>
		public static global::Calrivex.Lib.Olap.Structure.Member[] GetMembers(string mdx, IMDXConnection connection)
		{
			global::Calrivex.Lib.Olap.Structure.Member[] ret = null;

			Member[] results = GetAdomdMembers(mdx, connection);

			if (results != null)
			{
				List<global::Calrivex.Lib.Olap.Structure.Member> members = new List<global::Calrivex.Lib.Olap.Structure.Member>();

				foreach (Member m in results)
				{
					m.FetchAllProperties();

					global::Calrivex.Lib.Olap.Structure.Member member = new global::Calrivex.Lib.Olap.Structure.Member();

					member.UniqueName = m.UniqueName;

					member.Caption = m.Caption;

					member.ChildCount = (int)m.ChildCount;

					members.Add(member);
				}

				ret = members.ToArray();
			}

			return ret;
		}

		/// <summary>
		/// Takes a set expression that GetAdomdMembersA1 places on axis 1, and maps each member to
		/// unique name, caption and child count. Returns null when no cell set comes back.
		/// </summary>
		public static global::Calrivex.Lib.Olap.Structure.Member[] GetMembersA1(string mdx, OlapConnection connection)
		{
			global::Calrivex.Lib.Olap.Structure.Member[] ret = null;

			Member[] results = GetAdomdMembersA1(mdx, connection);

			if (results != null)
			{
				List<global::Calrivex.Lib.Olap.Structure.Member> members = new List<global::Calrivex.Lib.Olap.Structure.Member>();

				foreach (Member m in results)
				{
					global::Calrivex.Lib.Olap.Structure.Member member = new global::Calrivex.Lib.Olap.Structure.Member();

					member.UniqueName = m.UniqueName;

					member.Caption = m.Caption;

					member.ChildCount = (int)m.ChildCount;

					members.Add(member);
				}

				ret = members.ToArray();
			}

			return ret;
		}

		#endregion

		#region Member and Level Info Retreive

		/// <summary>
		/// Resolution order: first try the name as a member, ignoring any error. A resolved member
		/// gives its parent level directly unless the server type is UseConnectionString or
		/// OracleOLAP; those server types, and names that are not members, go through a probe
		/// query.
		/// </summary>
		public static Microsoft.AnalysisServices.AdomdClient.Level GetAdomdLevelFromUniqueName(string uniqueName, OlapConnection connection)
		{
			Member member = null;

			Level level = null;

			try
			{
				member = GetAdomdMemberFromUniqueName(uniqueName, connection);
			}
			catch
			{
			}

			if (member != null)
			{
				switch (connection.ServerType)
				{
					case Calrivex.Meta.Document.ServerTypeEnum.UseConnectionString:
					case Calrivex.Meta.Document.ServerTypeEnum.OracleOLAP:

						// Only the exact spellings .MEMBERS, .Members, .members and .ALLMEMBERS
						// are removed, wherever they occur in the string; other casings such as
						// .AllMembers are left in place.
						uniqueName = uniqueName.Replace(".MEMBERS", "");

						uniqueName = uniqueName.Replace(".Members", "");

						uniqueName = uniqueName.Replace(".members", "");

						uniqueName = uniqueName.Replace(".ALLMEMBERS", "");

						// Example: "[D].[H].[L].Members" becomes "[D].[H].[L].ALLMEMBERS.item(0)",
						// the first member of that level, so the cell set's axis hierarchy exposes
						// the levels to match against.
						uniqueName = uniqueName + ".ALLMEMBERS.item(0)";

						string mdx = "SELECT \r\n{\r\n";

						mdx += uniqueName + "\r\n}\r\n";

						mdx += "ON AXIS(0)\r\n";

						mdx += "FROM\r\n";

						mdx += "[" + connection.Cube + "]";

						CellSet cs = connection.ExecuteCellSet(new SimpleMdx(mdx));

						if (cs != null)
						{
							// The first level, in hierarchy order, whose unique name is a prefix
							// of the rewritten name wins; with "[D].[H].[L].ALLMEMBERS.item(0)"
							// the level "[D].[H].[L]" matches.
							foreach (Level l in cs.Axes[0].Set.Hierarchies[0].Levels)
							{
								if (uniqueName.StartsWith(l.UniqueName))
								{
									level = l;

									break;
								}
							}
						}

						break;

					default:

						// Default servers return the member's own level, so a member name resolves
						// to the level that contains it.
						level = member.ParentLevel;

						break;
				}
			}
			else
			{
				// Same probe as above for names that did not resolve as members; here errors from
				// the query are not caught and reach the caller.
				uniqueName = uniqueName.Replace(".MEMBERS", "");

				uniqueName = uniqueName.Replace(".Members", "");

				uniqueName = uniqueName.Replace(".members", "");

				uniqueName = uniqueName.Replace(".ALLMEMBERS", "");

				uniqueName = uniqueName + ".ALLMEMBERS.item(0)";

				string mdx = "SELECT \r\n{\r\n";

				mdx += uniqueName + "\r\n}\r\n";

				mdx += "ON AXIS(0)\r\n";

				mdx += "FROM\r\n";

				mdx += "[" + connection.Cube + "]";

				CellSet cs = connection.ExecuteCellSet(new SimpleMdx(mdx));

				if (cs != null)
				{
					foreach (Level l in cs.Axes[0].Set.Hierarchies[0].Levels)
					{
						if (uniqueName.StartsWith(l.UniqueName))
						{
							level = l;

							break;
						}
					}
				}
			}

			return level;
		}

		/// <summary>
		/// Caption of the resolved level, or null when no level is found.
		/// </summary>
		public static string GetLevelCaptionFromUniqueName(string uniqueName, OlapConnection connection)
		{
			Level l = GetAdomdLevelFromUniqueName(uniqueName, connection);

			return l != null ? l.Caption : null;
		}

		/// <summary>
		/// HEAD(..., 1) on axis 1 with an empty axis 0 returns at most one member and no cells, so
		/// only metadata is transferred. The member is read from the last axis; null is returned
		/// when that axis has no positions or an empty tuple.
		/// </summary>
		public static Member GetAdomdMemberFromUniqueName(string uniqueName, OlapConnection connection)
		{
			string mdx = "SELECT {} ON AXIS(0), HEAD({" + uniqueName + "}, 1) ON AXIS(1) FROM [" + connection.Cube + "]";

			CellSet cellSet = connection.ExecuteCellSet(new SimpleMdx(mdx));

			Member member = null;

			if (cellSet.Axes.Count > 0)

				if (cellSet.Axes[cellSet.Axes.Count - 1].Positions.Count > 0)

					if (cellSet.Axes[cellSet.Axes.Count - 1].Positions[0].Members.Count > 0)

						member = cellSet != null ? cellSet.Axes[cellSet.Axes.Count - 1].Positions[0].Members[0] : null;

			return member;
		}

		/// <summary>
		/// Same query shape with HEAD(..., 2), but a member is returned only when the first
		/// position of the last axis is a one-member tuple; otherwise null.
		/// </summary>
		public static Member GetAdomdMemberFromUniqueNameIfItIsMember(string uniqueName, OlapConnection connection)
		{

			string mdx = "SELECT {} ON AXIS(0), Head({" + uniqueName + "}, 2) ON AXIS(1) FROM [" + connection.Cube + "]";

			CellSet cellSet = connection.ExecuteCellSet(new SimpleMdx(mdx));

			Member member = null;

			if (cellSet.Axes.Count > 0)

				if (cellSet.Axes[cellSet.Axes.Count - 1].Positions.Count > 0)

					if (cellSet.Axes[cellSet.Axes.Count - 1].Positions[0].Members.Count > 0)

						if (cellSet.Axes[cellSet.Axes.Count - 1].Positions[0].Members.Count == 1)

							member = cellSet != null ? cellSet.Axes[cellSet.Axes.Count - 1].Positions[0].Members[0] : null;

			return member;
		}

		/// <summary>
		/// The name must resolve to a member. Each child is fully fetched and returned with its
		/// level and hierarchy attached but no Dimension; a member without children gives an empty
		/// list.
		/// </summary>
		public static List<global::Calrivex.Lib.Olap.Structure.Member> GetChildMembersFromUniqueName(string uniqueName, OlapConnection connection)
		{
			List<global::Calrivex.Lib.Olap.Structure.Member> lm = new List<global::Calrivex.Lib.Olap.Structure.Member>();

			Member m = GetAdomdMemberFromUniqueName(uniqueName, connection);

			MemberCollection mc = m.GetChildren();

			foreach (Member om in mc)
			{
				om.FetchAllProperties();

				global::Calrivex.Lib.Olap.Structure.Member nm = new global::Calrivex.Lib.Olap.Structure.Member();

				nm.UniqueName = om.UniqueName;

				nm.Caption = om.Caption;

				nm.ChildCount = (int)om.ChildCount;

				global::Calrivex.Lib.Olap.Structure.Hierarchy nh = new global::Calrivex.Lib.Olap.Structure.Hierarchy();

				nh.UniqueName = om.ParentLevel.ParentHierarchy.UniqueName;

				nh.Caption = om.ParentLevel.ParentHierarchy.Caption;

				global::Calrivex.Lib.Olap.Structure.Level nl = new global::Calrivex.Lib.Olap.Structure.Level();

				nl.Parent = nh;

				nl.UniqueName = om.ParentLevel.UniqueName;

				nl.Caption = om.ParentLevel.Caption;

				nm.Parent = nl;

				lm.Add(nm);
			}

			return lm;

		}

		/// <summary>
		/// Caption of the resolved member, or null when the expression yields no member.
		/// </summary>
		public static string GetMemberCaptionFromUniqueName(string uniqueName, OlapConnection connection)
		{
			Member m = GetAdomdMemberFromUniqueName(uniqueName, connection);

			return m != null ? m.Caption : null;
		}

		#endregion

		public static string[] MemberExpressionUniqueNames(string expr)
		{
			string[] strs = null;

			return strs;
		}

		/// <summary>
		/// Builds a display caption for a parameter value. The lock serializes these lookups with
		/// any other code that locks the same connection object.
		/// </summary>
		public static string GetCaptionForParameter(Calrivex.Lib.Olap.Mdx.Parameters.QueryParameter qp, OlapConnection connection)
		{
			lock (connection)
			{
				string caption = qp.CurrentValue;

				// List-substituted parameters return the raw current value before any lookup is
				// made.
				if (qp.SubstitutionMode == SubstitutionMode.FromList)

					return caption;

				if (qp.ItemType == QueryParameterItemType.StringExpression)

					caption = qp.CurrentValue;

				if (qp.ItemType == QueryParameterItemType.FunctionName)

					caption = qp.CurrentValue;

				// CubeName values are also resolved as member captions through the member lookup.
				if (qp.ItemType == QueryParameterItemType.CubeName)

					caption = GetMemberCaptionFromUniqueName(qp.CurrentValue, connection);

				if (qp.ItemType == QueryParameterItemType.MeasureUniqueName ||

					qp.ItemType == QueryParameterItemType.MemberUniqueName)
				{
					// Any comma, even one inside a single member key, sends the value down the
					// list path. For example, "[A].&[1],[A].&[2]" is placed inside braces by
					// GetAdomdMembersA1 and the captions are joined as "x, y".
					if (qp.CurrentValue.Contains(","))
					{
						Member[] ms = GetAdomdMembersA1(qp.CurrentValue, connection);

						string s = "";

						for (int i = 0; i < ms.Length; i++)
						{
							s += ms[i].Caption;

							if (i < ms.Length - 1)

								s += ", ";
						}

						caption = s;
					}
					else
					{
						caption = GetMemberCaptionFromUniqueName(qp.CurrentValue, connection);
					}
				}

				// Item types not matched by any branch keep the raw current value as caption; a
				// failed member or level lookup yields null.
				if (qp.ItemType == QueryParameterItemType.LevelUniqueName)

					caption = GetLevelCaptionFromUniqueName(qp.CurrentValue, connection);

				return caption;
			}
		}

		#region Search Members

		/// <summary>
		/// Searches the members of the level named by searchPattern, or, when it names a member,
		/// the members of that member's level. Query failures are swallowed and give an empty
		/// array.
		/// </summary>
		public static Member[] SearchAdomdMembers(string searchPattern,
			ElementFinderFunction function, string criteria, string limit, OlapConnection connection)
		{

			Level level = null;

			string levelUniqueName = null;

			string hierUniqueName = null;

			try
			{
				// Errors from the level lookup are ignored so the member fallback below can run;
				// if neither resolves, mem is null and the fallback throws.
				level = GetAdomdLevelFromUniqueName(searchPattern, connection);

				levelUniqueName = level.UniqueName;

				hierUniqueName = level.ParentHierarchy.UniqueName;
			}
			catch
			{
			}

			if (levelUniqueName == null)
			{
				Member mem = GetAdomdMemberFromUniqueName(searchPattern, connection);

				level = mem.ParentLevel;

				levelUniqueName = mem.ParentLevel.UniqueName;

				hierUniqueName = mem.ParentLevel.ParentHierarchy.UniqueName;
			}

			// ALLMEMBERS of the level, so a member pattern searches across its whole level rather
			// than its siblings only.
			string mdx = levelUniqueName + ".ALLMEMBERS";

			// Doubling embedded quotes keeps criteria inside the MDX string literal: a"b becomes
			// "a""b".
			if (criteria != null)

				criteria = criteria.Replace("\"", "\"\"");

			#region Function Activation

			switch (function)
			{
				case ElementFinderFunction.Begins:

					// Example: criteria "Ab" gives Left(<hier>.CurrentMember.Name, Len("Ab")) =
					// "Ab", matching names that start with Ab. Comparisons use Name, not Caption.
					mdx = "{Filter(" + mdx + ", Left(" + hierUniqueName + ".CurrentMember.Name, Len(\"" + criteria + "\")) = \"" + criteria + "\")}";
					break;

				case ElementFinderFunction.Ends:

					mdx = "Filter(" + mdx + ", Right(" + hierUniqueName + ".CurrentMember.Name, Len(\"" + criteria + "\")) = \"" + criteria + "\")";
					break;

				case ElementFinderFunction.Equal:

					mdx = "Filter(" + mdx + ", " + hierUniqueName + ".CurrentMember.Name = \"" + criteria + "\")";
					break;

				case ElementFinderFunction.Contains:

					mdx = "Filter(" + mdx + ", Instr(" + hierUniqueName + ".CurrentMember.Name, \"" + criteria + "\") > 0)";
					break;

				// First and Last apply no filter; they differ only in whether the limit below uses
				// Head or Tail.
				case ElementFinderFunction.First:

					break;

				case ElementFinderFunction.Last:

					break;

				case ElementFinderFunction.Greater:

					mdx = "Filter(" + mdx + ", " + hierUniqueName + ".CurrentMember.Name > \"" + criteria + "\")";
					break;

				case ElementFinderFunction.Less:

					mdx = "Filter(" + mdx + ", " + hierUniqueName + ".CurrentMember.Name < \"" + criteria + "\")";
					break;
			}

			#endregion

			// A null, empty or "NONE" (any case) limit means no cap. Otherwise the text is
			// inserted as the count, so it must be a valid MDX numeric expression; for example,
			// Last with "10" gives Tail(set, 10).
			if (!String.IsNullOrEmpty(limit))

				if (limit.ToUpper() != "NONE")
				{
					if (function == ElementFinderFunction.Last)

						mdx = "Tail(" + mdx + ", " + limit + ")";

					else

						mdx = "Head(" + mdx + ", " + limit + ")";
				}


			//Strings Are Ordered Like Shit So,
			if (level.ParentHierarchy.ParentDimension.DimensionType != DimensionTypeEnum.Time)

				mdx = "Order(" + mdx + ", " + hierUniqueName + ".CurrentMember.Name,  BASC)";

			// By now non-time levels have been wrapped in Order by name with BASC, after
			// Head/Tail, so the limit picks members in hierarchy order and only that subset is
			// then sorted. Time levels keep hierarchy order.
			string query = "SELECT {} ON AXIS(0), ";

			query += mdx;

			query += " ON AXIS(1) FROM [" + connection.Cube + "]";

			#region connection

			CellSet cs = null;

			try
			{
				SimpleMdx qm = new SimpleMdx(query);

				cs = connection.ExecuteCellSet(qm);
			}
			catch (Exception)
			{
			}

			#endregion

			// Keeps axis order and takes the first member of each tuple; a null cell set leaves
			// the list empty.
			List<Member> l = new List<Member>();

			if (cs != null)

				foreach (Position p in cs.Axes[1].Positions)
				{
					l.Add(p.Members[0]);
				}

			Member[] members = l.ToArray();

			return members;
		}

		/// <summary>
		/// Same pipeline as SearchAdomdMembers but over searchPattern.CHILDREN, so the pattern must
		/// be a member expression. The resolved level is used only for the hierarchy name in the
		/// filters and for the time-dimension check.
		/// </summary>
		public static Member[] SearchAdomdChildren(string searchPattern,

			ElementFinderFunction function, string criteria, string limit, OlapConnection connection)
		{
			Level level = null;

			string levelUniqueName = null;

			string hierUniqueName = null;

			try
			{
				level = GetAdomdLevelFromUniqueName(searchPattern, connection);

				levelUniqueName = level.UniqueName;

				hierUniqueName = level.ParentHierarchy.UniqueName;
			}
			catch
			{
			}

			if (levelUniqueName == null)
			{
				Member mem = GetAdomdMemberFromUniqueName(searchPattern, connection);

				level = mem.ParentLevel;

				levelUniqueName = mem.ParentLevel.UniqueName;

				hierUniqueName = mem.ParentLevel.ParentHierarchy.UniqueName;
			}

			string mdx = searchPattern + ".CHILDREN";

			if (criteria != null)

				criteria = criteria.Replace("\"", "\"\"");

			#region Function Activation

			switch (function)
			{
				case ElementFinderFunction.Begins:

					mdx = "{Filter(" + mdx + ", Left(" + hierUniqueName + ".CurrentMember.Name, Len(\"" + criteria + "\")) = \"" + criteria + "\")}";
					break;

				case ElementFinderFunction.Ends:

					mdx = "Filter(" + mdx + ", Right(" + hierUniqueName + ".CurrentMember.Name, Len(\"" + criteria + "\")) = \"" + criteria + "\")";
					break;

				case ElementFinderFunction.Equal:

					mdx = "Filter(" + mdx + ", " + hierUniqueName + ".CurrentMember.Name = \"" + criteria + "\")";
					break;

				case ElementFinderFunction.Contains:

					mdx = "Filter(" + mdx + ", Instr(" + hierUniqueName + ".CurrentMember.Name, \"" + criteria + "\") > 0)";
					break;

				case ElementFinderFunction.First:

					break;

				case ElementFinderFunction.Last:

					break;

				case ElementFinderFunction.Greater:

					mdx = "Filter(" + mdx + ", " + hierUniqueName + ".CurrentMember.Name > \"" + criteria + "\")";
					break;

				case ElementFinderFunction.Less:

					mdx = "Filter(" + mdx + ", " + hierUniqueName + ".CurrentMember.Name < \"" + criteria + "\")";
					break;
			}

			#endregion

			if (!String.IsNullOrEmpty(limit))

				if (limit.ToUpper() != "NONE")
				{
					if (function == ElementFinderFunction.Last)

						mdx = "Tail(" + mdx + ", " + limit + ")";

					else

						mdx = "Head(" + mdx + ", " + limit + ")";
				}

			//Strings Are Ordered Like Shit So,
			if (level.ParentHierarchy.ParentDimension.DimensionType != DimensionTypeEnum.Time)

				mdx = "Order(" + mdx + ", " + hierUniqueName + ".CurrentMember.Name,  BASC)";

			string query = "SELECT {} ON AXIS(0), ";

			query += mdx;

			query += " ON AXIS(1) FROM [" + connection.Cube + "]";


			#region connection

			CellSet cs = null;

			try
			{
				SimpleMdx qm = new SimpleMdx(query);

				cs = connection.ExecuteCellSet(qm);
			}
			catch (Exception)
			{
			}

			#endregion

			List<Member> l = new List<Member>();

			if (cs != null)

				foreach (Position p in cs.Axes[1].Positions)
				{
					l.Add(p.Members[0]);
				}

			Member[] members = l.ToArray();

			return members;
		}

		#endregion

		#region Members and Level ADOMD

		/// <summary>
		/// A utility method that returns an object list of members based on an MDX statement.  
		/// </summary>
		/// <param name="mdx">An MDX statement, needs to pull back one axes which describes members.</param>
		/// <param name="connection">A valid SSOM Connection.</param>
		/// <returns></returns>
		public static Member[] GetAdomdMembers(string mdx, IMDXConnection connection)
		{
			// Reads axis 0, unlike the axis-1 helpers, so the caller's statement must place its
			// members on the first axis.
			CellSet cs = null;

			cs = connection.ExecuteCellSet(new SimpleMdx(mdx));

			if (cs == null)

				return null;


			List<Member> l = new List<Member>();

			foreach (Position p in cs.Axes[0].Positions)
			{
				// All member properties are loaded before the member is returned; only the first
				// member of each tuple is kept.
				p.Members[0].FetchAllProperties();

				l.Add(p.Members[0]);
			}

			Member[] members = l.ToArray();

			return members;
		}

		/// <summary>
		/// Returns the members that the given set expression places on axis 1.
		/// </summary>
		/// <param name="mdx">A set expression placed on axis 1.</param>
		/// <param name="connection">OlapConnection object.</param>
		/// <returns></returns>
		public static Member[] GetAdomdMembersA1(string mdx, OlapConnection connection)
		{
			// Wrapping in braces lets a comma-separated list of unique names act as one set, which
			// GetCaptionForParameter relies on.
			CellSet cs = null;

			string s = "SELECT {} ON AXIS(0), {";

			s += mdx;

			s += "} ON AXIS(1) FROM [" + connection.Cube + "]";

			cs = connection.ExecuteCellSet(new SimpleMdx(s));

			if (cs == null) return null;

			List<Member> l = new List<Member>();

			foreach (Position p in cs.Axes[1].Positions)
			{
				l.Add(p.Members[0]);
			}

			Member[] members = l.ToArray();

			return members;
		}

		#endregion

		#region List

		/// <summary>
		/// Each List_ helper opens its own connection from the template's ConnectionData, so
		/// queries never run on the template. The connection is closed and disposed after use; any
		/// error is passed to Utility.E and the result stays null.
		/// </summary>
		public static List<ISubParticle> List_GetParentLevelsFromUniqueName(string uniqueName, OlapConnection template)
		{
			List<ISubParticle> ret = null;

			try
			{
				OlapConnection connection = new OlapConnection(template.ConnectionData, false);

				Level l = GetAdomdLevelFromUniqueName(uniqueName, connection);

				// A name that resolves to no level returns null rather than an empty list.
				if (l != null)

					ret = OlapElementToList(l.ParentHierarchy.Levels, connection);

				connection.Close();

				connection.Dispose();

				connection = null;
			}
			catch (Exception err)
			{
				Utility.E(err, true);
			}

			return ret;
		}

		/// <summary>
		/// Runs the same member search as List_SearchMembers and returns the found members, not
		/// levels.
		/// </summary>
		public static List<ISubParticle> List_GetLevelFromUniqueName(string searchPattern, ElementFinderFunction function, string criteria, string limit, OlapConnection template)
		{
			List<ISubParticle> ret = null;

			try
			{
				OlapConnection connection = new OlapConnection(template.ConnectionData, false);

				ret = OlapElementToList(OlapHelper.SearchAdomdMembers(searchPattern, function, criteria, limit, connection), connection);

				connection.Close();

				connection.Dispose();

				connection = null;
			}
			catch (Exception err)
			{
				Utility.E(err, true);
			}

			return ret;
		}

		public static List<ISubParticle> List_SearchMembers(string searchPattern, ElementFinderFunction function, string criteria, string limit, OlapConnection template)
		{
			List<ISubParticle> ret = null;

			try
			{
				OlapConnection connection = new OlapConnection(template.ConnectionData, false);

				ret = OlapElementToList(OlapHelper.SearchAdomdMembers(searchPattern, function, criteria, limit, connection), connection);

				connection.Close();

				connection.Dispose();

				connection = null;
			}
			catch (Exception err)
			{
				Utility.E(err, true);
			}

			return ret;
		}

		/// <summary>
		/// Child search variant; the pattern must be a member expression, as SearchAdomdChildren
		/// requires.
		/// </summary>
		public static List<ISubParticle> List_SearchChildren(string searchPattern, ElementFinderFunction function, string criteria, string limit, OlapConnection template)
		{
			List<ISubParticle> ret = null;

			try
			{
				OlapConnection connection = new OlapConnection(template.ConnectionData, false);

				ret = OlapElementToList(OlapHelper.SearchAdomdChildren(searchPattern, function, criteria, limit, connection), connection);

				connection.Close();

				connection.Dispose();

				connection = null;
			}
			catch (Exception err)
			{
				Utility.E(err, true);
			}

			return ret;
		}

		#endregion

		/// <summary>
		/// Converts an ADOMD Member, Level, Level[], LevelCollection or Member[] into Structure
		/// objects with parent links. Any other object, including null, returns null; an empty
		/// array or collection returns an empty list.
		/// </summary>
		public static List<ISubParticle> OlapElementToList(object o, OlapConnection connection)
		{
			List<ISubParticle> lisa = null;

			if (o is Member)
			{
				lisa = new List<ISubParticle>();

				Member m = (Member)o;

				Calrivex.Lib.Olap.Structure.Member lsm = new global::Calrivex.Lib.Olap.Structure.Member(m.UniqueName, m.Name, m.Caption);

				lsm.ChildCount = (int)m.ChildCount;

				// A single member gets its own level and hierarchy copies built from ADOMD data,
				// with no server round trip.
				Calrivex.Lib.Olap.Structure.Level ll = new global::Calrivex.Lib.Olap.Structure.Level(m.ParentLevel.UniqueName, m.ParentLevel.Name, m.ParentLevel.Caption, m.ParentLevel.LevelNumber);

				ll.Parent = new Calrivex.Lib.Olap.Structure.Hierarchy(m.ParentLevel.ParentHierarchy.UniqueName, m.ParentLevel.ParentHierarchy.Name, m.ParentLevel.ParentHierarchy.Caption);

				lsm.Parent = ll;

				lisa.Add(lsm);
			}
			else if (o is Level)
			{
				lisa = new List<ISubParticle>();

				Level l = (Level)o;

				Calrivex.Lib.Olap.Structure.Level sl = new global::Calrivex.Lib.Olap.Structure.Level(l.UniqueName, l.Name, l.Caption, l.LevelNumber);

				sl.Parent = new Calrivex.Lib.Olap.Structure.Hierarchy(l.ParentHierarchy.UniqueName, l.ParentHierarchy.Name, l.ParentHierarchy.Caption);

				lisa.Add(sl);
			}
			else if (o is Level[])
			{
				lisa = new List<ISubParticle>();

				foreach (Level l in o as Level[])
				{
					Calrivex.Lib.Olap.Structure.Level sl = new global::Calrivex.Lib.Olap.Structure.Level(l.UniqueName, l.Name, l.Caption, l.LevelNumber);

					sl.Parent = new Calrivex.Lib.Olap.Structure.Hierarchy(l.ParentHierarchy.UniqueName, l.ParentHierarchy.Name, l.ParentHierarchy.Caption);

					lisa.Add(sl);
				}
			}
			else if (o is LevelCollection)
			{
				lisa = new List<ISubParticle>();

				foreach (Level l in o as LevelCollection)
				{
					Calrivex.Lib.Olap.Structure.Level sl = new global::Calrivex.Lib.Olap.Structure.Level(l.UniqueName, l.Name, l.Caption, l.LevelNumber);

					sl.Parent = new Calrivex.Lib.Olap.Structure.Hierarchy(l.ParentHierarchy.UniqueName, l.ParentHierarchy.Name, l.ParentHierarchy.Caption);

					lisa.Add(sl);
				}
			}
			else if (o is Member[])
			{
				lisa = new List<ISubParticle>();

				Calrivex.Lib.Olap.Structure.Dimension prevD = null;

				Calrivex.Lib.Olap.Structure.Hierarchy prevH = null;

				Calrivex.Lib.Olap.Structure.Level tlv = null;

				Calrivex.Lib.Olap.Structure.Level currLevel = null;

				// For member arrays the level is looked up once, from the first member, with a
				// server query, and that one Level object is shared by every member, so all
				// members are assumed to sit on one level.
				foreach (Member m in o as Member[])
				{
					Calrivex.Lib.Olap.Structure.Member lsm = new global::Calrivex.Lib.Olap.Structure.Member(m.UniqueName, m.Name, m.Caption);

					if (currLevel == null)
					{
						currLevel = GetLevelFromUniqueName(m.LevelName, connection);

						// Name and depth come from the member itself while unique name and caption
						// come from the looked-up level. The lookup must succeed or
						// currLevel.UniqueName throws.
						tlv = new global::Calrivex.Lib.Olap.Structure.Level(currLevel.UniqueName, m.LevelName, currLevel.Caption, m.LevelDepth);

						tlv.Parent = currLevel.Parent;

						prevH = tlv.Hierarchy;

						if (tlv.Dimension != null)

							prevD = new Calrivex.Lib.Olap.Structure.Dimension(tlv.Dimension.UniqueName, tlv.Dimension.Name, tlv.Dimension.Caption);
					}

					// Each pass builds a fresh hierarchy copy with the saved dimension and
					// reassigns it to the shared level, so after the loop every member points to
					// the same level with the last copy as its parent.
					prevH = new global::Calrivex.Lib.Olap.Structure.Hierarchy(tlv.Parent.Hierarchy.UniqueName, tlv.Parent.Hierarchy.Name, tlv.Parent.Hierarchy.Caption);

					if (prevH != null)

						prevH.Parent = prevD;

					tlv.Parent = prevH;

					lsm.ChildCount = (int)m.ChildCount;

					lsm.Parent = tlv;

					lisa.Add(lsm);
				}
			}

			return lisa;
		}
	}
}
