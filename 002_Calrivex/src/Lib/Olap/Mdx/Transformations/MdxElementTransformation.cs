/*
 * Rewrites an OLAP MDX query in response to a grid action: adding, removing or isolating elements,
 * drilling up or down, pushing a hierarchy to the filter, toggling NON EMPTY or swapping axes.
 * Apply takes the query command and calls Execute. For a SimpleMdx query, Execute builds the new
 * query text: GenerateMdx asks a GetFragment_* helper for one axis fragment and writes it into the
 * parsed MdxDoc. Any other query is cast to GeneratedMdx and edited through the design collections
 * of its Structure (axes, WHERE and function lists). When its "mdx_source" setting is "editor", it
 * takes the text path instead. Before editing, the query code is saved in undoBuffer so Reset can
 * write it back.
 */
using System;
using System.Collections.Generic;
using Calrivex.Lib.Core;
using Calrivex.Lib.Factory;
using Calrivex.Lib.Olap.Core;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.Olap.Mdx.Generator;
using Calrivex.Lib.Olap.Structure;
using Calrivex.Lib.Expressions;

namespace Calrivex.Lib.Olap.Mdx.Transformations
{
	[Serializable]
	public class MdxElementTransformation: MdxTransformationBase, ITransformation, IExecuteProvider
	{
		/// <summary>
		/// Replacement query text, used only by the ChangeMdx action; the second constructor leaves
		/// it null.
		/// </summary>
		private string			newMdx;
		/// <summary>
		/// Query code captured before an edit. Reset writes it back, so only the most recently
		/// saved code can be restored.
		/// </summary>
		private string			undoBuffer;

		/// <summary>
		/// Coordinates the action applies to. AddElement, IsolateMember and RemoveMember iterate
		/// all of them in the text path, while the drill and filter helpers read only targets[0].
		/// </summary>
		private Coords				targets;
		/// <summary>
		/// Cell the action started from. AxisIndex 0 selects the column collections (Axis0); any
		/// other value selects the row collections (Axis1).
		/// </summary>
		private Coord				initiator;

		/// <summary>
		/// Cube metadata plus the current lists of hierarchies on each axis and in the filter.
		/// GetFragment_RemoveElement removes entries from these lists directly.
		/// </summary>
		private IOlapStructure		structure;
		private MdxElementTransformationType	transformationType;

		/// <summary>
		/// Passed to SetAxisExpression whenever the text path rewrites an axis.
		/// </summary>
		protected bool isUseNonEmpty = false;

		/// <summary>
		/// Builds a ChangeMdx action that swaps in the whole query text. No query is bound here, so
		/// Apply must supply one.
		/// </summary>
		public MdxElementTransformation(string newMdx)
		{
			transformationType = MdxElementTransformationType.ChangeMdx;
			this.newMdx = newMdx;
		}

		/// <summary>
		/// Most action types other than ChangeMdx dereference initiator, targets or structure
		/// without null checks, so these arguments must describe a real cell and cube.
		/// </summary>
		public MdxElementTransformation(
			MdxElementTransformationType transformationType,
			IQueryCommand q,
			Coord initiator,
			Coords targets,
			IOlapStructure structure
		) {
			Init(q);
			
			this.structure = structure;
			this.targets = targets;
			this.initiator = initiator;
			this.transformationType = transformationType;
		}
		
		/// <summary>
		/// Restores the code saved by the last step that filled undoBuffer. If nothing has been
		/// saved yet, the code becomes null.
		/// </summary>
		public void Reset() 
		{
			QueryCommand.Code = undoBuffer;
		}
		
		public bool IsUseNonEmpty
		{
			get { return isUseNonEmpty; }
			set { isUseNonEmpty = value; }
		}
		
		public MdxElementTransformationType TransformationType
		{
			get { return transformationType; }
			set { transformationType = value; }
		}
		
		#region ITransformation implementation
		/// <summary>
		/// A null target detaches the action from its structure and query instead of running it.
		/// Any other target is cast to IQueryCommand, which throws InvalidCastException for other
		/// types, and the action runs at once.
		/// </summary>
		public override void Apply(object target)
		{
			if(target == null)
			{
				structure = null;
				queryCommand = null;
			}
			else
			{
				QueryCommand = (IQueryCommand)target;	
				Execute();
			}
		}		
		#endregion
		
		#region IExecuteProvider implementation
		/// <summary>
		/// Only SimpleMdx takes the text path. Every other query must be a GeneratedMdx, or the
		/// cast in ExecuteTransform_GenerateMdx throws.
		/// </summary>
		public void Execute()
		{
			if (QueryCommand is SimpleMdx) ExecuteTransform_PlainMdx();
			else ExecuteTransform_GenerateMdx();
		}

		private void ExecuteTransform_GenerateMdx()
		{
			GeneratedMdx query = (GeneratedMdx)QueryCommand;
			// A query whose "mdx_source" setting is "editor" has its text rebuilt exactly as plain
			// MDX would, and its design structure is left untouched.
			if ((string)query.Settings.GetValue<string>("mdx_source", null) == "editor")
			{
				query.Code = GenerateMdx();
			}
			else
			{
				// Saved before any structural edit so Reset can return to the previous code.
				undoBuffer = QueryCommand.Code;

				// An enum value without a case here changes nothing beyond the saved undo code.
				switch (transformationType)
				{
					case MdxElementTransformationType.ChangeMdx:
						query.Code = newMdx;
						break;

					case MdxElementTransformationType.AddElement:
						AddElements();
						break;

					case MdxElementTransformationType.RemoveDimension:
						RemoveElements();
						break;

					case MdxElementTransformationType.IsolateMember:
						IsolateMember();
						break;

					case MdxElementTransformationType.RemoveMember:
						RemoveMember();
						break;

					case MdxElementTransformationType.DrillDownMember:
						Drill(MdxDesignElementTypeEnum.MdxOperationDrillDownMember);
						break;

					case MdxElementTransformationType.DrillDownLevel:
						Drill(MdxDesignElementTypeEnum.MdxOperationDrillDownLevel);
						break;

					case MdxElementTransformationType.DrillDownSet:
						Drill(MdxDesignElementTypeEnum.MdxOperationDrillDownSet);
						break;

					case MdxElementTransformationType.DrillUpLevel:
						Drill(MdxDesignElementTypeEnum.MdxOperationDrillUpLevel);
						break;

					case MdxElementTransformationType.DrillUpSet:
						Drill(MdxDesignElementTypeEnum.MdxOperationDrillUpSet);
						break;

					case MdxElementTransformationType.DrillUpMember:
						Drill(MdxDesignElementTypeEnum.MdxOperationDrillUpMember);
						break;

					case MdxElementTransformationType.PushToFilter:
						PushToFilter();
						break;

					case MdxElementTransformationType.ChangeShowEmptyAxis:
						ChangeShowEmptyAxis();
						break;

					case MdxElementTransformationType.SwapAxes:
						// The swap is delegated to a factory built from the initiator cell.
						MdxFactory factory0 = new MdxFactory(initiator);
						factory0.SwapAxes(query);
						break;
				}
			}
		}

		/// <summary>
		/// Turns a dropped coordinate into a design element bound to the cube's hierarchy of that
		/// name. Coordinate types whose enum value is below CoordType.Member get ".AllMembers"
		/// appended, so they are added as their whole member set. Members and measures become
		/// single managed result members. Other types keep the Custom type given at construction,
		/// except Level, handled below. "Initiator_elementType" keeps the original coordinate type
		/// for later use by the generator.
		/// </summary>
		private MdxDesignElement mdxDesigneElementFromCoord(Coord c)
		{
			MdxDesignElement element = new MdxDesignElement(
				MdxDesignElementTypeEnum.Custom,
				c.UniqueName + ((int)c.ElementType < (int)CoordType.Member ? ".AllMembers" : string.Empty),
				c.Caption
			);

			// The hierarchy is looked up once and set as both Parent and Hierarchy of the element.
			Hierarchy hierarchy = structure.Cube.FindHierarchyByUniqueName(c.Hierarchy);

			element.Parent = hierarchy;
			element.Hierarchy = hierarchy;
			element.ExtendedProperties.SetValue("Initiator_elementType", c.ElementType);

			if (c.ElementType == CoordType.Member)
			{
				Member member = new Member(c.UniqueName, c.UniqueName, c.Caption);

				element.Target = member;
				element.ResultType = MdxDesignElementTypeEnum.ResultMember;
				element.Type = MdxDesignElementTypeEnum.MdxOperationManage;
			}
			else if (c.ElementType == CoordType.Level)
			{
				// Level matching ignores case. If no level of the hierarchy matches the
				// coordinate's unique name, the first level is used.
				Level level = hierarchy.Levels[0];

				element.ResultType = MdxDesignElementTypeEnum.ResultSet;
				foreach (Level lateLevel in hierarchy.Levels)
				{
					if (lateLevel.UniqueName.ToUpper() == c.UniqueName.ToUpper())
					{
						level = lateLevel;
						break;
					}
				}

				element.Target = level;
				element.Type = MdxDesignElementTypeEnum.CubeMeasure;
			}
			else if (c.ElementType == CoordType.Measure)
			{
				Measure measure = new Measure(c.UniqueName, c.UniqueName, c.Caption);

				element.Target = measure;
				element.ResultType = MdxDesignElementTypeEnum.ResultMember;
				element.Type = MdxDesignElementTypeEnum.MdxOperationManage;
			}

			return element;
		}

		/// <summary>
		/// Adds one element per target to the single collection named by targets[0].Destination;
		/// every target goes to that same place. An unrecognised destination string adds nothing.
		/// </summary>
		private void AddElements()
		{
			GeneratedMdx query = (GeneratedMdx)QueryCommand;

			string fragment = string.Empty;
			string destination = (string)targets[0].Destination;
			IMdxDesignCollection targetCollection = query.Structure.Axis1;
			MdxDesignElement element;
			Coord coord;

			// The "left" and "top" variants insert at index 0 inside the loop, which reverses the
			// target order. Targets A then B end up as B, A, followed by the existing elements.
			// The other variants append in order.
			switch (destination)
			{
				case "to rows left":
					targetCollection = query.Structure.Axis1;
					foreach (Coord coord1 in targets)
					{
						coord = coord1;
						element = mdxDesigneElementFromCoord(coord);
						targetCollection.Insert(0, element);
					}
					break;

				case "to rows":
				case "to rows right":
					targetCollection = query.Structure.Axis1;
					foreach (Coord coord1 in targets)
					{
						coord = coord1;
						element = mdxDesigneElementFromCoord(coord);
						targetCollection.Add(element);
					}
					break;

				case "to columns top":
					targetCollection = query.Structure.Axis0;
					foreach (Coord coord1 in targets)
					{
						coord = coord1;
						element = mdxDesigneElementFromCoord(coord);
						targetCollection.Insert(0, element);
					}
					break;

				case "to columns":
				case "to columns bottom":
					targetCollection = query.Structure.Axis0;
					foreach (Coord coord1 in targets)
					{
						coord = coord1;
						element = mdxDesigneElementFromCoord(coord);
						targetCollection.Add(element);
					}
					break;

				case "to filter":
					targetCollection = query.Structure.Where;
					foreach (Coord coord1 in targets)
					{
						coord = coord1;
						element = mdxDesigneElementFromCoord(coord);
						targetCollection.Add(element);
					}
					break;
			}
		}
		
		/// <summary>
		/// Removes the initiator's hierarchy from its axis and, once no element of that hierarchy
		/// is left, drops that hierarchy's functions as well.
		/// </summary>
		private void RemoveElements()
		{
			GeneratedMdx query = (GeneratedMdx)QueryCommand;

			string targetHierarchy = initiator.Hierarchy;
			IMdxDesignCollection targetCollection;
			IMdxDesignCollection functionCollection;

			if (initiator.AxisIndex == 0)
			{
				targetCollection = query.Structure.Axis0;
				functionCollection = query.Structure.Axis0HierarchyFunctions;
			}
			else
			{
				targetCollection = query.Structure.Axis1;
				functionCollection = query.Structure.Axis1HierarchyFunctions;
			}

			int counter = targetCollection.Count;
			// Walks backward so RemoveAt does not shift indices that are still to be visited.
			for (; counter > 0; counter--)
			{
				if (targetCollection[counter - 1].Hierarchy.UniqueName == targetHierarchy) targetCollection.RemoveAt(counter - 1);
			}

			int hierarchyFound = 0;
			counter = targetCollection.Count;
			for (; counter > 0; counter--)
			{
				if (targetCollection[counter - 1].Hierarchy.UniqueName == targetHierarchy) hierarchyFound++;
			}
			// Hierarchy functions are removed only when the recount finds no element of the
			// hierarchy left on the axis.
			if (hierarchyFound == 0)
			{
				for (int index = functionCollection.Count - 1; index >= 0; index--)
				{
					if (functionCollection[index].Hierarchy.UniqueName == targetHierarchy)
					{
						functionCollection.RemoveAt(index);
					}
				}
			}
		}

		/// <summary>
		/// Replaces the targets' hierarchies on the initiator's axis with the targeted members
		/// themselves. It also removes the hierarchy functions of the initiator's hierarchy.
		/// </summary>
		private void IsolateMember()
		{
			MdxDesignCollection targetCollection = new MdxDesignCollection();

			MdxDesignElement element = new MdxDesignElement(
				MdxDesignElementTypeEnum.Custom,
				initiator.UniqueName,
				initiator.Caption
			);
			element.Hierarchy = new Hierarchy(initiator.Hierarchy, initiator.Hierarchy, initiator.Hierarchy);
			targetCollection.Add(element);

			GeneratedMdx query = (GeneratedMdx)QueryCommand;
			MdxFactory factory0 = new MdxFactory(element.Hierarchy);

			IMdxDesignCollection measureLevelsCollection;
			IMdxDesignCollection functionCollection;
			if (initiator.AxisIndex == 0)
			{
				measureLevelsCollection = query.Structure.Axis0;
				functionCollection = query.Structure.Axis0HierarchyFunctions;
			}
			else
			{
				measureLevelsCollection = query.Structure.Axis1;
				functionCollection = query.Structure.Axis1HierarchyFunctions;
			}

			int newMemberIndex = 0;

			int hierarchyFound = 0;
			MdxDesignElement foundElement;
			Coord targetCoord;
			int counter;
			MdxDesignElement newResultMember;
			// Finds the insertion point: the position of the first element of each target's
			// hierarchy. When several targets match, the last matching target wins; with no match
			// the index stays 0. The index is taken before any removal.
			foreach(Coord coord1 in targets)
			{
				targetCoord = coord1;

				for (counter = 0; counter < measureLevelsCollection.Count; counter++)
				{
					foundElement = measureLevelsCollection[counter];
					if (foundElement.Hierarchy.UniqueName == targetCoord.Hierarchy)
					{
						newMemberIndex = counter;
						hierarchyFound++;
						break;
					}
				}
			}

			// Removes every axis element belonging to any target hierarchy, iterating backward for
			// safe RemoveAt.
			foreach(Coord coord2 in targets)
			{
				targetCoord = coord2;

				for (counter = measureLevelsCollection.Count; counter > 0; counter--)
				{
					foundElement = measureLevelsCollection[counter - 1];
					if (foundElement.Hierarchy.UniqueName == targetCoord.Hierarchy)
					{
						measureLevelsCollection.RemoveAt(counter - 1);
					}
				}
			}

			// Each target is inserted at the same index, so later targets end up in front. For
			// targets A and B the axis reads B, A at that position.
			foreach(Coord coord3 in targets)
			{
				targetCoord = coord3;

				newResultMember = new MdxDesignElement(MdxDesignElementTypeEnum.MdxOperationManage, targetCoord.UniqueName, targetCoord.Caption);
				newResultMember.Hierarchy = new Hierarchy(targetCoord.Hierarchy, targetCoord.Hierarchy, targetCoord.Hierarchy);
				newResultMember.ResultType = MdxDesignElementTypeEnum.ResultMember;

				element = new MdxDesignElement(newResultMember);
				element.Hierarchy = newResultMember.Hierarchy;
				element.ResultType = MdxDesignElementTypeEnum.ResultMember;

				measureLevelsCollection.Insert(newMemberIndex, element);
			}
				
			// Only functions keyed to the initiator's hierarchy are removed, even if targets
			// belong to other hierarchies.
			for (counter = functionCollection.Count - 1; counter >= 0; counter--)
			{
				if (functionCollection[counter].Hierarchy.UniqueName == initiator.Hierarchy)
				{
					functionCollection.RemoveAt(counter);
				}
			}
		}
		
		/// <summary>
		/// Leaves the axis elements in place. It records the exclusion as a HierarchyRemoveMembers
		/// function with condition "NOT" over the initiator element and appends it to the axis's
		/// hierarchy functions. For a member, its level name and number are attached as Parent
		/// before the function is generated.
		/// </summary>
		private void RemoveMember()
		{
			GeneratedMdx query = (GeneratedMdx)QueryCommand;
			MdxFactory factory0 = new MdxFactory(initiator);

			IMdxDesignCollection measureLevelsCollection;
			IMdxDesignCollection functionCollection;
			if (initiator.AxisIndex == 0)
			{
				measureLevelsCollection = query.Structure.Axis0;
				functionCollection = query.Structure.Axis0HierarchyFunctions;
			}
			else
			{
				measureLevelsCollection = query.Structure.Axis1;
				functionCollection = query.Structure.Axis1HierarchyFunctions;
			}


			MdxDesignCollection targetCollection = new MdxDesignCollection();

			MdxDesignElement element = new MdxDesignElement(
				MdxDesignElementTypeEnum.Custom,
				initiator.UniqueName,
				initiator.Caption
			);
			element.Hierarchy = new Hierarchy(initiator.Hierarchy, initiator.Hierarchy, initiator.Hierarchy);

			Dimension dimension = new Dimension(initiator.Dimension, initiator.Dimension, initiator.Dimension);
			element.Dimension = dimension;

			if (initiator.ElementType == CoordType.Member)
			{
				Level level = new Level(initiator.Level, initiator.Level, initiator.Level, initiator.LevelNumber);
				element.Parent = level;
			}
			element.ExtendedProperties.SetValue("Initiator_elementType", initiator.ElementType);

			targetCollection.Add(element);

			MdxDesignElement city = factory0.GenerateFunction(
				false,
				MdxDesignElementTypeEnum.HierarchyRemoveMembers,
				measureLevelsCollection,
				targetCollection,
				0.0m,
				string.Empty,
				"NOT",
				initiator.Hierarchy,
				null,
				null
			);
			city.Hierarchy = element.Hierarchy;

			functionCollection.Add(city);
		}
		
		/// <summary>
		/// Records a drill as a hierarchy function on the initiator's axis. The target collection
		/// holds a single level element carrying the source and destination level data. The
		/// operation type passed in decides which drill the generator emits.
		/// </summary>
		private void Drill(MdxDesignElementTypeEnum operationType)
		{
			MdxDesignCollection targetCollection = new MdxDesignCollection();

			MdxDesignElement element = new MdxDesignElement(
				MdxDesignElementTypeEnum.Custom,
				initiator.UniqueName,
				initiator.Caption
			);

			// The destination is looked up from targets[0]'s dimension, hierarchy and unique name.
			// When that lookup yields null, the hierarchy's first level is used instead.
			Level destinationLevel = structure.Cube[targets[0].Dimension][targets[0].Hierarchy][targets[0].UniqueName];
			if (destinationLevel == null)
			{
				Hierarchy hierarchy = structure.Cube[targets[0].Dimension][targets[0].Hierarchy];
				destinationLevel = hierarchy.Levels[0];
			}

			MdxDesignElement newLevel = new MdxDesignElement(destinationLevel);
			decimal currentLevel = 0;

			newLevel.Hierarchy = new Hierarchy(
				initiator.Hierarchy,
				initiator.Hierarchy,
				initiator.Hierarchy);

			targetCollection.Add(newLevel);

			GeneratedMdx query = (GeneratedMdx)QueryCommand;
			MdxFactory factory0 = new MdxFactory(null);

			IMdxDesignCollection measureLevelsCollection;
			IMdxDesignCollection functionCollection;
			IMdxDesignCollection hierarchyFunctions;

			Dimension lateDimension = null;
			foreach (Dimension dim in structure.Cube.Dimensions) if(dim.UniqueName == initiator.Dimension) {lateDimension = dim; break;}
			newLevel.Dimension = lateDimension;
			newLevel.ResultType = MdxDesignElementTypeEnum.ResultSet;
			newLevel.Parent = element;

			// These properties carry the source level number and the destination level's name,
			// depth and caption to the generated function.
			newLevel.ExtendedProperties.SetValue("source_level_num", initiator.LevelNumber);
			newLevel.ExtendedProperties.SetValue("destination_level", destinationLevel.UniqueName);
			newLevel.ExtendedProperties.SetValue("destination_level_num", destinationLevel.LevelDepth);
			newLevel.ExtendedProperties.SetValue("destination_caption", destinationLevel.Caption);

			if (initiator.AxisIndex == 0)
			{
				measureLevelsCollection = query.Structure.Axis0;
				functionCollection = query.Structure.Axis0Functions;
				hierarchyFunctions = query.Structure.Axis0HierarchyFunctions;
			}
			else
			{
				measureLevelsCollection = query.Structure.Axis1;
				functionCollection = query.Structure.Axis1Functions;
				hierarchyFunctions = query.Structure.Axis1HierarchyFunctions;
			}

			IMdxDesignCollection targetAxis;
			IMdxDesignCollection targetAxisExecution;
			if (initiator.AxisIndex == 0)
			{
				targetAxis = query.Structure.Axis0;
				targetAxisExecution = query.Structure.Axis0HierarchyFunctions;
			}
			else
			{
				targetAxis = query.Structure.Axis1;
				targetAxisExecution = query.Structure.Axis1HierarchyFunctions;
			}

			// Only drill-up passes a level offset; drill-down passes 0. Example: an initiator at
			// level number 3 drilling up to a level of depth 1 gives 3 - 1 = 2. A zero difference
			// is raised to 1, while a negative difference is kept as is.
			if (operationType == MdxDesignElementTypeEnum.MdxOperationDrillUpSet ||
				operationType == MdxDesignElementTypeEnum.MdxOperationDrillUpMember)
			{
				currentLevel = initiator.LevelNumber - destinationLevel.LevelDepth;
				if(currentLevel == 0) currentLevel = 1;
			}

			// The generated function is given the newLevel hierarchy, built from the initiator,
			// and added to the axis's hierarchy functions.
			MdxDesignElement city = factory0.GenerateFunction(
				false,
				operationType,
				targetAxis,
				targetCollection,
				currentLevel,
				string.Empty,
				"NOT",
				initiator.Hierarchy,
				null,
				null
			);
			city.Hierarchy = newLevel.Hierarchy;

			targetAxisExecution.Add(city);
		}

		/// <summary>
		/// Builds a DrillUpMember function for the initiator alone, with offset 0. The result is
		/// appended to the axis element collection itself, not to a function collection.
		/// </summary>
		private void DrillUpMember()
		{
			GeneratedMdx query = (GeneratedMdx)QueryCommand;
			MdxFactory factory0 = new MdxFactory(null);

			IMdxDesignCollection measureLevelsCollection;
			IMdxDesignCollection functionCollection;
			if (initiator.AxisIndex == 0)
			{
				measureLevelsCollection = query.Structure.Axis0;
				functionCollection = query.Structure.Axis0Functions;
			}
			else
			{
				measureLevelsCollection = query.Structure.Axis1;
				functionCollection = query.Structure.Axis1Functions;
			}

			MdxDesignCollection targetCollection = new MdxDesignCollection();

			MdxDesignElement element = new MdxDesignElement(
				MdxDesignElementTypeEnum.Custom,
				initiator.UniqueName,
				initiator.Caption
			);
			element.Hierarchy = new Hierarchy(initiator.Hierarchy, initiator.Hierarchy, initiator.Hierarchy);

			targetCollection.Add(element);

			MdxDesignElement city = factory0.GenerateFunction(
				false,
				MdxDesignElementTypeEnum.MdxOperationDrillUpMember,
				measureLevelsCollection,
				targetCollection,
				0.0m,
				string.Empty,
				"NOT",
				initiator.Hierarchy,
				null,
				null
			);

			measureLevelsCollection.Add(city);
		}
		
		/// <summary>
		/// Same as DrillUpMember but generates MdxOperationDrillUpSet; the result is likewise
		/// appended to the axis element collection.
		/// </summary>
		private void DrillUpSet()
		{
			GeneratedMdx query = (GeneratedMdx)QueryCommand;
			MdxFactory factory0 = new MdxFactory(null);

			IMdxDesignCollection measureLevelsCollection;
			IMdxDesignCollection functionCollection;
			if (initiator.AxisIndex == 0)
			{
				measureLevelsCollection = query.Structure.Axis0;
				functionCollection = query.Structure.Axis0Functions;
			}
			else
			{
				measureLevelsCollection = query.Structure.Axis1;
				functionCollection = query.Structure.Axis1Functions;
			}

			MdxDesignCollection targetCollection = new MdxDesignCollection();

			MdxDesignElement element = new MdxDesignElement(
				MdxDesignElementTypeEnum.Custom,
				initiator.UniqueName,
				initiator.Caption
			);
			element.Hierarchy = new Hierarchy(initiator.Hierarchy, initiator.Hierarchy, initiator.Hierarchy);

			targetCollection.Add(element);

			MdxDesignElement city = factory0.GenerateFunction(
				false,
				MdxDesignElementTypeEnum.MdxOperationDrillUpSet,
				measureLevelsCollection,
				targetCollection,
				0.0m,
				string.Empty,
				"NOT",
				initiator.Hierarchy,
				null,
				null
			);

			measureLevelsCollection.Add(city);
		}
		
		/// <summary>
		/// Moves the initiator's hierarchy off its axis into the WHERE collection. The initiator
		/// becomes a result member bound to the cube's real hierarchy and dimension. Every axis
		/// element of that hierarchy is removed, and a copy of the new element is added to the
		/// filter.
		/// </summary>
		private void PushToFilter()
		{
			GeneratedMdx query = (GeneratedMdx)QueryCommand;
			MdxFactory factory0 = new MdxFactory(null);

			IMdxDesignCollection targetCollection;
			IMdxDesignCollection filterCollection = query.Structure.Where;
			IMdxDesignCollection functionCollection;
			if (initiator.AxisIndex == 0)
			{
				targetCollection = query.Structure.Axis0;
				functionCollection = query.Structure.Axis0Functions;
			}
			else
			{
				targetCollection = query.Structure.Axis1;
				functionCollection = query.Structure.Axis1Functions;
			}

			MdxDesignElement element = new MdxDesignElement(
				MdxDesignElementTypeEnum.Custom,
				initiator.UniqueName,
				initiator.Caption
			);
			MdxDesignElement flatMember;

			// Only the first dimension whose name matches (ignoring case) is searched; the loop
			// stops after it whether or not a hierarchy matched.
			if (structure.Cube != null)
			{
				foreach (Dimension dim in structure.Cube.Dimensions)
				{
					if (dim.UniqueName.ToUpper() != initiator.Dimension.ToUpper()) continue;

					foreach (Hierarchy hier in dim.Hierarchies)
					{
						if (hier.UniqueName.ToUpper() == initiator.Hierarchy.ToUpper())
						{
							element.Hierarchy = hier;
							element.Dimension = dim;
							break;
						}
					}

					break; // Local loop stops.
				}
			}
			element.ResultType = MdxDesignElementTypeEnum.ResultMember;

			flatMember = new MdxDesignElement(element);
			flatMember.Dimension = element.Dimension;
			// Reads element.Dimension, so the cube lookup above must have found the dimension.
			flatMember.DimensionType = element.Dimension.DimensionType;
			flatMember.Hierarchy = element.Hierarchy;
			flatMember.ResultType = MdxDesignElementTypeEnum.ResultMember;
			MdxDesignElement delete;
			// Backward iteration with a case-insensitive hierarchy match, so any casing of the
			// same hierarchy is removed.
			for (int index = targetCollection.Count; index > 0;  index--)
			{
				delete = targetCollection[index - 1];
				if (delete.Hierarchy.UniqueName.ToUpper() == initiator.Hierarchy.ToUpper())
					targetCollection.RemoveAt(index - 1);
			}
			filterCollection.Add(flatMember);
		}

		private void ChangeShowEmptyAxis()
		{
			GeneratedMdx query = (GeneratedMdx)QueryCommand;
			MdxFactory factory = new MdxFactory(null);

			IMdxDesignCollection targetCollection;

			IMdxDesignCollection functionCollection;
			if (initiator.AxisIndex == 0)
			{
				targetCollection = query.Structure.Axis0;
				functionCollection = query.Structure.Axis0Functions;
			}
			else
			{
				targetCollection = query.Structure.Axis1;
				functionCollection = query.Structure.Axis1Functions;
			}

			// Flips the axis collection's "select_non_empty" flag: false becomes true and true
			// becomes false.
			bool isNonEmpty = targetCollection.ExtendedProperties.GetValue<bool>("select_non_empty");
			targetCollection.ExtendedProperties.SetValue("select_non_empty", !isNonEmpty);
		}
		#endregion


		private void ExecuteTransform_PlainMdx()
		{
			// Plain MDX has no design structure, so the text produced by GenerateMdx becomes the
			// query code.
			QueryCommand.Code = GenerateMdx();
		}
		
		/// <summary>
		/// Builds new query text by editing the parsed MdxDoc. Each action yields a replacement
		/// fragment for one axis (targetAxis); SwapAxes yields two. A fragment that is not blank
		/// replaces its axis through SetAxisExpression. An empty or single-space fragment removes
		/// the axis instead. A type without a case leaves targetAxis at -1, so the fragment goes to
		/// SetWhereExpression. ChangeMdx returns newMdx directly, before any saving or editing.
		/// </summary>
		private string GenerateMdx()
		{
			AxisExpression axisExpression0 = targets == null ? null : GetAxisExpression(targets[0].AxisIndex);
			string axisFragment0 = null;
			string axisFragment1 = null;
			int targetAxis = -1;
			int targetAxis1 = -1;
			switch(transformationType)
			{
				case MdxElementTransformationType.ChangeMdx:
					return newMdx;

				case MdxElementTransformationType.AddElement:
					axisFragment0 = GetFragment_AddElement();
					targetAxis = targets[0].AxisIndex;
					break;

				case MdxElementTransformationType.RemoveDimension:
					axisFragment0 = GetFragment_RemoveElement(GetAxisExpression(initiator.AxisIndex).FirstFunction.Value);
					targetAxis = initiator.AxisIndex;
					break;

				case MdxElementTransformationType.IsolateMember:
					// IsolateMember and RemoveMember share a helper. An empty condition keeps only
					// the matching tuples, while "NOT" drops them.
					axisFragment0 = GetFragment_RemoveOrIsolate(GetAxisExpression(targets[0].AxisIndex).FirstFunction.Value, string.Empty);
					targetAxis = targets[0].AxisIndex;
					break;

				case MdxElementTransformationType.RemoveMember:
					axisFragment0 = GetFragment_RemoveOrIsolate(GetAxisExpression(targets[0].AxisIndex).FirstFunction.Value, "NOT");
					targetAxis = targets[0].AxisIndex;
					break;

				case MdxElementTransformationType.DrillDownLevel:
					axisFragment0 = GetFragment_DrillDownLevel(GetAxisExpression(targets[0].AxisIndex).FirstFunction.Value);
					targetAxis = targets[0].AxisIndex;
					break;

				case MdxElementTransformationType.DrillDownSet:
					axisFragment0 = GetFragment_DrillDownSet(GetAxisExpression(targets[0].AxisIndex).FirstFunction.Value);
					targetAxis = targets[0].AxisIndex;
					break;

				case MdxElementTransformationType.DrillDownMember:
					axisFragment0 = GetFragment_DrillDownMember(GetAxisExpression(targets[0].AxisIndex).FirstFunction.Value);
					targetAxis = targets[0].AxisIndex;
					break;

				case MdxElementTransformationType.DrillUpSet:
					axisFragment0 = GetFragment_DrillUpSet(GetAxisExpression(targets[0].AxisIndex).FirstFunction.Value);
					targetAxis = targets[0].AxisIndex;
					break;

				case MdxElementTransformationType.DrillUpMember:
					axisFragment0 = GetFragment_DrillUpMember(GetAxisExpression(targets[0].AxisIndex).FirstFunction.Value);
					targetAxis = targets[0].AxisIndex;
					break;

				case MdxElementTransformationType.PushToFilter:
					axisFragment0 = GetFragment_PushToFilter();
					targetAxis = targets[0].AxisIndex;
					break;

				case MdxElementTransformationType.ChangeShowEmptyAxis:
					axisFragment0 = GetFragment_ChangeShowEmptyAxis();
					targetAxis = targets[0].AxisIndex;
					break;

				case MdxElementTransformationType.SwapAxes:
					AxisExpression targeted_0 = GetAxisExpression(0);
					AxisExpression targeted_1 = GetAxisExpression(1);
					// Swapping needs two axes. The text of axis 0 is written into axis 1 and the
					// text of axis 1 into axis 0.
					if (targeted_1 == null) throw new NotImplementedException("Swap axes on MDX with single axis isn't supported.");
					axisFragment0 = targeted_0.Value;
					axisFragment1 = targeted_1.Value;
					targetAxis = 1;
					targetAxis1 = 0;
					break;
			}

			if(targetAxis > -1)
			{
				// GetFragment_RemoveElement returns " {} " for columns, which is not blank, so
				// axis 0 becomes an empty set. For rows it returns "", so axis 1 is removed
				// altogether.
				if(!string.IsNullOrEmpty(axisFragment0) && axisFragment0 != " ")
				{
					SetAxisExpression(typeof(FunctionExpression), targetAxis, axisFragment0, IsUseNonEmpty);
				}
				else
				{
					RemoveAxis(targetAxis);
					// After axis 1 is removed, a trailing DelimiterExpression in the select
					// arguments is replaced by a space delimiter.
					if(targetAxis == 1 && MdxDoc.SelectExpression.Arguments.Count > 0 && MdxDoc.SelectExpression.Arguments[MdxDoc.SelectExpression.Arguments.Count - 1] is DelimiterExpression)
					{
						MdxDoc.SelectExpression.Arguments.Remove(MdxDoc.SelectExpression.Arguments[MdxDoc.SelectExpression.Arguments.Count - 1]);
						MdxDoc.SelectExpression.Arguments.Add(new DelimiterExpression(" "));
					}
				}
			}else
				SetWhereExpression(axisFragment0);

			if(targetAxis1 > -1)
			{
				if(!string.IsNullOrEmpty(axisFragment1) && axisFragment1 != " ")
				{
					SetAxisExpression(typeof(FunctionExpression), targetAxis1, axisFragment1, IsUseNonEmpty);
				}
				else
				{
					RemoveAxis(targetAxis1);
				}
			}
			// Saved just before the caller assigns the new code, so undoBuffer still holds the
			// code from before this edit.
			undoBuffer = QueryCommand.Code;
			string code = MdxDoc.Value;
			// Hack for solvinc Bad query text exception in connector.
			code = code.Replace("),FROM", ") FROM ");
			return code;
		}

		/// <summary>
		/// Toggles the NON EMPTY keyword directly in the axis expression's arguments and returns
		/// the resulting axis text.
		/// </summary>
		private string GetFragment_ChangeShowEmptyAxis()
		{
			string fragment = string.Empty;
			
			int axisIndex = targets[0].AxisIndex;
			AxisExpression axisExpression = GetAxisExpression(axisIndex);
			if(axisExpression.IsNonEmpty)
			{
				axisExpression.Arguments.Remove(axisExpression.NonEmptyExpression);
			}else
			{
				SpaceExpression space = new SpaceExpression(" ");
				KeywordArgumentsExpression nonEmpty = new KeywordArgumentsExpression("NON EMPTY");
				
				// Spaces are added only where the neighbouring argument is not a
				// SecondaryExpression. Example: arguments [X, ...] with a non-secondary X become
				// [space, X], then [space, NON EMPTY, X], then [space, NON EMPTY, space, X]. The
				// arguments must not be empty.
				if(!(axisExpression.Arguments[0] is SecondaryExpression))
				{
					axisExpression.Arguments.Insert(0, new SpaceExpression(" "));
				}
				axisExpression.Arguments.Insert(1, nonEmpty);
				if(!(axisExpression.Arguments[2] is SecondaryExpression))
				{
					axisExpression.Arguments.Insert(2, space);
				}
			}
			fragment = axisExpression.Value;
			
			return fragment;
		}

		private string GetFragment_ChangeShowEmptyColumns()
		{
			string fragment = string.Empty;
			int axisIndex = targets[0].AxisIndex;

			return fragment;
		}

		/// <summary>
		/// Builds the set text for an axis after adding the targets. The existing set on the
		/// destination becomes the source: for the filter (AxisIndex -3) it is the WHERE slicer,
		/// and for axis 0 or 1 it is the axis's first function. The source is read only when that
		/// area already holds hierarchies. The new elements are then cross-joined before or after
		/// the source.
		/// </summary>
		private string GetFragment_AddElement()
		{
			string fragment = string.Empty;

			string current;
			string source = string.Empty;
			string destination = (string)targets[0].Destination;
			string addElements = string.Empty;
			string frag1 = null;
			string frag2 = null;

			WhereExpression wherePethValueExpression;
			AxisExpression axisExpression;
			
			if(targets[0].AxisIndex == -3)
			{
				if (structure.FilterElements.Count > 0)
				{
					wherePethValueExpression = GetWhereExpression();
					if (wherePethValueExpression != null && wherePethValueExpression.SlicerSpecification != null) source = wherePethValueExpression.SlicerSpecification.Value;
				}
			}else if(targets[0].AxisIndex == 0 && structure.Axis0Hierarchies.Count > 0)
			{
				axisExpression = GetAxisExpression(targets[0].AxisIndex);
				if(axisExpression != null && axisExpression.FirstFunction != null) source = axisExpression.FirstFunction.Value;
			}else if(targets[0].AxisIndex == 1 && structure.Axis1Hierarchies.Count > 0)
			{
				axisExpression = GetAxisExpression(targets[0].AxisIndex);
				if(axisExpression != null && axisExpression.FirstFunction != null) source = axisExpression.FirstFunction.Value;
			}


			// Cube, dimension, hierarchy and level coordinates are added as their .AllMembers set;
			// any other type is added by its unique name. For example, a level L and a member M
			// give "L.AllMembers, M".
			foreach(Coord coord1 in targets)
			{
				switch(coord1.ElementType)
				{
					case CoordType.Cube:
					case CoordType.Dimension:
					case CoordType.Hierarchy:
					case CoordType.Level:
						addElements += string.Format("{0}.AllMembers, ", coord1.UniqueName);
						break;

					default:
						addElements += string.Format("{0}, ", coord1.UniqueName);
						break;
				}
			}
			// Strips the trailing ", ". At least one target is required, because an empty string
			// would make Substring throw ArgumentOutOfRangeException.
			addElements = addElements.Substring(0, addElements.Length - 2);
			frag2 = addElements;

			// With source S and new list N, "to rows left" and "to columns top" produce
			// CrossJoin({N}, {S}), and the other listed destinations produce CrossJoin({S}, {N}).
			// If either part is empty, only the other part is wrapped in braces.
			switch(destination)
			{
				case "to rows left":
				case "to columns top":
					frag1 = addElements;
					frag2 = source;
					break;

				case "to rows":
				case "to rows right":
				case "to columns":
				case "to columns bottom":
				case "to filter":
					frag1 = source;
					frag2 = addElements;
					break;
			}
			// A little tappy with replace to be sure its an empty set.
			if(frag2.Replace(" ", "").Replace("\r", "").Replace("\n", "") == "{}") frag2 = string.Empty;
			if (string.IsNullOrEmpty(frag2))
			{
				fragment = string.Format("{{{0}}}", frag1);
			}
			else if (string.IsNullOrEmpty(frag1))
			{
				fragment = string.Format("{{{0}}}", frag2);
			}
			else
			{
				fragment = string.Format("CrossJoin({{{0}}}, {{{1}}})", frag1, frag2);
			}
			return fragment;
		}

		/// <summary>
		/// Removes the initiator's hierarchy from the structure's hierarchy list for its axis,
		/// removing only the first matching entry. It then returns the original axis set reduced
		/// with Extract to the hierarchies that remain on that axis.
		/// </summary>
		private string GetFragment_RemoveElement(string axis)
		{
			string fragment = string.Empty;

			Coords axisElements;
			
			int counterElement = 0;
			if (initiator.AxisIndex == 0)
			{
				axisElements = structure.Axis0Hierarchies;
				counterElement = 0;
				for (; counterElement < structure.Axis0Hierarchies.Count; counterElement++)
				{
					if ( structure.Axis0Hierarchies[counterElement].Hierarchy == initiator.Hierarchy)
					{
						structure.Axis0Hierarchies.RemoveAt(counterElement);
						break;
					}
				}
			}
			else
			{
				axisElements = structure.Axis1Hierarchies;
				counterElement = 0;
				for (; counterElement < structure.Axis1Hierarchies.Count; counterElement++)
				{
					if (structure.Axis1Hierarchies[counterElement].Hierarchy == initiator.Hierarchy)
					{
						structure.Axis1Hierarchies.RemoveAt(counterElement);
						break;
					}
				}
			}

			// Example: the axis holds [A], [B] and [C], and [B] is removed. The loop collects
			// "[A], [C], ", and the result is "Extract(axis, [A], [C])".
			foreach(Coord coord in axisElements)
			{
				if (coord.Hierarchy != initiator.Hierarchy && coord.AxisIndex == initiator.AxisIndex) fragment += string.Format("{0}, ", coord.Hierarchy);
			}
			if (fragment.Length > 0)
			{
				fragment = fragment.Substring(0, fragment.Length - 2);
				fragment = string.Format("Extract({0}, {1})", axis, fragment);
			}
			else
			{
				if (string.IsNullOrEmpty(fragment))
				{
					fragment = initiator.AxisIndex == 0 ? " {} " : string.Empty;	// Replace bit with an empty set for Axis0. Otherwise nothing.
				}
				else
				{
					fragment = axis;	// This will leave the axis as it is.
				}
			}

			return fragment;
		}

		private string GetFragment_DrillUpParents(Coord target)
		{
			Level source = structure.Cube[initiator.Dimension][initiator.Hierarchy][initiator.Level];
			Level destination;
			int generationOffset = 1;
			string expression = string.Empty;

			// The destination level comes from target.Level when it is set; otherwise it comes
			// from the unique name, but only when that name is a level of the hierarchy. If
			// neither applies, the offset keeps its default of 1.
			if (string.IsNullOrEmpty(target.Level))
			{
				if (structure.Cube[target.Dimension][target.Hierarchy].Levels.ContainsKey(target.UniqueName))
				{
					destination = structure.Cube[target.Dimension][target.Hierarchy][target.UniqueName];
					generationOffset = source.LevelDepth - destination.LevelDepth;
				}
			}
			else
			{
				destination = structure.Cube[target.Dimension][target.Hierarchy][target.Level];
				generationOffset = source.LevelDepth - destination.LevelDepth;
			}

			// Emits one ".Parent" per generation of the level gap. A source at depth 3 and a
			// destination at depth 1 give ".Parent.Parent"; a gap of zero or less gives an empty
			// string.
			while(generationOffset > 0)
			{
				expression += ".Parent";
				generationOffset--;
			}
			return expression;
		}

		private string GetFragment_DrillUpMember(string axis)
		{
			string fragment;
			Coord targetElement = targets[0];

			AxisExpression axisExpression = GetAxisExpression(targetElement.AxisIndex);
			string insert = GetFragment_DrillUpParents(targetElement);
		
			// Keeps the hierarchy's axis members whose parent differs from the initiator's parent,
			// adds the initiator's ancestor, and re-sorts the set with Hierarchize. This collapses
			// the initiator and its siblings into the ancestor.
			string frag = string.Format(
@"Hierarchize({{Filter(Extract({0}, {1}), NOT {1}.CurrentMember.Parent IS {2}.Parent), {2}{3}}})",
				axis,
				initiator.Hierarchy,
				initiator.UniqueName,
				insert
			);

			fragment = GetFragment_DrillBase(axis, frag);
			return fragment;
		}

		private string GetFragment_DrillUpSet(string axis)
		{
			string fragment;
			Coord targetElement = targets[0];

			string insert = GetFragment_DrillUpParents(targetElement);
			
			// The drilled hierarchy's slot becomes a single-member set holding the initiator's
			// ancestor, for example "{ M.Parent }".
			string frag = string.Format("{{ {0}{1} }}", initiator.UniqueName, insert);
				
			fragment = GetFragment_DrillBase(axis, frag);
			return fragment;
		}
		
		/// <summary>
		/// Returns the axis fragment without the initiator's hierarchy (via
		/// GetFragment_RemoveElement, which also edits the structure lists). As a side effect it
		/// appends targets[0] to the WHERE tuple.
		/// </summary>
		private string GetFragment_PushToFilter()
		{
			string fragment = string.Empty;
			string frag = string.Empty;
			frag = GetFragment_RemoveElement(GetAxisExpression(initiator.AxisIndex).FirstFunction.Value);
			string filter = GetWhereExpression().Value;
			if (string.IsNullOrEmpty(filter))
			{
				filter = targets[0].UniqueName;
			}else{
				filter = filter + ", " + targets[0].UniqueName;
			}
			// Example: an existing "WHERE ([X])" plus member M becomes "WHERE ([X]), M", then "
			// ([X]), M" once "WHERE" is removed, and is finally written as "( ([X]), M)". With no
			// existing filter the result is "(M)".
			filter = filter.Replace("WHERE", "");
			SetWhereExpression("(" + filter + ")");
			return frag;
		}

		private string GetFragment_RemoveOrIsolate(string axisExpression, string condition)
		{
			string fragment = string.Empty;
			// Builds an OR chain of "Hierarchy.CurrentMember IS UniqueName" tests, one per target.
			// Substring then cuts the final " OR ", which is four characters long. Two targets
			// with "NOT" give "{Filter(axis,NOT (... IS U1 OR ... IS U2))}".
			foreach (Coord coord in targets) fragment += string.Format("\r\n\t{0}.CurrentMember IS {1} OR ", coord.Hierarchy, coord.UniqueName);
			fragment = fragment.Substring(0, fragment.Length - 4);
			fragment = string.Format("{{Filter({0},{1} ({2}))}}", axisExpression, condition, fragment);
			return fragment;
		}

		private string GetFragment_DrillDownSet(string axis)
		{
			string fragment;

			// Takes only the axis tuples whose current member is the initiator, extracts the
			// drilled hierarchy, and generates for each member its descendants at the level named
			// by targets[0].UniqueName.
			string frag = string.Format(
			"{{Generate \r\n" +
			" ( \r\n" +
			" {{ \r\n" +
			" Extract \r\n" +
			" (Filter({{{0}}}, ({1}.CurrentMember is {3})),\r\n" +
			" {1})}}, \r\n" +
			" Descendants({1}.CurrentMember, {2}, SELF \r\n" +
			" ) \r\n" +
			" ) \r\n" +
			" }}",
				axis,
				targets[0].Hierarchy,
				targets[0].UniqueName,
				initiator.UniqueName
			);

			fragment = GetFragment_DrillBase(axis, frag);
			return fragment;
		}

		private string GetFragment_DrillDownMember(string axis)
		{
			string fragment;
			
			// Keeps every other member of the hierarchy on the axis and adds the initiator's
			// descendants at the target level. Hierarchize puts the result into hierarchy order.
			string frag = string.Format("Hierarchize({{Filter(Extract({{{0}}}, {1}), NOT {1}.CurrentMember IS {3}), Descendants({3}, {2}, SELF)}})",
				axis,
				targets[0].Hierarchy,
				targets[0].UniqueName,
				initiator.UniqueName
			);

			fragment = GetFragment_DrillBase(axis, frag);
			return fragment;
		}

		private string GetFragment_DrillDownLevel(string axis)
		{
			string fragment;
			
			// Unlike DrillDownSet there is no filter: every member of the hierarchy on the axis is
			// expanded to the target level.
			string frag = string.Format(
			"{{Generate \r\n" +
			" ( \r\n" +
			" {{ \r\n" +
			" Extract \r\n" +
			" ({{{0}}},\r\n" +
			" {1})}}, \r\n" +
			" Descendants({1}.CurrentMember, {2}, SELF \r\n" +
			" ) \r\n" +
			" ) \r\n" +
			" }}",
				axis,
				targets[0].Hierarchy,
				targets[0].UniqueName
			);

			fragment = GetFragment_DrillBase(axis, frag);
			return fragment;
		}

		/// <summary>
		/// The drill fragment covers only the drilled hierarchy. This method extracts the other
		/// hierarchies of the same surface from the original axis and cross-joins them around the
		/// drill fragment, keeping their original order. The surface is chosen by
		/// initiator.Surface, not by AxisIndex.
		/// </summary>
		private string GetFragment_DrillBase(string a, string middle)
		{
			List<string> fragments = new List<string>();
			string targetElement = targets[0].UniqueName;
			string targetHierarchy = targets[0].Hierarchy;
			string firstPart = string.Empty;
			string lastPart = string.Empty;
			string fragment;
			int counter = 0;

			Coords hierarchies = initiator.Surface == CoordSurface.Columns ? structure.Axis0Hierarchies : structure.Axis1Hierarchies;
			foreach (Coord hier in hierarchies)
			{
				// The counter is incremented before the match test, so after the break it points
				// just past the target hierarchy. If the target is not found, every hierarchy goes
				// into firstPart and lastPart stays empty.
				counter++;
				if (hier.Hierarchy == targetHierarchy)
				{
					break;
				}
				else
				{
					firstPart += string.Format("{0}, ", hier.Hierarchy);
				}
			}
			for (int i = counter; i < hierarchies.Count; i++) lastPart += string.Format("{0}, ", hierarchies[i].Hierarchy);

			if (!string.IsNullOrEmpty(firstPart))
			{
				firstPart = firstPart.Substring(0, firstPart.Length - 2);
				fragments.Add(string.Format(
					"Extract \r\n ( \r\n {{{0}}} \r\n , \r\n {1} \r\n)",
					a,
					firstPart));
			}
			if (!string.IsNullOrEmpty(middle)) fragments.Add(middle);
			if (!string.IsNullOrEmpty(lastPart))
			{
				lastPart = lastPart.Substring(0, lastPart.Length - 2);
				fragments.Add(string.Format(
					"Extract \r\n ( \r\n {{{0}}} \r\n , \r\n {1} \r\n )",
					a,
					lastPart));
			}

			// There are at most three fragments (before, middle, after), so the loop below runs at
			// most once. Example: hierarchies A, B, C with target B give
			// Crossjoin(Crossjoin(Extract({axis}, A), middle), Extract({axis}, C)). A single
			// fragment returns middle unchanged.
			if (fragments.Count > 1)
			{
				fragment = string.Empty;
				string cross0 = "Crossjoin\r\n(\r\n" + fragments[0] + "\r\n,\r\n" + fragments[1] + "\r\n)";
				for (int counter1 = 2; counter1 < fragments.Count; counter1++)
				{
					fragment += "Crossjoin\r\n(\r\n" + cross0 + "\r\n,\r\n" + fragments[counter1] + "\r\n)";
				}
				if (string.IsNullOrEmpty(fragment)) fragment = cross0;
			}
			else
			{
				fragment = middle;
			}
			return fragment;
		}
	}
}
