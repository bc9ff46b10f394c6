/*
 * Base class for MDX query commands. It keeps the query text in Code, alongside a design
 * MdxStructure, query parameters, settings and a list of transformations. Edits go through
 * MDXExpression, which parses Code into a fresh expression tree on every read. The NON EMPTY
 * toggles change that tree and then assign doc.Value back to Code, and only that write-back makes
 * a change last. Transform<T> clones the command, raises the transforming event on the original
 * and applies each transformation to the clone. Subclasses supply Transform(ITransformations) and
 * may override Code and Structure.
 */
namespace Calrivex.Lib.Olap.Mdx
{
    using System;

    using Calrivex.Lib.Expressions;
    using Calrivex.Lib.Olap.MDX.Generator;
    using Calrivex.Lib.Olap.Mdx.Transformations;
    using Calrivex.Lib.Olap.Mdx.Parameters;
    using System.Collections.Generic;
    using Calrivex.Lib.Core;
    using Calrivex.Lib.Configuration;

    [Serializable]
    public abstract class BaseMDX : Particle, IMDX, IQueryCommand, ITransformationProvider<IQueryCommand>, ISettingsProvider
    {
        private MdxStructure structure;
        private string code;

        /// <summary>
        /// Code starts as null. Structure, parameters, transformations and settings are all given
        /// initial objects.
        /// </summary>
        public BaseMDX()
        {
            this.structure = new MdxStructure();
        }

        public QueryParameters Parameters
        {
            get
            {
                return this.parameters;
            }
            set
            {
                // Assigning a value raises a property-change notification named "Parameters".
                this.parameters = value;
                this.OnPropertyChanged("Parameters");
            }
        }

        /// <summary>
        /// NonSerialized keeps subscribers out of the serialized form of the command.
        /// </summary>
        [NonSerialized]
        public CommandTransformHandler MDXTransforming;
        protected QueryParameters parameters = new QueryParameters();
        private ITransformations transformations = new MdxTransformationCollection();
        private IGenericConfiguration settings = new GenericConfiguration();

        public virtual MdxStructure Structure
        {
            get
            {
                return structure;
            }
            set
            {
                this.structure = value;
            }
        }

        public virtual string Code
        {
            get
            {
                return this.code;
            }
            set
            {
                this.code = value;
            }
        }

        /// <summary>
        /// Each read parses Code into a new tree. Changes made to a returned tree are lost unless
        /// its Value is assigned back to Code.
        /// </summary>
        public MDXDocumentExpression MDXExpression
        {
            get
            {
                MDXDocumentExpression e = new MDXDocumentExpression();
                e.Load(this.Code);
                return e;
            }
        }

        public abstract IQueryCommand Transform(ITransformations t);

        /// <summary>
        /// Implements the interface event on top of the MDXTransforming field. The first handler
        /// creates the delegate and later handlers are combined into it. Removing a handler does
        /// nothing while none is attached.
        /// </summary>
        event CommandTransformHandler IQueryCommand.CommandTransforming
        {
            add
            {
                if (this.MDXTransforming != null)
                {
                    lock (this.MDXTransforming)
                    {
                        this.MDXTransforming += value;
                    }
                }
                else
                {
                    this.MDXTransforming = new CommandTransformHandler(value);
                }
            }
            remove
            {
                if (this.MDXTransforming != null)
                {
                    lock (this.MDXTransforming)
                    {
                        this.MDXTransforming -= value;
                    }
                }
            }
        }

        /// <summary>
        /// Raises the transforming event with the given command name. Nothing happens when no
        /// handler is attached.
        /// </summary>
        protected void FireMdxTransformed(string commandName)
        {
            if (this.MDXTransforming != null)
            {
                CommandTransformArguments ea = new CommandTransformArguments();
                ea.command = commandName;
                this.MDXTransforming(this, ea);
            }
        }


        public ITransformations Transformations
        {
            get
            {
                return transformations;
            }
            set
            {
                transformations = value;
            }
        }

        /// <summary>
        /// Returns a transformed copy: the transformations run on a clone made by Poly.Clone, and
        /// the clone is returned. The event is raised on this instance before any transformation
        /// runs.
        /// </summary>
        public IQueryCommand Transform<T>(ITransformations t) where T : IQueryCommand
        {
            var me = Poly.Clone<IQueryCommand>(this);

            string commandName = "";
            // The command name is the TransformationType of the first transformation when that is
            // an MdxElementTransformation. Any exception while reading it leaves the name as "".
            try
            {
                if (t[0] is MdxElementTransformation)
                {
                    commandName = ((MdxElementTransformation)t[0]).TransformationType.ToString();
                }
            }
            catch { }

            this.FireMdxTransformed(commandName);

            foreach (ITransformation tx in t)
            {
                tx.Apply(me);
            }
            return me;
        }

        /// <summary>
        /// Toggles NON EMPTY on the row axis (AxisIndex 1), removing it when present and adding it
        /// when absent. A query with no row axis is left alone and Code is not rewritten.
        /// </summary>
        public void ChangeShowEmptyRows()
        {
            bool m = false;

            AxisExpression rows = null;
            MDXDocumentExpression doc = MDXExpression;

            // The loop stops at the first row axis that is NON EMPTY. If there is none, rows ends
            // up as the last axis with index 1.
            foreach (AxisExpression axis in doc.SelectExpression.Axes)
            {
                if (axis.AxisIndex == 1)
                {
                    rows = axis;
                    if (axis.IsNonEmpty)
                    {
                        m = true;
                        break;
                    }
                }
            }

            if (rows != null)
            {
                if (m)
                {
                    RemoveAxisNonEmpty(rows);
                }
                else
                {
                    AddAxisNonEmpty(rows);
                }

                Code = doc.Value;
            }
        }

        /// <summary>
        /// Does the same toggle as ChangeShowEmptyRows, on the column axis (AxisIndex 0).
        /// </summary>
        public void ChangeShowEmptyColumns()
        {
            bool m = false;

            AxisExpression axis0 = null;
            MDXDocumentExpression doc = MDXExpression;

            foreach (AxisExpression axis in doc.SelectExpression.Axes)
            {
                if (axis.AxisIndex == 0)
                {
                    axis0 = axis;
                    if (axis.IsNonEmpty)
                    {
                        m = true;
                        break;
                    }
                }
            }

            if (axis0 != null)
            {
                if (m)
                {
                    RemoveAxisNonEmpty(axis0);
                }
                else
                {
                    AddAxisNonEmpty(axis0);
                }

                Code = doc.Value;
            }
        }

        /// <summary>
        /// Removes the axis's NonEmptyExpression node from its argument list.
        /// </summary>
        private void RemoveAxisNonEmpty(AxisExpression a)
        {
            a.Arguments.Remove(a.NonEmptyExpression);
        }

        /// <summary>
        /// Puts the keyword at argument index 1 with spacing on both sides. Trace for arguments
        /// [X], where X is not a SecondaryExpression: a leading space gives [space, X], the keyword
        /// gives [space, NON EMPTY, X], and a trailing space gives [space, NON EMPTY, space, X].
        /// </summary>
        private void AddAxisNonEmpty(AxisExpression a)
        {
            SpaceExpression sp = new SpaceExpression(" ");
            KeywordArgumentsExpression i = new KeywordArgumentsExpression("NON EMPTY");

            if (!(a.Arguments[0] is SecondaryExpression))
            {
                a.Arguments.Insert(0, new SpaceExpression(" "));
            }
            a.Arguments.Insert(1, i);
            if (!(a.Arguments[2] is SecondaryExpression))
            {
                a.Arguments.Insert(2, new SpaceExpression(" "));
            }
        }

        /// <summary>
        /// Toggles NON EMPTY on all axes together. If any axis has it, it is removed from every
        /// axis. Only when no axis has it is it added to all of them, using the same spacing steps
        /// as AddAxisNonEmpty.
        /// </summary>
        public void ChangeShowEmpty()
        {
            bool m = false;
            MDXDocumentExpression doc = MDXExpression;
            foreach (AxisExpression axis in doc.SelectExpression.Axes)
            {
                if (axis.IsNonEmpty) { m = true; break; }
            }

            if (m)
            {
                foreach (AxisExpression axis in doc.SelectExpression.Axes)
                {
                    axis.Arguments.Remove(axis.NonEmptyExpression);
                }
                Code = doc.Value;
            }
            else
            {
                SpaceExpression sp = new SpaceExpression(" ");
                KeywordArgumentsExpression ke = new KeywordArgumentsExpression("NON EMPTY");

                foreach (AxisExpression axis in doc.SelectExpression.Axes)
                {
                    if (!(axis.Arguments[0] is SecondaryExpression))
                        axis.Arguments.Insert(0, new SpaceExpression(" "));
                    axis.Arguments.Insert(1, ke);
                    if (!(axis.Arguments[2] is SecondaryExpression))
                        axis.Arguments.Insert(2, new SpaceExpression(" "));
                }
                Code = doc.Value;
            }
        }

        /// <summary>
        /// Parses Code afresh and reports whether the first axis with index 1 is NON EMPTY. Returns
        /// false when the code has no select expression or no row axis.
        /// </summary>
        public bool NonEmptyRows
        {
            get
            {
                MDXDocumentExpression e = new MDXDocumentExpression();
                e.Load(this.Code);

                if (e == null || e.SelectExpression == null) return false;

                bool show = false;
                foreach (AxisExpression axis in e.SelectExpression.Axes)
                {
                    if (axis.AxisIndex == 1)
                    {
                        if (axis.IsNonEmpty) show = true;
                        break;
                    }
                }
                return show;
            }
        }

        /// <summary>
        /// Does the same check as NonEmptyRows, for the first axis with index 0.
        /// </summary>
        public bool NonEmptyColumns
        {
            get
            {
                MDXDocumentExpression e = new MDXDocumentExpression();
                e.Load(this.Code);

                if (e == null || e.SelectExpression == null) return false;

                bool show = false;
                foreach (AxisExpression axis in e.SelectExpression.Axes)
                {
                    if (axis.AxisIndex == 0)
                    {
                        if (axis.IsNonEmpty) show = true;
                        break;
                    }
                }
                return show;
            }
        }

        /// <summary>
        /// GeneratedMdx.Code reads these settings to decide where the query text comes from.
        /// </summary>
        public IGenericConfiguration Settings {

            get {
                return settings;
            }
            set {
                settings = value;
            }
        }
    }
}
