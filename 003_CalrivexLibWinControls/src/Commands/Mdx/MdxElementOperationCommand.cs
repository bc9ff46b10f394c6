using System;
using Calrivex.Lib.Core;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Extensions;
using Calrivex.Lib.Factory;
using Calrivex.Lib.Olap.Data;
using Calrivex.Lib.Olap.Mdx.Transformations;
using Calrivex.Lib.Olap.Structure;

namespace Calrivex.Lib.WinControls.Commands.Mdx
{
    /// <summary>
    /// One element operation on a report's MDX (drill, remove, isolate, add, push to filter, swap
    /// axes, or a new MDX text), carried out by an MdxElementTransformation. The viewer that offers
    /// the command fills Structure, Initiator and Targets from the clicked cell and the selection.
    /// </summary>
    [Serializable]
    public class MdxElementOperationCommand : MdxTransformCommandBase, IMdxTransformationProvider
    {
        IAnalysis report;
        string mdx;
        MdxElementTransformationType transformationType;
        Coord initiator;
        Coords targets;
        IOlapStructure structure;
        bool newWindow;
        bool forceNewWindow;
        bool isUseNonEmpty;
        bool isInitialized;
        MdxTransformCommands commands;

        #region Constructors

        public MdxElementOperationCommand(IAnalysis r, MdxElementTransformationType transformationType, string caption)
        {
            this.report = r;
            this.transformationType = transformationType;
            this.Key = "MdxElementOperationCommand";
            this.Caption = this.Description = caption;
            if (r != null)
                this.Identification.Key = r.Identification.Key;
        }

        /// <summary>
        /// Replaces the report's MDX with the given text.
        /// </summary>
        public MdxElementOperationCommand(IAnalysis r, string mdx, string caption)
            : this(r, MdxElementTransformationType.ChangeMdx, caption)
        {
            this.mdx = mdx;
        }

        public MdxElementOperationCommand(IAnalysis r, MdxElementTransformationType transformationType, Coord initiator, Coords targets, string caption, IOlapStructure structure)
            : this(r, transformationType, caption)
        {
            this.initiator = initiator;
            this.targets = targets;
            this.structure = structure;
        }

        #endregion Constructors

        #region Properties

        public IAnalysis Report
        {
            get { return report; }
            set { report = value; }
        }

        public MdxElementTransformationType TransformationType
        {
            get { return transformationType; }
            set { transformationType = value; }
        }

        public Coord Initiator
        {
            get { return initiator; }
            set { initiator = value; }
        }

        public Coords Targets
        {
            get { return targets; }
            set { targets = value; }
        }

        /// <summary>
        /// The structure of the report's last result unless one was given.
        /// </summary>
        public IOlapStructure Structure
        {
            get
            {
                if (structure == null && report is PlayerReport)
                    return ((PlayerReport)report).DataStructure as IOlapStructure;
                return structure;
            }
            set { structure = value; }
        }

        /// <summary>
        /// True when the transformed report goes to a copy instead of changing the report itself.
        /// </summary>
        public bool NewWindow
        {
            get { return newWindow || forceNewWindow; }
            set { newWindow = value; }
        }

        public bool ForceNewWindow
        {
            get { return forceNewWindow; }
            set { forceNewWindow = value; }
        }

        public bool IsUseNonEmpty
        {
            get { return isUseNonEmpty; }
            set { isUseNonEmpty = value; }
        }

        public MdxTransformCommands Commands
        {
            get { return commands; }
            set { commands = value; }
        }

        #endregion Properties

        #region IMdxTransformationProvider Members

        /// <summary>
        /// Takes the clicked coordinate and the selection. Only swapping axes and a new MDX text need
        /// no coordinate; member operations need a member, a drill also a level to go to.
        /// </summary>
        public bool Initialize(IOlapStructure structure, Coord target, Coords coords)
        {
            this.structure = structure;
            this.initiator = target;
            this.targets = coords;
            switch (transformationType)
            {
                case MdxElementTransformationType.SwapAxes:
                case MdxElementTransformationType.ChangeMdx:
                case MdxElementTransformationType.ChangeShowEmptyAxis:
                    isInitialized = true;
                    break;
                case MdxElementTransformationType.RemoveMember:
                case MdxElementTransformationType.IsolateMember:
                case MdxElementTransformationType.PushToFilter:
                    isInitialized = target != null && target.IsMember && coords != null && coords.Count > 0;
                    break;
                case MdxElementTransformationType.DrillDownMember:
                case MdxElementTransformationType.DrillDownLevel:
                case MdxElementTransformationType.DrillDownSet:
                case MdxElementTransformationType.DrillUpMember:
                case MdxElementTransformationType.DrillUpSet:
                    // A drill's target is the level it goes to: the one below the member's level,
                    // or above it for a drill up.
                    int step = transformationType == MdxElementTransformationType.DrillUpMember || transformationType == MdxElementTransformationType.DrillUpSet ? -1 : 1;
                    Level level = null;
                    if (target != null && target.IsMember)
                        foreach (Level l in structure.Cube[target.Dimension][target.Hierarchy].Levels)
                            if (l.LevelDepth == target.LevelNumber + step)
                                level = l;
                    this.targets = new Coords();
                    if (level != null)
                        targets.Add(new Coord { AxisIndex = target.AxisIndex, Caption = target.Caption, Dimension = target.Dimension, Hierarchy = target.Hierarchy, ElementType = CoordType.Level, Level = level.UniqueName, LevelNumber = level.LevelDepth, UniqueName = level.UniqueName });
                    isInitialized = level != null;
                    break;
                default:
                    isInitialized = target != null;
                    break;
            }
            return isInitialized;
        }

        public void Initialize(object target)
        {
            this.Target = target;
            isInitialized = true;
        }

        public bool IsInitialized
        {
            get { return isInitialized; }
            set { isInitialized = value; }
        }

        #endregion

        public override object Execute(object args)
        {
            Execute();
            return executable;
        }

        /// <summary>
        /// Applies the transformation to the report, or to a copy of it for a new window, and leaves
        /// the result in Executable.
        /// </summary>
        public void Execute()
        {
            CommandStatus = CommandStatusEnum.Executing;
            try
            {
                IAnalysis result = NewWindow ? DocumentFactory.CloneReport(report) : report;
                IQueryCommandProvider provider = (IQueryCommandProvider)result;

                MdxElementTransformation transformation = transformationType == MdxElementTransformationType.ChangeMdx
                    ? new MdxElementTransformation(mdx)
                    : new MdxElementTransformation(transformationType, provider.QueryCommand, initiator, targets, Structure);
                transformation.IsUseNonEmpty = isUseNonEmpty;

                MdxTransformationCollection transformations = new MdxTransformationCollection();
                transformations.Add(transformation);
                provider.QueryCommand = provider.QueryCommand.Transform(transformations);

                executable = result;
                CommandStatus = CommandStatusEnum.Executed;
            }
            catch
            {
                CommandStatus = CommandStatusEnum.Error;
                throw;
            }
        }
    }
}
