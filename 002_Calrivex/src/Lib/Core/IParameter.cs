/*
 * Parameter with an ID, name and description, current and default caption and value strings, and a
 * criteria string; Caption alone is read-only.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Calrivex.Meta;

namespace Calrivex.Lib.Core
{
    public interface IParameter
    {
        String ID { get; set; }
        String Name { get; set; }
        String Caption { get; }
        String Criteria { get; set; }
        String CurrentCaption { get; set; }
        String CurrentValue { get; set; }
        String DefaultCaption { get; set; }
        String DefaultDisplayName { get; set; }
        String DefaultValue { get; set; }
        String Description { get; set; }
    }
}
