/*
 * List of parameters with lookup by ID or by name, a check by ID, an ID of its own, a read-only
 * AutoRun flag and an executable parent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Calrivex.Lib.Core
{
    public interface IParameters : IList<IParameter>
    {
        IParameter this[String parameterID] { get; }

        Boolean AutoRun { get; }

        Boolean ContainsParameter(String parameterID);

        IParameter GetParamByName(String paramName);

        String ID { get; set; }

        IExecutableObject Parent { get; set; }
    }
}
