using System;
using System.ComponentModel;
using Calrivex.Lib.Configuration;

namespace Calrivex.Meta.Presentation
{
    /// <summary>
    /// Condition interface - each instance inside dashboard object
    /// </summary>
    public interface ICondition : IGenericConfiguration, ISupportInitialize
    {
        /// <summary>
        /// Gets or sets ConditionFunction value
        /// </summary>
        ConditionFunctionEnum ConditionFunction { get; set; }

        /// <summary>
        /// Gets or sets ConditionValue value
        /// </summary>
        Object ConditionValue { get; set; }
    }
}
