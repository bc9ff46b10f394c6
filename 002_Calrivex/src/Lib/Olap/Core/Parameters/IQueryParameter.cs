using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Calrivex.Lib.Core;
using Calrivex.Lib.Olap.Mdx.Parameters;
using Calrivex.Meta;

namespace Calrivex.Lib.Olap.Core.Parameters
{
    public interface IQueryParameter : IParameter
    {
		
        /// <summary>
        /// Value type of the parameter (string, long, double or logical operator).
        /// </summary>
        QueryParameterType Type { get; set; }
        
        QueryParameterItemType ItemType { get; set; }

        /// <summary>
        /// Restricts which members may be selected.
        /// </summary>
        String AllowedSelection { get; set; }

        /// <summary>
        /// if value True and Parameter is Mandatory - than recalculation is proccessed on Opening Document
        /// </summary>
        Boolean AutoRun { get; set; }
	
        /// <summary>
        /// if value True and after search return one row it would be automaticaly select
        /// </summary>
        Boolean AutoSearch { get; set; }

        Boolean AutoSelect { get; set; }
		Boolean IsDateFunction { get; }
        /// <summary>
        /// Tracks whether the parameter has already been run, so it is not run again.
        /// </summary>
        Boolean IsExecuted { get; set; }
        /// <summary>
        /// Read-only, so an implementation derives it rather than storing it.
        /// </summary>
        Boolean IsHidden { get; }

        /// <summary>
        /// MDX limit value C=xxx H=xxx
        /// </summary>
        String Limit { get; set; }
        /// <summary>
        /// Excluded from serialization, so the parent is set again after loading.
        /// </summary>
        [CalrivexIgnoreProperty()]
        IExecutableObject Parent { get; set; }
        /// <summary>
        /// Dependent parameters that rely on this parameter's value.
        /// </summary>
        IQueryParameters SlaveParameters { get; set; }

        /// <summary>
        ///  position in MDX
        /// </summary>
        int StartingPosition { get; set; }

        /// <summary>
        /// Pairs of display text and value used when SubstitutionMode is FromList.
        /// </summary>
        Dictionary<String, String> SubstitutionList { get; set; }
        SubstitutionMode SubstitutionMode { get; set; }

        string SearchFunction { get; set; }

        bool ExtendedLevelMember { get; set; }

        /// <summary>
        /// The connection used to resolve values for this parameter.
        /// </summary>
        IConnection GetConnection();
    }
}
