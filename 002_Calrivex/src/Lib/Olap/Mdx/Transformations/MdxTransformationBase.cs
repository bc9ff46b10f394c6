/*
 * Provides the shared base for transformations that edit an MDX query held by a query command.
 * Assigning QueryCommand, directly or through Init, parses the command's Code into a document
 * expression. The protected helpers then read and edit that document: they replace the WHERE
 * arguments, and they fetch, remove or rewrite SELECT axes by index. Subclasses implement Apply,
 * which the Target setter calls.
 */
using System;
using System.Collections.Generic;
using Calrivex.Lib.Core;
using Calrivex.Lib.Expressions;

namespace Calrivex.Lib.Olap.Mdx.Transformations
{
    [Serializable]
    public abstract class MdxTransformationBase
    {
        public int order;
        protected IQueryCommand queryCommand;
        
        [NonSerialized]
        private MDXDocumentExpression mdxDoc;

        protected bool active = false;

        public int Order
        {
            get { return order; }
            set { order = value; }
        }

        public object Target
        {
            get { return queryCommand; }
            // The value is not stored here; it is handed straight to the subclass's Apply.
            set { Apply(value); }
        }

        public IQueryCommand QueryCommand
        {
            get { return queryCommand; }
            set
            {
                queryCommand = value;
                if (queryCommand != null)
                {
                    // Each assignment parses Code again, so any earlier edits to the previous
                    // document are discarded.
                    mdxDoc = new MDXDocumentExpression();
                    mdxDoc.Load(queryCommand.Code);
                }
                else
                {
                    mdxDoc = null;
                }
            }
        }

        protected MDXDocumentExpression MdxDoc
        {
            get { return mdxDoc; }
        }


        

        public abstract void Apply(object target);

        protected void Init(IQueryCommand q)
        {
            QueryCommand = q;
        }

        protected WhereExpression GetWhereExpression()
        {
            return MdxDoc.WhereExpression;
        }
        protected void SetWhereExpression(string mdxFragment)
        {
            // The WHERE keyword is prepended so the fragment parses as a WHERE clause. Its
            // arguments are copied into the existing WhereExpression, so that object stays the
            // same instance.
            KeywordArgumentsExpression kae = (KeywordArgumentsExpression)ExpressionWithArguments.TryParse(typeof(WhereExpression), "\r\n WHERE " + mdxFragment);
            MdxDoc.WhereExpression.Arguments.Clear();
            foreach (Expression e in kae.Arguments)
                MdxDoc.WhereExpression.Arguments.Add(e);
        }

        protected AxisExpression GetAxisExpression(int axisIndex)
        {
            AxisExpression sa = null;
            // Returns null when there is no SELECT or the index is past the end, for example index
            // 2 with only axes 0 and 1.
            if (MdxDoc.SelectExpression != null && MdxDoc.SelectExpression.Axes.Count > axisIndex)
                sa = MdxDoc.SelectExpression.Axes[axisIndex];
            return sa;
        }

        protected void RemoveAxis(int axisIndex)
        {
            AxisExpression sa = GetAxisExpression(axisIndex);
            if (sa != null)
            {
                MdxDoc.SelectExpression.Axes.Remove(sa);
            }
        }

        /// <summary>
        /// A missing axis 1 is added when it would be the next one in order, and a missing axis 0
        /// or 2 leaves the query as it is; otherwise the existing axis is edited in place.
        /// </summary>
        protected void SetAxisExpression(Type t, int axisIndex, string mdxFragment, bool isUseNonEmpty)
        {
            AxisExpression sa = GetAxisExpression(axisIndex);
            if (sa == null)
            {
                // The >= lets the index equal the axis count, meaning the next axis to add. With
                // only axis 0 present and index 1, the query text is rebuilt with axis 0, a comma,
                // optional NON EMPTY, the fragment and ON 1, then parsed again. For index 0 or 2,
                // newVal stays empty and the method returns unchanged.
                if (MdxDoc.SelectExpression != null && MdxDoc.SelectExpression.Axes.Count >= axisIndex)
                {
                    string newVal = "";
                    string axis0Val = "";
                    string nonEmptyStr = "";
                    if (axisIndex == 1 && isUseNonEmpty) nonEmptyStr = "\r\nNON EMPTY\r\n";
                    AxisExpression axisExp=null;
                    if (axisIndex == 1) axisExp = mdxDoc.SelectExpression.Axes[0];
                    if (axisIndex == 1)
                        newVal = mdxDoc.WithExpression.Value+"SELECT\r\n" + axisExp.Value + "\r\n,\r\n" + nonEmptyStr + mdxFragment + "\r\nON 1\r\n" + mdxDoc.FromExpression.Value + mdxDoc.WhereExpression.Value + mdxDoc.CellProperties.Value;

                    if (newVal == "") return;
                    MDXDocumentExpression mdxNew = new MDXDocumentExpression();
                    mdxNew.Load(newVal);
                    // The rebuilt document replaces the parsed one, while QueryCommand still
                    // refers to the same command.
                    mdxDoc = mdxNew;
                    return;
                }
            }
            // An empty or null fragment removes the axis instead of rewriting it.
            if (string.IsNullOrEmpty(mdxFragment))
            {
                MdxDoc.SelectExpression.Axes.Remove(sa);
               
            }
            else
            {
                Expression exp = ExpressionWithArguments.TryParse(typeof(FunctionExpression), mdxFragment);
                // The parsed expression goes into the argument slot given by the axis's own index,
                // and its parent link is set so the tree stays connected.
                sa.Arguments[sa.Axis.Index] = exp;
                exp.ParentExpression = sa;
            }
        }

        public bool Active
        {
            get { return active; }
            set { active = value; }
        }

        public TransformationEffectTypeEnum AffectsDisplayedData
        {
            // Always reports Unknown, whatever the transformation does.
            get { return TransformationEffectTypeEnum.Unknown; }
        }



    }
}
