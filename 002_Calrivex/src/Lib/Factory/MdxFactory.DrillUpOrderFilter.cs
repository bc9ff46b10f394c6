/*
 * Builds MDX design elements for drill-up, ordering, filtering, head/tail/item, parallel-period
 * and VisualTotals functions, as private generators of the partial MdxFactory class. Each
 * generator creates a new MdxDesignElement bound to the factory's InitiatorElement, marks it as a
 * result set and stores its inputs in ExtendedProperties under keys such as "value",
 * "numeric_set_tuple", "numeric_expression" and "hierarchy_un". It then, in most cases, writes MDX
 * text into Code and a readable label into Caption. The incoming set expression's Code is embedded
 * inside the generated function, so elements nest: one element's Code can become another's set
 * argument. The drill-up generators find their target by scanning the tuple elements for the first
 * one on the requested hierarchy, and the isolate filter hands name comparisons to
 * stringCondition, which it selects through the numeric p.
 */
#region IMPORTS
using System;
using System.Globalization;

using Calrivex.Lib.Olap.Core;
using Calrivex.Lib.Olap.Structure;
using Calrivex.Lib.Olap.Mdx.Generator;
#endregion

namespace Calrivex.Lib.Factory
{
    /// <summary>
    /// Class provides support for generating functions in Mdx code. 
    /// </summary>
    public partial class MdxFactory
    {

        #region Generate_Drillup

        /// <summary>
        /// Generates 'Drill Up' member on one of the hierarchies present on tuple list.
        /// </summary>
        private MdxDesignElement GenerateFunction_DrillUpMember
            (MdxDesignElementTypeEnum functionType,       

             MdxDesignElement setExpression, 

             MdxDesignElement numericExpression, 
             IMdxDesignCollection tupleElements, decimal p, string hierarchyUniquename)
        {
          // Only used as the caption prefix; the generated Code is built from literal function
          // names below.
          string expressionContext = "DUMember";

          // The element keeps a reference to the initiating element, and the inputs stored next
          // let the element carry the arguments it was built from.
          MdxDesignElement generatedDesignElement = new MdxDesignElement(functionType, this.InitiatorElement);
          generatedDesignElement.ResultType = MdxDesignElementTypeEnum.ResultSet;

          // p is written into the Ancestor calls as the number of levels to climb above the
          // matched element's parent.
          generatedDesignElement.ExtendedProperties.SetValue("value", p);

          generatedDesignElement.ExtendedProperties.SetValue("numeric_set_tuple", tupleElements);
          generatedDesignElement.ExtendedProperties.SetValue("numeric_expression", numericExpression);
          generatedDesignElement.ExtendedProperties.SetValue("hierarchy_un", hierarchyUniquename);

          MdxDesignElement level = null;
          string hierarchyName = "";
          // The first tuple element on the requested hierarchy wins. If none matches, level stays
          // null, Code is never assigned and the caption becomes "DUMember()".
          foreach (MdxDesignElement element in tupleElements)
          {
              if (element.Hierarchy.UniqueName == hierarchyUniquename)
              {
                  level = element;
                  break;
              }
          }

          int levelDepth;

          if (level != null)
          {

              // Target must be a Level here, because any other type makes this cast throw before
              // Code is built.
              levelDepth = ((Level)level.Target).LevelDepth;

              // With p = 1 and parent P, Filter drops every member of the set that lies below
              // Ancestor(P, 1), and the braces add Ancestor(P, 1) itself. Hierarchize then puts
              // the union into hierarchy order, so the ancestor sits ahead of whatever remains
              // from the set. A p with a fractional part is written through the current culture's
              // decimal format.
              generatedDesignElement.Code =
                   "Hierarchize" + this.vbCrLf +
                   "(" + this.vbCrLf +
                   "{" + this.vbCrLf +
                   "Filter" + this.vbCrLf +
                   "(" + 
                   setExpression.Code + "," + this.vbCrLf +
                   "NOT IsAncestor(Ancestor(" + level.Parent.Code + ", " + p.ToString() + "), " + hierarchyUniquename + ".CurrentMember)" + this.vbCrLf +                             
                   ")," + this.vbCrLf +
                   "Ancestor(" + level.Parent.Code + ", " + p.ToString() + ")" + this.vbCrLf +
                   "}" + this.vbCrLf +
                   ")";

              hierarchyName = level.Name;
          }

          // The caption shows the parent caption of the matched element, or empty parentheses when
          // no element matched.
          generatedDesignElement.Caption = expressionContext + "(" + (level != null ? level.Parent.Caption : "") + ")";
          return generatedDesignElement;
        }

        /// <summary>
        /// Generates 'Drill Up' set on one of the hierarchies present on tuple list.
        /// </summary>
        private MdxDesignElement GenerateFunction_DrillUpSet
            (MdxDesignElementTypeEnum functionType, 
             
            MdxDesignElement setExpression, 

            MdxDesignElement numericExpression, 

            IMdxDesignCollection tupleElements, decimal p, string hierarchyUniquename)
        {
    
          // Set here but not used in the Caption, which is built with the fixed prefix "DUSet".
          string expressionContext = "Generate";
                    
            MdxDesignElement generatedDesignElement =   
                            new MdxDesignElement(functionType, this.InitiatorElement);

          generatedDesignElement.ResultType = MdxDesignElementTypeEnum.ResultSet;

          generatedDesignElement.ExtendedProperties.SetValue("value", p);

          generatedDesignElement.ExtendedProperties.SetValue("numeric_set_tuple", tupleElements);
          generatedDesignElement.ExtendedProperties.SetValue("numeric_expression", numericExpression);
          generatedDesignElement.ExtendedProperties.SetValue("hierarchy_un", hierarchyUniquename);
          
          MdxDesignElement level = null;
          string hierarchyName = "";
          // Same lookup as the member variant: the first element whose hierarchy unique name
          // equals hierarchyUniquename is the one drilled up.
          foreach (MdxDesignElement element in tupleElements)
          {
              if (element.Hierarchy.UniqueName == hierarchyUniquename)
              {
                  level = element;
                  break;
              }
          }

          if (level != null)
          {
              // The Code is the single member p levels above the matched element's parent; for
              // example, p = 2 gives Ancestor(parentCode, 2).
              generatedDesignElement.Code =
                  "Ancestor(" + level.Parent.Code + ", " + p.ToString() + ")";

              hierarchyName = level.Name;
          }
          
          // A null level leaves Code unassigned and the caption reads "DUSet()".
          generatedDesignElement.Caption = "DUSet(" + (level != null ? level.Parent.Caption : "") + ")";                    
          return generatedDesignElement;
        }

        #endregion

        #region Generate_Drillup

        /// <summary>
        /// Generates 'Drill down' at the hierarchy level.
        /// </summary>
        private MdxDesignElement GenerateFunction_DrillUpLevel
            (MdxDesignElementTypeEnum functionType, 

            MdxDesignElement setExpression, 

            MdxDesignElement numericExpression, 

            IMdxDesignCollection tupleElements, 
            decimal p, string hierarchyUniquename)
        {
          string expressionContext = "Generate";

          MdxDesignElement generatedDesignElement = new MdxDesignElement(functionType, this.InitiatorElement);
          generatedDesignElement.ResultType = MdxDesignElementTypeEnum.ResultSet;

          generatedDesignElement.ExtendedProperties.SetValue("value", p);

          generatedDesignElement.ExtendedProperties.SetValue("numeric_set_tuple", tupleElements);
          generatedDesignElement.ExtendedProperties.SetValue("numeric_expression", numericExpression);
          generatedDesignElement.ExtendedProperties.SetValue("hierarchy_un", hierarchyUniquename);

          MdxDesignElement level = null;
          string hierarchyName = "";

          // The first tuple element on the requested hierarchy supplies both the parent used in
          // the filter and the level used by Descendants.
          foreach (MdxDesignElement element in tupleElements)
          {
              if (element.Hierarchy.UniqueName == hierarchyUniquename)
              {
                  level = element;
                  break;
              }
          }          

          if (level != null)
          {
              // Filter keeps only the set members that are the matched element's parent, and
              // Descendants with SELF returns that parent's descendants exactly at the matched
              // element's level. For example, if the element is a quarter under year Y, the result
              // is the quarters of Y, provided Y is in the set.
              generatedDesignElement.Code =
                  "Descendants" + this.vbCrLf +
                  "(" + this.vbCrLf +
                  "Filter" + this.vbCrLf +
                  "(" + 
                  setExpression.Code + ", " + this.vbCrLf +
                  hierarchyUniquename + ".CurrentMember IS " + level.Parent.Code + this.vbCrLf +
                  ")," + this.vbCrLf +
                  level.UniqueName + ", SELF" + this.vbCrLf +
                  ")";
              hierarchyName = level.Name;
          }

          // The caption wraps whatever Caption the new element already holds from its constructor,
          // since no caption text is assigned earlier in this method.
          generatedDesignElement.Caption = expressionContext + "(" + generatedDesignElement.Caption + ")";
          return generatedDesignElement;
        }

        #endregion

        #region Generate_Order

        /// <summary>
        /// Generates order function on axis, hierarchy or element.
        /// </summary>
        private MdxDesignElement GenerateFunction_Order_Hierarchy
            (MdxDesignElementTypeEnum functionType, 

            MdxDesignElement setExpression, 

            MdxDesignElement numericExpression, 

            IMdxDesignCollection tupleElements, decimal p, string orderExpression, string hierarchyUniquename)
        {
            // The function name depends only on functionType; a type not listed in the switch
            // leaves it empty and no branch in the second switch assigns Code.
            string expressionContext = "";
          //selects context
          switch (functionType)
          {
              case MdxDesignElementTypeEnum.AxisOrderByHierarchy:
              case MdxDesignElementTypeEnum.HierarchyOrderByHierarchy:
              case MdxDesignElementTypeEnum.ElementOrderByHierarchy:
                expressionContext = "Hierarchize";
                break;

              case MdxDesignElementTypeEnum.AxisOrder:
              case MdxDesignElementTypeEnum.HierarchyOrder:
              case MdxDesignElementTypeEnum.HierarchyOrderByAlphabet:
              case MdxDesignElementTypeEnum.ElementOrder:
              case MdxDesignElementTypeEnum.ElementOrderByAlphabet:
                expressionContext = "Order"; 
              break;
          }
                    
            MdxDesignElement generatedDesignElement = 
                new MdxDesignElement(functionType, this.InitiatorElement);

          generatedDesignElement.ResultType = MdxDesignElementTypeEnum.ResultSet;

          generatedDesignElement.ExtendedProperties.SetValue("value", p);

          generatedDesignElement.ExtendedProperties.SetValue("numeric_set_tuple", tupleElements);
          generatedDesignElement.ExtendedProperties.SetValue("numeric_expression", numericExpression);
          // Stored as given, so "POST", an Order direction or any other text can later be read
          // back from the element.
          generatedDesignElement.ExtendedProperties.SetValue("order_expression", orderExpression);
          generatedDesignElement.ExtendedProperties.SetValue("hierarchy_un", hierarchyUniquename);

          string orderField = "";
          switch (functionType)
          {
              case MdxDesignElementTypeEnum.AxisOrderByHierarchy:
              case MdxDesignElementTypeEnum.HierarchyOrderByHierarchy:
              case MdxDesignElementTypeEnum.ElementOrderByHierarchy:
                  // Only the exact, case-sensitive text "POST" is passed as Hierarchize's second
                  // argument; any other value yields the single-argument Hierarchize(set) in
                  // natural order.
                  if (orderExpression == "POST")
                  {
                      generatedDesignElement.Code = 
                        expressionContext + this.vbCrLf +
                        "(" + this.vbCrLf +
                        "{0}" + this.vbCrLf +
                        ",{1}"+ this.vbCrLf +
                        ")";
                      // The template is built first and filled by string.Format; because
                      // setExpression.Code is passed as an argument, braces inside it are copied
                      // as they are instead of being read as placeholders.
                      generatedDesignElement.Code =
                        string.Format(generatedDesignElement.Code, setExpression.Code, orderExpression);
                  }
                  else
                  {
                      generatedDesignElement.Code = 
                        expressionContext + this.vbCrLf +
                        "(" + this.vbCrLf +
                        "{0}" + this.vbCrLf +                        
                        ")";
                      generatedDesignElement.Code =
                        string.Format(generatedDesignElement.Code, setExpression.Code);
                  }
                  
                  orderField = functionCaptionTuple(tupleElements, numericExpression, true);                  
                  // The caption ends up as the set caption followed by the order expression, for
                  // example "Hierarchize(Sales Set, POST)".
                  orderField = setExpression.Caption + ", " + orderExpression;
                  break;

              case MdxDesignElementTypeEnum.AxisOrder:
              case MdxDesignElementTypeEnum.HierarchyOrder:
              case MdxDesignElementTypeEnum.ElementOrder:
                
                // Yields Order(set, numeric, direction); for example, with orderExpression "BDESC"
                // the set is sorted by the numeric expression, largest first, ignoring hierarchy.
                generatedDesignElement.Code = 
                    expressionContext + this.vbCrLf +
                    "(" + this.vbCrLf +
                    "{0}" + this.vbCrLf +
                    ", {1}, {2}" + this.vbCrLf +
                    ")";
                generatedDesignElement.Code =
                    string.Format(generatedDesignElement.Code, setExpression.Code, numericExpression.Code, orderExpression);

                // The caption joins the set caption, the label that functionCaptionTuple builds
                // from the tuple and numeric expression, and the order expression.
                orderField = functionCaptionTuple(tupleElements, numericExpression, true);
                orderField = setExpression.Caption + ", " + orderField + ", " + orderExpression;
                break;

              case MdxDesignElementTypeEnum.HierarchyOrderByAlphabet:
              case MdxDesignElementTypeEnum.ElementOrderByAlphabet:

                // Sorts by the name of each member on the given hierarchy, so the numeric
                // expression plays no part in the Code, only in the caption.
                generatedDesignElement.Code = 
                    expressionContext + this.vbCrLf +
                    "(" + this.vbCrLf +
                    "{0}" + this.vbCrLf +
                    ", {1}.CurrentMember.Name" + this.vbCrLf +                    
                    ", {2}" + this.vbCrLf +
                    ")";
                generatedDesignElement.Code =
                    string.Format(generatedDesignElement.Code, setExpression.Code, hierarchyUniquename, orderExpression);

                orderField = functionCaptionTuple(tupleElements, numericExpression, true);
                // The caption always ends with "A...Z", whatever direction orderExpression asks
                // for.
                orderField = setExpression.Caption + ", " + orderField + ", A...Z";
                break;
          }

          generatedDesignElement.Caption =
                expressionContext + "(" + orderField + ")";

          return generatedDesignElement;
      }

        #endregion

        #region Generate_Filter

        /// <summary>
        /// Generate defined filter expression.
        /// </summary>
        private MdxDesignElement GenerateFunction_Filter_Remove_Isolate
            (MdxDesignElementTypeEnum functionType, 
            
            MdxDesignElement setExpression, 
            
            MdxDesignElement numericExpression, 
            
            IMdxDesignCollection tupleElements, decimal p, string filterExpression, string hierarchyUniquename, MdxDesignElement functionTemplate)
        {

            string expressionContext = "Filter";
          // Receives the condition text for the Remove and Isolate cases, and is left empty when
          // there are no tuple elements.
          string isolateMembers = string.Empty;

          #region Generated Design Element

          MdxDesignElement generatedDesignElement = 
              new MdxDesignElement(functionType, this.InitiatorElement);

          generatedDesignElement.ResultType = MdxDesignElementTypeEnum.ResultSet;

          generatedDesignElement.ExtendedProperties.SetValue("value", p);

          generatedDesignElement.ExtendedProperties.SetValue("numeric_set_tuple", tupleElements);
          generatedDesignElement.ExtendedProperties.SetValue("numeric_expression", numericExpression);
          generatedDesignElement.ExtendedProperties.SetValue("filter_expression", filterExpression);
          generatedDesignElement.ExtendedProperties.SetValue("hierarchy_un", hierarchyUniquename);                   

          bool isStringCondition = false;
          // The flag is set only when the property holds exactly "YES".
          if (generatedDesignElement.ExtendedProperties.GetValue<string>("isStringCondition") == "YES")
            isStringCondition = true;

          #endregion

          string hierarchyName = "";
          switch (functionType)
          {
              case MdxDesignElementTypeEnum.AxisRemoveMembers:
              case MdxDesignElementTypeEnum.HierarchyRemoveMembers:
              case MdxDesignElementTypeEnum.ElementRemoveMembers:
                  // Builds NOT( h1.CurrentMember IS m1 OR h2.CurrentMember IS m2 ), so Filter
                  // keeps every set member that equals none of the tuple members.
                  if (tupleElements.Count > 0)
                  {
                      isolateMembers = "NOT" + this.vbCrLf + "(";

                      foreach (MdxDesignElement element in tupleElements.Values)
                      {
                          // Both branches append the same clause, so every tuple element, measure
                          // or not, adds one "IS ... OR" line.
                          if ((element.Hierarchy.UniqueName != null && 
                              !element.Hierarchy.UniqueName.ToUpper().StartsWith("[MEASURES]")) || 
                              (element.Hierarchy.Dimension != null && 
                              element.Hierarchy.Dimension.Type != DimensionTypeEnum.Measure))
                          {
                              isolateMembers =
                              isolateMembers + this.vbCrLf +
                              element.Hierarchy.UniqueName + 
                              ".CurrentMember IS " + 
                              element.Code + " OR";
                          }
                          else
                          {
                              isolateMembers =
                              isolateMembers + this.vbCrLf +
                              element.Hierarchy.UniqueName +
                              ".CurrentMember IS " +
                              element.Code + " OR";
                          }
                      }
                      // Cuts the trailing " OR" (three characters) left by the last element and
                      // closes the parenthesis opened after NOT.
                      isolateMembers = 
                          isolateMembers.Substring(0, isolateMembers.Length - 3) + 
                          this.vbCrLf + ")";
                  }

                  generatedDesignElement.Code =
                      expressionContext + this.vbCrLf +
                      "(" + this.vbCrLf +
                      "{0}" + this.vbCrLf +
                      ",{1}" + this.vbCrLf +
                      ")";
                  // The set expression becomes the first Filter argument and the negated
                  // membership test becomes the second.
                  generatedDesignElement.Code = 
                      string.Format(generatedDesignElement.Code, setExpression.Code, isolateMembers);


                  // The caption marks the removal with "NOT" before the tuple label built by
                  // functionCaptionTuple.
                  hierarchyName = setExpression.Caption +
                      ", NOT " +
                      functionCaptionTuple(tupleElements, numericExpression, false);
                  break;
     
              case MdxDesignElementTypeEnum.AxisIsolateMembers:
              case MdxDesignElementTypeEnum.HierarchyIsolateMembers:
              case MdxDesignElementTypeEnum.ElementIsolateMembers:
                  string stringConditionCode = "";
                  // A p inside either range, for example 77777774, asks for a comparison on member
                  // names built by stringCondition. Any other p isolates the members listed in the
                  // tuple.
                  if ((p >= 77777771 && p <= 77777778) || (p >= 77777781 && p <= 77777788))
                  {
                      string useValueExpresion = "";
                      // The template's "stringCondition_expression" takes precedence; otherwise
                      // the new element's own property is used, falling back to an empty string.
                      if (functionTemplate != null && 
                          functionTemplate.ExtendedProperties != null && 
                          functionTemplate.ExtendedProperties["stringCondition_expression"] != null)
                          useValueExpresion = functionTemplate.ExtendedProperties.GetValue<string>("stringCondition_expression");
                      else
                          useValueExpresion = generatedDesignElement.ExtendedProperties.GetValue<string>("stringCondition_expression") ?? "";

                      // Storing the chosen text keeps it on the element with the other inputs.
                      generatedDesignElement.ExtendedProperties.SetValue("stringCondition_expression", useValueExpresion);
                      stringConditionCode = stringCondition(p, hierarchyUniquename, useValueExpresion);

                      generatedDesignElement.Code =
                          expressionContext + this.vbCrLf +
                          "(" + this.vbCrLf +
                          "{0}" + this.vbCrLf +
                          ",{1}" + this.vbCrLf +
                          ")";
                      generatedDesignElement.Code =
                          string.Format(generatedDesignElement.Code, setExpression.Code, stringConditionCode);

                      // The caption shows the raw MDX condition rather than a friendly label.
                      hierarchyName = setExpression.Caption + ", " + stringConditionCode;
                  }
                  else
                  {
                      // Each non-measure tuple element adds "h.CurrentMember IS m OR"; hierarchies
                      // whose unique name starts with "[MEASURES]", in any letter case, are
                      // skipped.
                      if (tupleElements.Count > 0)
                      {
                          isolateMembers = this.vbCrLf + "(";
                          Hierarchy hierarchy = null;
                          foreach (MdxDesignElement element in tupleElements.Values)
                          {
                              hierarchy = element.Hierarchy;
                              if (hierarchy.UniqueName.ToUpper().StartsWith("[MEASURES]") == false)
                              {
                                  isolateMembers =
                                  isolateMembers + this.vbCrLf +
                                  hierarchy.UniqueName +
                                  ".CurrentMember IS " +
                                  element.Code + " OR";
                              }
                          }

                          // A length below 4 is treated as "no clause appended", and the condition
                          // becomes "(Members)".
                          if (isolateMembers.Length < 4)
                          {
                              isolateMembers = "(Members)";
                          }
                          else
                          {
                              // Cuts the trailing " OR" of the last appended clause and closes the
                              // parenthesis.
                              isolateMembers =
                                  isolateMembers.Substring(0, isolateMembers.Length - 3) +
                                  this.vbCrLf + ")";
                          }

                          isolateMembers = 
                              isolateMembers.Substring(0, isolateMembers.Length - 3) + 
                              this.vbCrLf + ")";
                      }
                      
                      generatedDesignElement.Code =
                          expressionContext + this.vbCrLf +
                          "(" + this.vbCrLf +
                          "{0}" + this.vbCrLf +
                          ",{1}" + this.vbCrLf +
                          ")";
                      generatedDesignElement.Code = 
                          string.Format(generatedDesignElement.Code, setExpression.Code, isolateMembers);
                      
                      // The caption lists the set caption and the tuple label without any "NOT"
                      // prefix.
                      hierarchyName = setExpression.Caption + 
                          ", " + 
                          functionCaptionTuple(tupleElements, numericExpression, false);
                  }
                  
                  break;

              case MdxDesignElementTypeEnum.AxisFilter:
              case MdxDesignElementTypeEnum.HierarchyFilter:
              case MdxDesignElementTypeEnum.ElementFilter:

                  // Filter's second argument is the numeric expression compared with p using
                  // filterExpression as the operator.
                  string conditionExpression = numericExpression.Code;                  
                  // The numeric condition is written as (numeric expression, operator, value). For
                  // example, a measure with ">" and 100 gives (measure > 100). The decimal p is
                  // written in its invariant-culture string form.
                  conditionExpression = "(" + conditionExpression + " " +
                        filterExpression + " " +
                        p.ToString(CultureInfo.InvariantCulture) + ")";

                  // Yields Filter(set, (numeric op value)), keeping only tuples for which the
                  // comparison is true.
                  generatedDesignElement.Code =
                      expressionContext + this.vbCrLf +
                      "(" + this.vbCrLf +
                      "{0}" + this.vbCrLf +
                      ", {1}" + this.vbCrLf +
                      ")";

                  generatedDesignElement.Code = 
                      string.Format(generatedDesignElement.Code, setExpression.Code, conditionExpression);
                  
                  // Unlike the Code, the caption writes p with the current culture's default
                  // formatting.
                  hierarchyName = setExpression.Caption + ", " + 
                      functionCaptionTuple(tupleElements, numericExpression, true) + " " + 
                      filterExpression + " " +
                      p +
                      ")";

                  break;
          }

          // Every branch's label ends up inside "Filter(...)"; a functionType outside the three
          // groups leaves Code unassigned and the caption "Filter()".
          generatedDesignElement.Caption = expressionContext + "(" + hierarchyName + ")";
          return generatedDesignElement;
        }

        /// <summary>
        /// Returns a parenthesised MDX Boolean that compares hierarchyUniquename's current member
        /// name with filterExpression. The pair of p values chosen, such as 77777771 or 77777781,
        /// picks the comparison. A p matching no branch returns an empty string.
        /// </summary>
        private String stringCondition(decimal p, string hierarchyUniquename, string filterExpression)
        {
            string filterValueExpression = "";
            // Doubling single quotes lets the value sit inside the single-quoted MDX string
            // literals below without ending them early.
            string literalExpression = filterExpression == null ? null : filterExpression.Replace("'", "''");
            if (p == 77777771 || p == 77777781)
            {
                // Starts-with test: with filterExpression "ab", the first 2 characters of the name
                // are compared with 'ab'. The length comes from the unescaped text, so a quote
                // counts once, matching how it appears in a member name.
                filterValueExpression = "(Lca|€|se ( Left ( " + hierarchyUniquename + ".CurrentMember.Name, " + filterExpression.Length.ToString() + ") ) = Lca|€|se ('" + literalExpression + "') )";
            }
            else if (p == 77777772 || p == 77777782)
            {
                // Contains test: InStr returns the 1-based position of the text, so a result above
                // 0 means the name includes it.
                filterValueExpression = "(InStr ( Lca|€|se( " + hierarchyUniquename + ".CurrentMember.Name), Lca|€|se ('" + literalExpression + "')) > 0 )";
            }
            else if (p == 77777773 || p == 77777783)
            {
                // Ends-with test: the last filterExpression.Length characters of the name must
                // equal the literal.
                filterValueExpression = "(Lca|€|se ( Right ( " + hierarchyUniquename + ".CurrentMember.Name, " + filterExpression.Length.ToString() + ")) = Lca|€|se ('" + literalExpression + "') )";
            }
            else if (p == 77777774 || p == 77777784)
            {
                // This branch and the three that follow compare the whole member name with the
                // literal as strings, using =, <, <=, > and >= respectively.
                filterValueExpression = "( Lca|€|se ( " + hierarchyUniquename + ".CurrentMember.Name) = Lca|€|se ('" + literalExpression + "') )";
            }
            else if (p == 77777775 || p == 77777785)
            {
                filterValueExpression = "( Lca|€|se ( " + hierarchyUniquename + ".CurrentMember.Name) < Lca|€|se ('" + literalExpression + "') )";
            }
            else if (p == 77777776 || p == 77777786)
            {
                filterValueExpression = "( Lca|€|se ( " + hierarchyUniquename + ".CurrentMember.Name) <= Lca|€|se ('" + literalExpression + "') )";
            }
            else if (p == 77777777 || p == 77777787)
            {
                filterValueExpression = "( Lca|€|se ( " + hierarchyUniquename + ".CurrentMember.Name) > Lca|€|se ('" + literalExpression + "') )";
            }
            else if (p == 77777778 || p == 77777788)
            {
                filterValueExpression = "( Lca|€|se ( " + hierarchyUniquename + ".CurrentMember.Name) >= Lca|€|se ('" + literalExpression + "') )";
            }
            // Values 77777771 to 77777778 delete the placeholder token, leaving the names compared
            // as they are; the other values turn it into Lcase so both sides are lower-cased and
            // the test ignores letter case.
            if (p >= 77777771 && p <= 77777778) filterValueExpression = filterValueExpression.Replace("Lca|€|se", "");
            else filterValueExpression = filterValueExpression.Replace("Lca|€|se", "Lcase");

            return filterValueExpression;
        }

        #endregion

        #region Generate_Head-Tail


        /// <summary>
        /// Generates 'Head' or 'Tail' (take N) function.
        /// </summary>
        private MdxDesignElement GenerateFunction_Head_Tail
            (MdxDesignElementTypeEnum functionType,

            MdxDesignElement setExpression, 

            MdxDesignElement numericExpression, 

            IMdxDesignCollection tupleElements, decimal p, string hierarchyUniquename)
        {
          string expressionContext = "";
          // Picks Head, Tail or Item from functionType; AxisGenerate and any unlisted type leave
          // the context empty.
          switch (functionType)
          {
              case MdxDesignElementTypeEnum.AxisFirstN:
              case MdxDesignElementTypeEnum.HierarchyFirstN:
              case MdxDesignElementTypeEnum.ElementFirstN: expressionContext = "Head"; break;
              case MdxDesignElementTypeEnum.AxisLastN:
              case MdxDesignElementTypeEnum.HierarchyLastN:
              case MdxDesignElementTypeEnum.ElementLastN: expressionContext = "Tail"; break;
              case MdxDesignElementTypeEnum.AxisItemN:
              case MdxDesignElementTypeEnum.HierarchyItemN:
              case MdxDesignElementTypeEnum.ElementItemN: expressionContext = "Item"; break;
              case MdxDesignElementTypeEnum.AxisGenerate: break;

          }
          
            MdxDesignElement generatedDesignElement =
                                new MdxDesignElement(functionType, this.InitiatorElement);

          generatedDesignElement.ResultType = MdxDesignElementTypeEnum.ResultSet;

          // p is the count for Head and Tail and the position for Item.
          generatedDesignElement.ExtendedProperties.SetValue("value", p);
          generatedDesignElement.ExtendedProperties.SetValue("numeric_set_tuple", tupleElements);
          generatedDesignElement.ExtendedProperties.SetValue("numeric_expression", numericExpression);
          generatedDesignElement.ExtendedProperties.SetValue("hierarchy_un", hierarchyUniquename);

          string orderField ;
          // The Item branch builds an indexed access instead of a function call, and its result
          // type depends on the level of use.
          if (expressionContext == "Item")
          {
                  // Any exception raised in this block is caught and discarded, so the element is
                  // returned with whatever Code, Caption and ResultType were set before the
                  // failure.
                  try
                  {
                      // For p = 3 this gives {set}.Item(3), which MDX counts from zero, so it is
                      // the fourth tuple.
                      generatedDesignElement.Code =
                      "{" + this.vbCrLf +
                      setExpression.Code + this.vbCrLf +
                      "}.Item(" + p.ToString() + ")";
                      orderField = setExpression.Caption + ", " + p.ToString();

                      // At axis level the item stays a result set, while at hierarchy and element
                      // level it is marked as a single member.
                      switch (functionType)
                      {
                          case MdxDesignElementTypeEnum.AxisItemN :
                              generatedDesignElement.Caption =
                                      "{}.Item(" + p.ToString() + ")";
                              generatedDesignElement.ResultType = MdxDesignElementTypeEnum.ResultSet;
                              break;
                          case MdxDesignElementTypeEnum.HierarchyItemN :
                              generatedDesignElement.Caption =
                                      "{}.Item(" + p.ToString() + ")";
                              generatedDesignElement.ResultType = MdxDesignElementTypeEnum.ResultMember;
                              break;
                          // ElementItemN and any other type reaching here show the set's MDX Code
                          // in the caption instead of "{}".
                          default:
                              generatedDesignElement.Caption =
                                  "{" + setExpression.Code + "}" + ".Item(" + p.ToString() + ")";
                              generatedDesignElement.ResultType = MdxDesignElementTypeEnum.ResultMember;
                              break;
                      }
                  }
                  catch (Exception)
                  {
                  }
          }
          else 
          {
                // With p = 10 the Code becomes Head(set, 10) or Tail(set, 10). The template holds
                // only {0} and {1}, so the numeric expression passed as a third argument does not
                // appear. An empty context yields just "(set, 10)".
                generatedDesignElement.Code = 
                    expressionContext + this.vbCrLf +
                    "(" + this.vbCrLf +
                    "{0}" + this.vbCrLf +
                    ", {1}" + this.vbCrLf +
                    ")";
                generatedDesignElement.Code = string.Format(generatedDesignElement.Code, setExpression.Code, p, numericExpression.Code);

                orderField = setExpression.Caption + ", " + p.ToString();                

                generatedDesignElement.Caption =
                      expressionContext + "(" + orderField + ")";

                // Head and Tail always return sets, whatever the functionType group.
                generatedDesignElement.ResultType = MdxDesignElementTypeEnum.ResultSet;
          }

          return generatedDesignElement;
        }

        #endregion

        #region Generate_Parallel_Time_Elements


        /// <summary>
        /// Vytvoří Mdx kód parallelPeriod pro 'member' limitovaný 'časovou hierarchií'
        /// </summary>
        private MdxDesignElement GenerateFunction_ParalleTimeElements
            (MdxDesignElementTypeEnum functionType, 
            
            MdxDesignElement setExpression, 
            
            MdxDesignElement numericExpression, 

            IMdxDesignCollection tupleElements, decimal p, string hierarchyUniquename)
        {
          // Used only as the caption prefix; the Code itself starts with Generate.
          string expressionContext = "ParallelPeriod";

            MdxDesignElement generatedDesignElement =
                            new MdxDesignElement(functionType, this.InitiatorElement);

          generatedDesignElement.ResultType = MdxDesignElementTypeEnum.ResultSet;
          generatedDesignElement.ExtendedProperties.SetValue("value", p);
          generatedDesignElement.ExtendedProperties.SetValue("numeric_set_tuple", tupleElements);
          generatedDesignElement.ExtendedProperties.SetValue("numeric_expression", numericExpression);
          generatedDesignElement.ExtendedProperties.SetValue("hierarchy_un", hierarchyUniquename);

          MdxDesignElement timeLevelElement = null;
          // The element found here is passed to ExtractTimeLevelUN, whose output becomes
          // ParallelPeriod's level argument.
          timeLevelElement = ExtractTimeLevel(tupleElements, hierarchyUniquename);          

          // Generate walks the set and, for each current member, returns the member one period
          // back at the time level followed by the member itself. Each original member therefore
          // appears next to its previous-period counterpart.
          generatedDesignElement.Code = "Generate" + this.vbCrLf +
                "(" + this.vbCrLf +
                setExpression.Code + this.vbCrLf +
                "," + this.vbCrLf +
                "{" + this.vbCrLf +
                "ParallelPeriod" + this.vbCrLf +
                "(" + this.vbCrLf +
                ExtractTimeLevelUN(timeLevelElement) + this.vbCrLf +
                ", 1" + this.vbCrLf +
                ", " + hierarchyUniquename + ".CurrentMember" + this.vbCrLf +
                ")" + this.vbCrLf +
                ", " + this.vbCrLf +
                hierarchyUniquename + ".CurrentMember" + this.vbCrLf + 
                "}" + this.vbCrLf +
                ")";

          // The caption names ParallelPeriod even though the outer MDX function is Generate.
          generatedDesignElement.Caption =
              expressionContext + "(" + setExpression.Caption + ")";
          return generatedDesignElement;
        }

        #endregion

        #region Generate_RemoveRanges

        /// <summary>
        /// Generates 'Visual totals' function. Wraps any expression. 
        /// </summary>
        /// <seealso cref="http://msdn.microsoft.com/en-us/library/ms145794.aspx"/>
        private MdxDesignElement GenerateFunction_VisualTotals
            (MdxDesignElementTypeEnum functionType, 
            
            MdxDesignElement setExpression, 
            
            MdxDesignElement numericExpression, 
            
            IMdxDesignCollection tupleElements, decimal p, string hierarchyUniquename)
        {
          // VisualTotals makes parent totals in the result reflect only the child members present
          // in the set.
          string expressionContext = "VisualTotals";

            MdxDesignElement generatedDesignElement =
                        new MdxDesignElement(functionType, this.InitiatorElement);

          generatedDesignElement.ResultType = MdxDesignElementTypeEnum.ResultSet;
          generatedDesignElement.ExtendedProperties.SetValue("value", p);
          generatedDesignElement.ExtendedProperties.SetValue("numeric_set_tuple", tupleElements);
          generatedDesignElement.ExtendedProperties.SetValue("numeric_expression", numericExpression);
          generatedDesignElement.ExtendedProperties.SetValue("hierarchy_un", hierarchyUniquename);

          // Passed unchanged as VisualTotals' quoted second argument.
          string isolateMembers = "* ** VT";
                      
          // Wraps the whole set expression, so any nested generated Code can be given visual
          // totals.
          generatedDesignElement.Code =
              expressionContext + this.vbCrLf +
              "(" + this.vbCrLf +
              setExpression.Code + this.vbCrLf +
              ",\""  + isolateMembers + "\"" + this.vbCrLf +
              ")";

          // As in the drill-up level method, the caption wraps the Caption the new element already
          // has from its constructor.
          generatedDesignElement.Caption =
              expressionContext + "(" + generatedDesignElement.Caption + ")";
          return generatedDesignElement;
        }

        #endregion

    }
}
