/*
 * SimpleMdx wraps literal MDX text as a query command whose string form is its Code.
 * ParameterizedMdx keeps a template in mdx. At construction, Init rewrites that template, putting
 * each parameter's ID where its default value stood. Every read of Code then rebuilds the text:
 * hidden parameters first take the captions of the parameters they are linked to, and then each ID
 * is replaced with its parameter's current value. The parameters collection it works on is
 * inherited from BaseMDX.
 */
using System;
using System.Linq;
using Calrivex.Lib.Core;
using Calrivex.Lib.Olap.Core;
using Calrivex.Lib.Configuration;
using Calrivex.Lib.Olap.Mdx.Parameters;

namespace Calrivex.Lib.Olap.Mdx
{
  [Serializable]
  public class SimpleMdx : BaseMDX
  {
    public SimpleMdx():base()
    { }
    public SimpleMdx(string code):this()
    { this.Code = code; }
    
    public override string ToString() { return Code; }
    
    /// <summary>
    /// Delegates to the generic base transformation, using SimpleMdx as the result type.
    /// </summary>
    public override IQueryCommand Transform(ITransformations t)
    {
      return Transform<SimpleMdx>(t);
    }
  }
  [Serializable]
  public class ParameterizedMdx : SimpleMdx
  {
      public string mdx { get; set; }
      public string DefaultMdx { get; set; }

      /// <summary>
      /// The order of these steps matters: parameters must be assigned before Init uses them, and
      /// Init must put the IDs into the template before CreateMDX replaces them. DefaultMdx keeps
      /// the text as it was given, while mdx is rewritten.
      /// </summary>
      public ParameterizedMdx(string mdx, QueryParameters parameters)
          : base()
      {
          this.DefaultMdx = mdx;
          this.mdx = mdx;
          this.parameters = parameters;
          this.Init();
          this.Code = this.CreateMDX();
      }
      public ParameterizedMdx()
          : base()
      {

      }

      /// <summary>
      /// Rebuilds the text on every read and stores it in base.Code, so a change to a parameter's
      /// current value shows up the next time Code is read.
      /// </summary>
      public override string Code
      {
          get
          {
              base.Code = this.CreateMDX();
              return base.Code;
          }
      }

      /// <summary>
      /// Replacements run in the order of the parameter collection, and each one replaces every
      /// occurrence of its ID. So if one parameter's value contains another parameter's ID, a later
      /// replacement changes that text too.
      /// </summary>
      private string CreateMDX()
      {
          this.ReplaceHiddenParams();
          string mdx = this.mdx;
          foreach (QueryParameter parameter in parameters)
          {
              mdx = mdx.Replace(parameter.ID, parameter.CurrentValue);
          }
          return mdx;
      }

      public void Init()
      {
        foreach (QueryParameter parameter in this.parameters)
        {
          string value = parameter.DefaultValue;
          // These three modes replace a single occurrence: the StartingPosition-th occurrence of
          // the default value. With StartingPosition 2, default "[A]" and template "x [A] y [A]",
          // the searches find positions 2 and then 8, so the template becomes "x [A] y " followed
          // by the ID.
          if (parameter.SubstitutionMode == SubstitutionMode.Single
            || parameter.SubstitutionMode == SubstitutionMode.FromList
            || parameter.SubstitutionMode == SubstitutionMode.FromMDX)
          {
            int position = FindPositionOfIndex(parameter.StartingPosition, parameter.DefaultValue);

            string newMdx = mdx;
            // A StartingPosition of zero or less leaves the template unchanged, since
            // FindPositionOfIndex returns 0 for it without searching.
            if (position > -1 && parameter.StartingPosition > 0)
            {
              string mdx1 = mdx.Substring(0, position);
              // Takes the rest of the template after the default value, so only that one
              // occurrence is cut out and replaced by the ID.
              string mdx2 = mdx.Substring(position + value.Length, mdx.Length - position - value.Length);
              newMdx = mdx1 + parameter.ID + mdx2;
            }

            mdx = newMdx;
          }
          else if (parameter.SubstitutionMode == SubstitutionMode.All)
          {
            // All mode replaces every occurrence of the default value with the ID.
            mdx = mdx.Replace(parameter.DefaultValue, parameter.ID);
          }
          // CRLF pairs are stripped only after the template has been edited, so the search above
          // used the default value exactly as given.
          parameter.DefaultValue = parameter.DefaultValue.Replace("\r\n", "");
          parameter.CurrentValue = parameter.CurrentValue.Replace("\r\n", "");
          // A value starting with "selectn", in any case, gets a space at index 6: "SELECTNON
          // EMPTY" becomes "SELECT NON EMPTY".
          if (parameter.CurrentValue.ToLower().StartsWith("selectn"))
            parameter.CurrentValue = parameter.CurrentValue.Insert(6," ");
        }
      }

      /// <summary>
      /// Finds the index-th occurrence of value in the template, starting each search after the
      /// previous hit. An index of 0 runs no search and returns 0.
      /// </summary>
      private int FindPositionOfIndex(int index, string value)
      {
          int position = 0;
          for (int i = 0; i < index; i++)
          {
              if (i == 0)
              {
                  position = mdx.IndexOf(value, position);
              }
              else
              {
                  position = mdx.IndexOf(value, position + 1);
              }
          }
          return position;
      }

      /// <summary>
      /// A hidden parameter takes both its caption and its value from the caption of the parameter
      /// it is linked to. One linked to a name no parameter has keeps its own.
      /// </summary>
      private void ReplaceHiddenParams()
      {
          string linkedTo;
          IParameter hpm;
          foreach (QueryParameter item in parameters)
          {
              if (item.IsHidden)
              {
                  linkedTo = item.LinkedTo;
                  hpm = parameters.GetParamByName(linkedTo);
                  if (hpm == null)
                      continue;
                  item.CurrentCaption = hpm.CurrentCaption;
                  item.CurrentValue = hpm.CurrentCaption;
              }
          }
      }

      /// <summary>
      /// Like the base class, this uses SimpleMdx as the result type of the transformation.
      /// </summary>
      public override IQueryCommand Transform(ITransformations t)
      {
          return Transform<SimpleMdx>(t);
      }
  }
}
