/*
 * Fills the MDX editor's completion popup with a fixed catalogue of MDX functions, keywords,
 * cell-property names and multi-line statement skeletons. The one method first builds a set of
 * argument-template strings. It then appends one IntelliPromptMemberListItem per entry to the
 * shared editor field's IntelliPrompt.MemberList, pairing each with a localized description from
 * the Language resource class. The only instance state it reads is Structure: the current cube
 * name is captured when the method runs and written into the FROM and SELECT templates. Nothing
 * here clears the list, so it only ever grows.
 */
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using Calrivex.Lib.Core;
using Calrivex.i18n;
using Calrivex.Orion.Documents;

namespace Calrivex.Lib.WinControls.Editors.Mdx
{
    public partial class MdxEditorControl : UserControl, IDocumentWindow, IDocumentOperations, IExecutableProvider, IExecutableObject, ISubParticle, IOID, IExecuteProvider, ITranslatable
    {
        /// <summary>
        /// Appends every completion item in one pass, each through its own Add call with a freshly
        /// created item. Because MemberList is never emptied here, anything already in it stays,
        /// and a second call adds every entry again, leaving duplicate labels. Entries are added
        /// roughly alphabetically by label, grouped by leading letter, with CPGO added after Ytd.
        /// Each template is a plain string handed to the item as written; nothing in this method
        /// fills in the «» placeholders or processes the pipe characters.
        /// </summary>
        private void populateIntellisenseSetFunctions()
{

            // Reads the cube name once; if Structure or its Cube is null, the literal CUBE is used
            // so the SELECT skeletons still end in a bracketed name such as [CUBE] instead of
            // throwing a NullReferenceException. The value is copied into a local string, so a
            // cube loaded after this call is not reflected in the templates until the method runs
            // again.
            string tempCube = (Structure != null && Structure.Cube != null) ? Structure.Cube.Name : "CUBE";
            // Each «NAME» token marks an argument the user still has to type. This count template
            // is shared by six entries, TopCount, TopPercent, TopSum and their three Bottom
            // counterparts, so editing it changes all six at once.
            string tempWithStatementCountExpression = "|(|«SET_EXPRESSION» |, |«COUNT_EXPRESSION» , «NUMERIC_EXPRESSION»|)|";
            string tempWithStatementNumberExpression = "|(|«SET_EXPRESSION» |, |«NUMERIC_EXPRESSION»|)|";
          
            // Set Functions
            string tempTwoSets = "|(|«SET_1»|,|«SET_2»|)|";
            // The two-set templates differ only in the third placeholder. The plain one above
            // serves CrossJoin, DrillupMember, NonEmpty and Union. RECURSIVE is used by
            // ToggleDrillState, COUNT_EXPRESSION by NonEmptyCrossJoin, MEASURE_GROUP by Exists,
            // and ALL by Except, Generate and Intersect.
            string tempTwoSetsExtended = "|(|«SET_1»|,|«SET_2»|, |«RECURSIVE»|)|";
            string tempTwoSetsCount = "|(|«SET_1»|,|«SET_2»|, |«COUNT_EXPRESSION»|)|";
            string tempTwoSetsMg = "|(|«SET_1»|,|«SET_2»|, |«MEASURE_GROUP»|)|";
            string tempTwoSetsOrMore = "|(|«SET_1»|,|«SET_2»|, |«ALL»|)|";
            // Head and Tail share this set-plus-count template. Sum uses the numeric variant on
            // the next line, VisualTotals the pattern-text variant and DrillupLevel the level
            // variant.
            string tempSetFunctions = "|(|«SET_EXPRESSION»|, «COUNT_EXPRESSION»)|";
            string tempSetFunctions2 = "|(|«SET_EXPRESSION»|, «NUMERIC_EXPRESSION»)|";
            string tempSetFunctionsPattern = "|(|«SET_EXPRESSION»|, «PATTERN_TEXT»)|";
            string tempSetFunctionLevel = "|(|«SET_EXPRESSION»|, «LEVEL_EXPRESSION»|)|";
            // The single-set template has no pipe characters, unlike those above it. It is shared
            // by seven entries: AddCalculatedMembers, Aggregate, Distinct, DistinctCount,
            // SetToStr, StripCalculatedMembers and Unorder.
            string tempSetFunctionMem = "(«SET_EXPRESSION»)";
            // Only Extract uses this template, which lists three hierarchy placeholders after the
            // set.
            string tempSetFunctionSetAndUniqueMembers = "|(|«SET_EXPRESSION»|, «HIERARCHY_UNIQUENAME», «HIERARCHY_UNIQUENAME_1», «HIERARCHY_UNIQUENAME_2»)|";
            
            // Filter's template spells the condition out as three separate placeholders, numeric
            // expression, logical operator and value, so the inserted text already has the shape
            // of a comparison.
            string tempFilter = "|(|«SET_EXPRESSION» |, |«NUMERIC_EXPRESSION» «LOGICAL_OPERATOR» «VALUE_EXPRESSION»|)|";
            // Subset takes a start position and a count after the set. Count, on the next line's
            // template, takes a single choice between EXCLUDEEMPTY and INCLUDEEMPTY.
            string tempSubset = "|(|«SET_EXPRESSION» |, |«START» , «COUNT_EXPRESSION»|)|";
            string tempSubEmptyCells = "|(|«SET_EXPRESSION» |, |«EXCLUDEEMPTY_INCLUDEEMPTY»|)|";
            string tempHierarchize = "|(|«SET_EXPRESSION» |, «POST»|)|";
            // Besides Order, this template is used by Max, Median, Min and SetToArray, so editing
            // its placeholders changes five entries.
            string tempOrder = "|(|«SET_EXPRESSION» |, |«NUMERIC_EXPRESSION», «ASC_DESC_BASC_BDESC»|)|";
            // The optional-numeric template serves the six statistical entries Stddev, StddevP,
            // Stdev, StdevP, Var and VarP.
            string tempOrderOptional = "|(|«SET_EXPRESSION» |, |«NUMERIC_EXPRESSION_OPTIONAL»|)|";
            // The Y-then-X template is shared by seven regression and correlation entries:
            // Correlation, Covariance, CovarianceN, LinRegIntercept, LinRegR2, LinRegSlope and
            // LinRegVariance. LinRegPoint alone uses the next template, which places a slice
            // expression in front of the same arguments.
            string tempLinRegSlope = "|(|«SET_EXPRESSION» |, |«NUMERIC_EXPRESSION_Y»|, |«NUMERIC_EXPRESSION_X»|)|";
            string tempLinRegPoint = "|(|«SLICE_EXPRESSION» |, |«SET_EXPRESSION» |, |«NUMERIC_EXPRESSION_Y»|, |«NUMERIC_EXPRESSION_X»|)|";
            
            // From here on the member-based templates use bare parentheses without pipe
            // characters. This one serves Ancestor, Ancestors and Ascendants.
            string tempMember = "(«MEMBER_EXPRESSION»)";

            // MemberToStr, Mtd, Qtd and Ytd share this member-plus-level-or-distance template.
            string tempMemberAndNumericExpression = "(«MEMBER_EXPRESSION», «LEVEL_OR_DISTANCE»)";
            // Templates here are each used by one or two entries: RollupChildren takes the
            // unary-operator form, ClosingPeriod and OpeningPeriod the level form, Cousin the
            // ancestor form, IsAncestor and IsSibling the two-member form, IsGeneration the
            // generation form, and LinkMember the hierarchy form.
            string tempUnaryOperator = "(«MEMBER_EXPRESSION», «UNARY_OPERATOR»)";
            string tempLevelExpression = "(«MEMBER_EXPRESSION», «LEVEL_EXPRESSION»)";
            string tempAncestorMemberExpression = "(«MEMBER_EXPRESSION», «ANCESTOR_MEMBER_EXPRESSION»)";
            string tempMemberExpressions = "(«MEMBER_EXPRESSION_1», «MEMBER_EXPRESSION_2»)";
            string tempGenerationNumber = "(«MEMBER_EXPRESSION», «GENERATION_NUMBER»)";
            string tempHierarchyExpression = "(«MEMBER_EXPRESSION», «HIERARCHY_EXPRESSION»)";
            // LastPeriods puts the index before the member. CalculationPassValue takes a numeric
            // expression, a pass value and one of the ALL, RELATIVE or ABSOLUTE choices.
            string tempIndexAndMemberExpression = "(«INDEX_VALUE», «MEMBER_EXPRESSION»)";
            string tempNumericPassValue = "(«NUMERIC_EXPRESSION», «PASS_VALUE», «ALL_RELATIVE_ABSOLUTE»)";
            // ParallelPeriod takes level, index and member, PeriodsToDate takes level and member,
            // and Rank uses the tuple-set-numeric template on the line after, despite the
            // variable's name.
            string tempLevelAndIndeAnddMemberExpression = "(«LEVEL_EXPRESSION» , «INDEX», «MEMBER_EXPRESSION»)";
            string tempLevelAndMemberExpression = "(«LEVEL_EXPRESSION» , «MEMBER_EXPRESSION»)";
            string tempLevelAndSetAnddMemberExpression = "(«TUPLE_EXPRESSION» , «SET_EXPRESSION» , «NUMERIC_EXPRESSION»)";

            // CoalesceEmpty, Error, IIf, IsEmpty, LookupCube and MeasureGroupMeasures each have a
            // template of their own in this block.
            string tempCoalesceEmpty = "|(|«NUMERIC_EXPRESSION_OR_STRING» |, |«NUMERIC_EXPRESSION_OR_STRING»|)|";
            string tempError = "(«ERROR_TEXT»)";
            string tempIIf = "|(|«LOGICAL_EXPRESSION» |, |«EXPRESSION_1»|, |«EXPRESSION_2»|)|";
            string tempIsEmpty = "(«VALUE_EXPRESSION»)";
            string tempLookupCube = "(«CUBE_NAME», «NUMERIC_EXPRESSION_OR_STRING»)";
            string tempMeasureGroupMeasures = "(«MEAUSREGROUP_NAME»)";
            // The single MEMBER_NAME template is shared by Members, NameToSet and Wtd.
            string tempMembers = "(«MEMBER_NAME»)";
            // The CONSTRAINED placeholder is the second argument in the templates used by
            // StrToMember, StrToSet, StrToTuple and StrToValue; TupleToStr takes only the tuple.
            string tempMembersOptional = "(«MEMBER_NAME», «CONSTRAINED»)";
            string tempNameToSetOptional = "(«SET_EXPRESSION», «CONSTRAINED»)";
            string tempStrToSetOptional = "(«SET_SPECIFICATION», «CONSTRAINED»)";
            string tempStrToTupleOptional = "(«TUPLE_SPECIFICATION», «CONSTRAINED»)";
            string tempTupleToStr = "(«TUPLE_EXPRESSION»)";
            string tempStrToValueOptional = "(«MDX_EXPRESSION», «CONSTRAINED»)";

            // Entries built with three arguments carry only the label, an integer and the
            // description, with no template strings. The integer takes five values across the
            // list: 32 for functions and for keywords such as AND and AS, 33 for the multi-line
            // skeletons, 34 for the cell-property names, sort keywords and Descendants flags, 35
            // for the KPI functions and 36 for statement keywords such as SELECT and FROM.
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("ACTION_TYPE", 32,  Language.WINCTRL_MdxEdtrCtrl_ACTION_TYPEDes)); 
            // This is the first entry with template strings. The function name is repeated as its
            // own string and tempSetFunctionMem follows it, which is the pattern most function
            // entries below use.
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("AddCalculatedMembers", 32, Language.WINCTRL_MdxEdtrCtrl_AddCalculatedMembersDes,"AddCalculatedMembers", tempSetFunctionMem));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("AFTER", 34,  Language.WINCTRL_MdxEdtrCtrl_AFTERDes)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Aggregate", 32, Language.WINCTRL_MdxEdtrCtrl_AggregateDes,"Aggregate", tempSetFunctionMem));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Ancestor", 32,  Language.WINCTRL_MdxEdtrCtrl_AncestorDes,"Ancestor", tempMember));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Ancestors", 32, Language.WINCTRL_MdxEdtrCtrl_AncestorsDes,"Ancestors", tempMember));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("AND", 32,  Language.WINCTRL_MdxEdtrCtrl_ANDDes)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("AS", 32,  Language.WINCTRL_MdxEdtrCtrl_ASDes)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("ASC", 34,  Language.WINCTRL_MdxEdtrCtrl_ASCDes)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Ascendants", 32,  Language.WINCTRL_MdxEdtrCtrl_AscendantsDes,"Ascendants", tempMember));
            // Avg and Axis pass literal templates instead of one of the shared variables, as do
            // IsLeaf, ValidMeasure and the KPI entries, so editing the variables above leaves
            // these entries unchanged.
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Avg", 32,  Language.WINCTRL_MdxEdtrCtrl_AvgDes,"Avg", "(«SET_EXPRESSION», «NUMERIC_EXPRESSION» )"));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Axis", 32,  Language.WINCTRL_MdxEdtrCtrl_AxisDes,"Axis", "(«AXIS_NUMBER»)")); 
          
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("BACK_COLOR", 34,  Language.WINCTRL_MdxEdtrCtrl_BACK_COLORDes)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("BASC", 34,  Language.WINCTRL_MdxEdtrCtrl_BASCDes)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("BEFORE", 34,  Language.WINCTRL_MdxEdtrCtrl_BEFOREDes)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("BEFORE_AND_AFTER", 34,  Language.WINCTRL_MdxEdtrCtrl_BEFORE_AND_AFTERDes)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("BDESC", 34,  Language.WINCTRL_MdxEdtrCtrl_BDESCDes)); 
            // The Bottom and Top count, percent and sum entries all use
            // tempWithStatementCountExpression.
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("BottomCount", 32,  Language.WINCTRL_MdxEdtrCtrl_BottomCountDes,"BottomCount", tempWithStatementCountExpression));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("BottomPercent", 32,  Language.WINCTRL_MdxEdtrCtrl_BottomPercentDes,"BottomPercent", tempWithStatementCountExpression));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("BottomSum", 32,  Language.WINCTRL_MdxEdtrCtrl_BottomSum,"BottomSum", tempWithStatementCountExpression));
          
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("CalculattionCurrentPass", 32,  Language.WINCTRL_MdxEdtrCtrl_CalculattionCurrentPassDes)); 
            // CalculationPassValue is one of the few function entries whose label differs in
            // letter from its three-argument neighbour on the line above.
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("CalculationPassValue", 32,  Language.WINCTRL_MdxEdtrCtrl_CalculationPassValueDes,"CalculationPassValue", tempNumericPassValue)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("CASE", 34,  Language.WINCTRL_MdxEdtrCtrl_CASEDes));
            // CELL PROPERTIES inserts a list of property names, most of which are also registered
            // below as separate entries with the same integer, such as FORMATTED_VALUE, FORE_COLOR
            // and FONT_FLAGS.
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("CELL PROPERTIES", 34, Language.WINCTRL_MdxEdtrCtrl_CELL_PROPERTIESDes,"CELL PROPERTIES", "||VALUE|,FORMATTED_VALUE|,CELL_ORDINAL||,FORMAT_STRING|,FORE_COLOR|,BACK_COLOR|,FONT_SIZE|,FONT_FLAGS")); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("CELL_ORDINAL", 34,  Language.WINCTRL_MdxEdtrCtrl_CELL_ORDINALDes)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("ClosingPeriod", 32,  Language.WINCTRL_MdxEdtrCtrl_ClosingPeriodDes,"ClosingPeriod", tempLevelExpression)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("CoalesceEmpty", 32, Language.WINCTRL_MdxEdtrCtrl_CoalesceEmptyDes,"CoalesceEmpty", tempCoalesceEmpty));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Correlation", 32,  Language.WINCTRL_MdxEdtrCtrl_CorrelationDes,"Correlation", tempLinRegSlope));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Count", 32,  Language.WINCTRL_MdxEdtrCtrl_CountDes,"Count", tempSubEmptyCells));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Cousin", 32,  Language.WINCTRL_MdxEdtrCtrl_CousinDes,"Cousin", tempAncestorMemberExpression)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Covariance", 32,  Language.WINCTRL_MdxEdtrCtrl_CovarianceDes,"Covariance", tempLinRegSlope));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("CovarianceN", 32,  Language.WINCTRL_MdxEdtrCtrl_CovarianceNDes,"CovarianceN", tempLinRegSlope)); 
            // Multi-word labels such as CREATE GLOBAL CUBE are single entries; the space is part
            // of the label text.
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("CREATE", 36,  Language.WINCTRL_MdxEdtrCtrl_CREATEDes)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("CREATE GLOBAL CUBE", 36,  Language.WINCTRL_MdxEdtrCtrl_CREATE_GLOBAL_CUBEDes)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("CrossJoin", 32,  Language.WINCTRL_MdxEdtrCtrl_CrossJoinDes,"CrossJoin", tempTwoSets)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Cube", 32,  Language.WINCTRL_MdxEdtrCtrl_CubeDes)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("CustomData", 32,  Language.WINCTRL_MdxEdtrCtrl_CustomDataDes)); 
        
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("DESC", 34,  Language.WINCTRL_MdxEdtrCtrl_DESCDes)); 
            // Descendants carries its template inline. The first placeholder accepts a set or a
            // member, the second a level or depth, and the third a flag; the flag keywords such as
            // SELF_AND_AFTER are registered further down as separate entries.
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Descendants", 32, Language.WINCTRL_MdxEdtrCtrl_DescendantsDes, "Descendants", "|(|«SET_OR_MEMBER»|,|«LEVEL_OR_DEPTH», «FLAGG»|)"));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("DIMENSION", 36,  Language.WINCTRL_MdxEdtrCtrl_DIMENSIONDes)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("DIMENSION PROPERTIES", 36,  Language.WINCTRL_MdxEdtrCtrl_DIMENSION_PROPERTIESDes)); 
            // Dimensions differs from the other function entries: the whole call text, placeholder
            // included, is in the first template string and the second is empty.
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Dimensions", 32, Language.WINCTRL_MdxEdtrCtrl_DimensionsDes,"Dimensions(«HIERARCHYNAME_OR_NUMBER»)", "")); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Distinct", 32, Language.WINCTRL_MdxEdtrCtrl_DistinctDes ,"Distinct", tempSetFunctionMem));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("DistinctCount", 32,  Language.WINCTRL_MdxEdtrCtrl_DistinctCountDes,"DistinctCount", tempSetFunctionMem));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("DrillDownLevel", 32, Language.WINCTRL_MdxEdtrCtrl_DrillDownLevelDes)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("DrillDownLevelBottom", 32,  Language.WINCTRL_MdxEdtrCtrl_DrillDownLevelBottomDes)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("DrillDownLevelTop", 32,  Language.WINCTRL_MdxEdtrCtrl_DrillDownLevelTopDes)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("DrillDownMember", 32,  Language.WINCTRL_MdxEdtrCtrl_DrillDownMemberDes)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("DrillDownMemberBottom", 32,  Language.WINCTRL_MdxEdtrCtrl_DrillDownMemberBottomDes)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("DrillDownMemberlTop", 32,  Language.WINCTRL_MdxEdtrCtrl_DrillDownMemberlTopDes)); 
            // DrillThrough is built from its label and integer alone, with no description resource
            // and no template.
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("DrillThrough", 32)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("DrillupLevel", 32,  Language.WINCTRL_MdxEdtrCtrl_DrillupLevelDes,"DrillupLevel", tempSetFunctionLevel)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("DrillupMember", 32,  Language.WINCTRL_MdxEdtrCtrl_DrillupMemberDes,"DrillupMember", tempTwoSets));
    
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Error", 32,  Language.WINCTRL_MdxEdtrCtrl_ErrorDes, "Error", tempError));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Except", 32,  Language.WINCTRL_MdxEdtrCtrl_ExceptDes,"Except", tempTwoSetsOrMore));
            // Exists uses the two-set template whose third placeholder is MEASURE_GROUP.
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Exists", 32,  Language.WINCTRL_MdxEdtrCtrl_ExistsDes,"Exists", tempTwoSetsMg));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Extract", 32, Language.WINCTRL_MdxEdtrCtrl_ExtractDes,"Extract", tempSetFunctionSetAndUniqueMembers));
        
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Filter", 32,  Language.WINCTRL_MdxEdtrCtrl_FilterDes,"Filter", tempFilter)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("FONT_FLAGS", 34,  Language.WINCTRL_MdxEdtrCtrl_FONT_FLAGSDes)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("FONT_NAME", 34,  Language.WINCTRL_MdxEdtrCtrl_FONT_NAMEDes)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("FONT_SIZE", 34,  Language.WINCTRL_MdxEdtrCtrl_FONT_SIZEDes)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("FORE_COLOR", 34,  Language.WINCTRL_MdxEdtrCtrl_FORE_COLORDes)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("FORMAT_STRING", 34,  Language.WINCTRL_MdxEdtrCtrl_FORMAT_STRINGDes)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("FORMATTED_VALUE", 34,  Language.WINCTRL_MdxEdtrCtrl_FORMATTED_VALUEDes)); 
            // FROM rebuilds the cube name inline with the same null checks as tempCube, so it
            // yields the same text. For example, a cube named Sales gives a template ending in
            // [Sales], and with no cube loaded it ends in [CUBE].
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("FROM", 36,  Language.WINCTRL_MdxEdtrCtrl_FROMDes,"FROM", "|     ["+((Structure!=null && Structure.Cube!=null) ?Structure.Cube.Name:"CUBE")+"]" ));
        
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Generate", 32, Language.WINCTRL_MdxEdtrCtrl_GenerateDes,"Generate", tempTwoSetsOrMore)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("GLOBAL", 36,  Language.WINCTRL_MdxEdtrCtrl_GLOBALDes)); 

            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Head", 32,  Language.WINCTRL_MdxEdtrCtrl_HeadDes,"Head", tempSetFunctions)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Hierarchize", 32,  Language.WINCTRL_MdxEdtrCtrl_HierarchizeDes,"Hierarchize", tempHierarchize)); 

            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("IIf", 32,  Language.WINCTRL_MdxEdtrCtrl_IIfDes,"IIf", tempIIf)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Intersect", 32,  Language.WINCTRL_MdxEdtrCtrl_IntersectDes,"Intersect", tempTwoSetsOrMore));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("IS", 34,  Language.WINCTRL_MdxEdtrCtrl_ISDes));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("IsAncestor", 32,  Language.WINCTRL_MdxEdtrCtrl_IsAncestorDes,"IsAncestor", tempMemberExpressions));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("IsEmpty", 32,  Language.WINCTRL_MdxEdtrCtrl_IsEmptyDes,"IsEmpty", tempIsEmpty));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("IsGeneration", 32,  Language.WINCTRL_MdxEdtrCtrl_IsGenerationDes,"IsGeneration", tempGenerationNumber));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("IsLeaf", 32,  Language.WINCTRL_MdxEdtrCtrl_IsLeafDes,"IsLeaf", "(«MEMBER_1»)"));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("IsSibling", 32, Language.WINCTRL_MdxEdtrCtrl_IsSiblingDes,"IsSibling", tempMemberExpressions));
         
            // All six KPI entries use integer 35 and the same literal one-placeholder template, so
            // none of them depends on the shared template variables.
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("KPIGoal", 35,  Language.WINCTRL_MdxEdtrCtrl_KPIGoalDes,"KPIGoal", "(«KPI_NAME»)"));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("KPIStatus", 35,  Language.WINCTRL_MdxEdtrCtrl_KPIStatusDes,"KPIStatus", "(«KPI_NAME»)"));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("KPITrend", 35,  Language.WINCTRL_MdxEdtrCtrl_KPITrendDes,"KPITrend","(«KPI_NAME»)"));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("KPIWeight", 35,  Language.WINCTRL_MdxEdtrCtrl_KPIWeightDes,"KPIWeight","(«KPI_NAME»)"));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("KPICurrentMember", 35,  Language.WINCTRL_MdxEdtrCtrl_KPICurrentMemberDes,"KPICurrentMember","(«KPI_NAME»)"));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("KPIValue", 35,  Language.WINCTRL_MdxEdtrCtrl_KPIValueDes,"KPIValue","(«KPI_NAME»)"));
           
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("LastPeriods", 32,  Language.WINCTRL_MdxEdtrCtrl_LastPeriodsDes,"LastPeriods", tempIndexAndMemberExpression));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Leaves", 32,  Language.WINCTRL_MdxEdtrCtrl_LeavesDes));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("LEVEL", 36,  Language.WINCTRL_MdxEdtrCtrl_LEVELDes)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("LinkMember", 32,  Language.WINCTRL_MdxEdtrCtrl_LinkMemberDes,"LinkMember", tempHierarchyExpression)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("LinRegIntercept", 32,  Language.WINCTRL_MdxEdtrCtrl_LinRegInterceptDes,"LinRegIntercept", tempLinRegSlope)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("LinRegPoint", 32,  Language.WINCTRL_MdxEdtrCtrl_LinRegPointDes,"LinRegPoint", tempLinRegPoint)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("LinRegR2", 32,  Language.WINCTRL_MdxEdtrCtrl_LinRegR2Des,"LinRegR2", tempLinRegSlope)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("LinRegSlope", 32,  Language.WINCTRL_MdxEdtrCtrl_LinRegSlopeDes,"LinRegSlope", tempLinRegSlope)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("LinRegVariance", 32,  Language.WINCTRL_MdxEdtrCtrl_LinRegVarianceDes,"LinRegVariance", tempLinRegSlope)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("LookupCube", 32,  Language.WINCTRL_MdxEdtrCtrl_LookupCubeDes,"LookupCube", tempLookupCube)); 
           
            // Max, Median and Min take the same set, numeric and sort-order template as Order.
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Max", 32,  Language.WINCTRL_MdxEdtrCtrl_MaxDes,"Max", tempOrder));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("MeasureGroupMeasures", 32,  Language.WINCTRL_MdxEdtrCtrl_MeasureGroupMeasuresDes,"MeasureGroupMeasures", tempMeasureGroupMeasures));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Measures", 32,  Language.WINCTRL_MdxEdtrCtrl_MeasuresDes));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Median", 32,  Language.WINCTRL_MdxEdtrCtrl_MedianDes,"Median", tempOrder));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("MEMBER", 36,  Language.WINCTRL_MdxEdtrCtrl_MEMBERDes)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Members", 32,  Language.WINCTRL_MdxEdtrCtrl_MembersDes,"Members", tempMembers));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("MemberToStr", 32,  Language.WINCTRL_MdxEdtrCtrl_MemberToStrDes,"MemberToStr", tempMemberAndNumericExpression));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Min", 32,  Language.WINCTRL_MdxEdtrCtrl_MtdDes,"Min", tempOrder));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Mtd", 32,  Language.WINCTRL_MdxEdtrCtrl_MtdDes,"Mtd", tempMemberAndNumericExpression));
            // NameToSet uses tempMembers, the same one-placeholder template as Members and Wtd.
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("NameToSet", 32,  Language.WINCTRL_MdxEdtrCtrl_NameToSetDes,"NameToSet", tempMembers));
            // NON EMPTY and NonEmpty are separate entries: the two-word keyword has no template,
            // while the function inserts the plain two-set template.
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("NON EMPTY", 32,  Language.WINCTRL_MdxEdtrCtrl_NON_EMPTYDes)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("NonEmpty", 32,  Language.WINCTRL_MdxEdtrCtrl_NonEmptyDes,"NonEmpty", tempTwoSets));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("NonEmptyCrossJoin", 32,  Language.WINCTRL_MdxEdtrCtrl_NonEmptyCrossJoinDes,"NonEmptyCrossJoin", tempTwoSetsCount));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("NOT", 34,  Language.WINCTRL_MdxEdtrCtrl_NOTDes)); 
          
            // The ON AXIS labels include the parentheses and the axis number as literal text, so
            // each axis is its own entry.
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("ON AXIS(0)", 36,  Language.WINCTRL_MdxEdtrCtrl_ON_AXIS_0Des)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("ON AXIS(1)", 36,  Language.WINCTRL_MdxEdtrCtrl_ON_AXIS_1Des));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("ON COLUMNS", 36,  Language.WINCTRL_MdxEdtrCtrl_ON_COLUMNSDes)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("ON ROWS", 36,  Language.WINCTRL_MdxEdtrCtrl_ON_ROWSDes)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("OpeningPeriod", 32,  Language.WINCTRL_MdxEdtrCtrl_OpeningPeriodDes,"OpeningPeriod", tempLevelExpression)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("OR", 34,  Language.WINCTRL_MdxEdtrCtrl_ORDes)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Order", 32,  Language.WINCTRL_MdxEdtrCtrl_OrderDes,"Order", tempOrder));
           
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("ParallelPeriod", 32,  Language.WINCTRL_MdxEdtrCtrl_ParallelPeriodDes,"ParallelPeriod", tempLevelAndIndeAnddMemberExpression));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("PeriodsToDate", 32,  Language.WINCTRL_MdxEdtrCtrl_PeriodsToDateDes,"PeriodsToDate", tempLevelAndMemberExpression));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Predict", 32,  Language.WINCTRL_MdxEdtrCtrl_PredictDes));
        
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Qtd", 32,  Language.WINCTRL_MdxEdtrCtrl_QtdDes,"Qtd", tempMemberAndNumericExpression));
           
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Rank", 32,  Language.WINCTRL_MdxEdtrCtrl_RankDes,"Rank", tempLevelAndSetAnddMemberExpression));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("RollupChildren", 32,  Language.WINCTRL_MdxEdtrCtrl_RollupChildrenDes,"RollupChildren",tempUnaryOperator));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Root", 32,  Language.WINCTRL_MdxEdtrCtrl_RootDes));

            // The bare SELECT keyword stays a plain entry without a template. The two skeleton
            // entries that follow have their own labels but pass SELECT as their first template
            // string.
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("SELECT", 36,  Language.WINCTRL_MdxEdtrCtrl_SELECTDes)); 
            // This skeleton is passed as three strings after the description: SELECT, the query
            // text and an empty string. The query text ends with the name captured in tempCube, so
            // a cube named Sales gives a template ending in [Sales], and one with no cube loaded
            // ends in [CUBE].
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("SELECT On 0", 33,  Language.WINCTRL_MdxEdtrCtrl_SELECT_On_0Des,"SELECT", "SELECT||NON EMPTY|{|   «SET_AXIS0»|}|ON AXIS(0)|FROM|   [" + tempCube+"]",""));
            // The two-axis skeleton repeats the NON EMPTY block twice, once for SET_AXIS0 on
            // AXIS(0) and once for SET_AXIS1 on AXIS(1), with a comma between them. It closes with
            // the same FROM clause and tempCube name as the one-axis version.
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("SELECT On 0, On 1", 33,
                Language.WINCTRL_MdxEdtrCtrl_SELECT_On_0_On_1Des, "SELECT",
                "SELECT||NON EMPTY|{|   «SET_AXIS0»|}|ON AXIS(0),||NON EMPTY|{|   «SET_AXIS1»|}|ON AXIS(1)|FROM|   [" +
                tempCube + "]", "")); 
            // These SELF, BEFORE and AFTER combinations share integer 34 with the BEFORE, AFTER
            // and BEFORE_AND_AFTER entries listed earlier.
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("SELF", 34,  Language.WINCTRL_MdxEdtrCtrl_SELFDes));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("SELF_AND_AFTER", 34,  Language.WINCTRL_MdxEdtrCtrl_SELF_AND_AFTERDes));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("SELF_AND_BEFORE", 34,  Language.WINCTRL_MdxEdtrCtrl_SELF_AND_BEFOREDes));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("SELF_AFTER_BEFORE", 34,  Language.WINCTRL_MdxEdtrCtrl_SELF_AFTER_BEFOREDes));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("SET", 36,  Language.WINCTRL_MdxEdtrCtrl_SETDes));
            // SetToArray reuses tempOrder rather than a template of its own.
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("SetToArray", 32,  Language.WINCTRL_MdxEdtrCtrl_SetToArrayDes,"SetToArray", tempOrder));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("SetToStr", 32,  Language.WINCTRL_MdxEdtrCtrl_SetToStrDes,"SetToStr", tempSetFunctionMem));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("SOLVE_ORDER", 34,  Language.WINCTRL_MdxEdtrCtrl_SOLVE_ORDERDes)); 
            // The four standard-deviation spellings each get an entry, all using
            // tempOrderOptional.
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Stddev", 32,  Language.WINCTRL_MdxEdtrCtrl_StddevDes,"Stddev", tempOrderOptional));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("StddevP", 32,  Language.WINCTRL_MdxEdtrCtrl_StddevPDes,"StddevP", tempOrderOptional));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Stdev", 32,  Language.WINCTRL_MdxEdtrCtrl_StdevDes,"Stdev", tempOrderOptional));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("StdevP", 32,  Language.WINCTRL_MdxEdtrCtrl_StdevPDes,"StdevP", tempOrderOptional));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("StripCalculatedMembers", 32, Language.WINCTRL_MdxEdtrCtrl_StripCalculatedMembersDes,"StripCalculatedMembers", tempSetFunctionMem));
            // The four StrTo entries each pair a specification placeholder with CONSTRAINED.
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("StrToMember", 32,  Language.WINCTRL_MdxEdtrCtrl_StrToMemberDes,"StrToMember", tempMembersOptional));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("StrToSet", 32,  Language.WINCTRL_MdxEdtrCtrl_StrToSetDes,"StrToSet", tempStrToSetOptional));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("StrToTuple", 32,  Language.WINCTRL_MdxEdtrCtrl_StrToTupleDes,"StrToTuple", tempStrToTupleOptional));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("StrToValue", 32,  Language.WINCTRL_MdxEdtrCtrl_StrToValueDes, "StrToValue", tempStrToValueOptional));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Subset", 32,  Language.WINCTRL_MdxEdtrCtrl_SubsetDes,"Subset", tempSubset));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Sum", 32,  Language.WINCTRL_MdxEdtrCtrl_SumDes,"Sum", tempSetFunctions2));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Tail", 32,  Language.WINCTRL_MdxEdtrCtrl_TailDes,"Tail", tempSetFunctions));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("THEN", 36,  Language.WINCTRL_MdxEdtrCtrl_THENDes)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("ToggleDrillState", 32,  Language.WINCTRL_MdxEdtrCtrl_ToggleDrillDtateDes,"ToggleDrillState", tempTwoSetsExtended));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("TopCount", 32,  Language.WINCTRL_MdxEdtrCtrl_TopCountDes,"TopCount", tempWithStatementCountExpression));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("TopPercent", 32, Language.WINCTRL_MdxEdtrCtrl_TopPercentDes,"TopPercent", tempWithStatementCountExpression));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("TopSum", 32,  Language.WINCTRL_MdxEdtrCtrl_TopSumDes,"TopSum", tempWithStatementCountExpression));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("TupleToStr", 32,  Language.WINCTRL_MdxEdtrCtrl_TupleToStrDes,"TupleToStr", tempTupleToStr));
           
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Union", 32, Language.WINCTRL_MdxEdtrCtrl_UnionDes,"Union", tempTwoSets));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Unorder", 32,  Language.WINCTRL_MdxEdtrCtrl_UnorderDes,"Unorder", tempSetFunctionMem));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("UserName", 32,  Language.WINCTRL_MdxEdtrCtrl_UserNameDes)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("ValidMeasure", 32,  Language.WINCTRL_MdxEdtrCtrl_ValidMeasureDes,"ValidMeasure", "(«TUPLE_EXPRESSION»)")); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("VALUE", 32,  Language.WINCTRL_MdxEdtrCtrl_VALUEDes));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Var", 32,  Language.WINCTRL_MdxEdtrCtrl_VarDes,"Var", tempOrderOptional));
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("VarP", 32,  Language.WINCTRL_MdxEdtrCtrl_VarPDes,"VarP", tempOrderOptional));
            // VisualTotals is the only entry that uses the pattern-text template.
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("VisualTotals", 32,  Language.WINCTRL_MdxEdtrCtrl_VisualTotalsDes,"VisualTotals", tempSetFunctionsPattern));
         
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("WHEN", 36,  Language.WINCTRL_MdxEdtrCtrl_WHENDes)); 
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("WHERE", 36,  Language.WINCTRL_MdxEdtrCtrl_WHEREDes)); 
            
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("WITH", 36,  Language.WINCTRL_MdxEdtrCtrl_WITHDes)); 
            // The WITH skeletons use \r\n line breaks instead of pipe characters. They pass the
            // skeleton as the first template string and an empty second one. This member version
            // leaves both the hierarchy unique name and the member name as placeholders.
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("WITH MEMBER", 33,  Language.WINCTRL_MdxEdtrCtrl_WITH_MEMBERDes,"MEMBER\r\n   «HIERARCHY_UNIQUE_NAME».[«MEMBER_NAME»]\r\nAS\r\n'\r\n   «MEMBER_EXPRESSION»\r\n'\r\n",""));
            // The measure version fixes the hierarchy to [Measures], so only the measure name and
            // its expression remain to fill in.
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("WITH MEASURE", 33,  Language.WINCTRL_MdxEdtrCtrl_WITH_MEASUREDes,"MEMBER\r\n   [Measures].[«MEASURE_NAME»]\r\nAS\r\n'\r\n   «MEASURE_EXPRESSION»\r\n'\r\n",""));
            // The set version brackets the set name and leaves the set expression as the only
            // other placeholder.
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("WITH SET", 33,  Language.WINCTRL_MdxEdtrCtrl_WITH_SETDes,"SET\r\n   [«SET_NAME»]\r\nAS\r\n'\r\n   «SET_EXPRESSION»\r\n'\r\n",""));
            // Wtd takes the single MEMBER_NAME template, whereas Mtd, Qtd and Ytd take the
            // member-plus-level template.
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Wtd", 32,  Language.WINCTRL_MdxEdtrCtrl_WtdDes,"Wtd", tempMembers));

            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("Ytd",32, Language.WINCTRL_MdxEdtrCtrl_YtdDes,"Ytd", tempMemberAndNumericExpression));


            // CPGO is added after Ytd, outside the alphabetical run, with integer 36 and no
            // template strings.
            editor.IntelliPrompt.MemberList.Add(new IntelliPromptMemberListItem("CPGO",36,  Language.WINCTRL_MdxEdtrCtrl_CPGODes)); 
         
        }
    }
}
