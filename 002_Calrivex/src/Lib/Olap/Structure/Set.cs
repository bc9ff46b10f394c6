/*
 * Serializable named set element: base identity fields plus an expression, a display folder, and
 * integer scope and evaluation context.
 */
using System;

namespace Calrivex.Lib.Olap.Structure
{
    [Serializable]
    public class Set : BaseOlapElement
    {
        public int Scope;
        public string Expression;
        public string DisplayFolder;
        public int EvaluationContext;

        public Set()
        {
        }

        public Set(string uniqueName, string name, string caption) : base(uniqueName, name, caption)
        {
        }
    }
}
