/*
 * MDX query command exposing its MDXDocumentExpression and flags for non-empty rows and columns,
 * each with its own method to change it.
 */
using System;
using Calrivex.Lib.Core;
using Calrivex.Lib.Expressions;
using Calrivex.Lib.Olap.Mdx.Parameters;

namespace Calrivex.Lib.Olap
{
    public interface IMDX : IQueryCommand
    {
        MDXDocumentExpression MDXExpression { get; }
        Boolean NonEmptyRows { get; } 
        Boolean NonEmptyColumns { get; }

        void ChangeShowEmptyRows();
        void ChangeShowEmptyColumns();
    }
}
