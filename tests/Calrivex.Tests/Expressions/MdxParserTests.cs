using System;
using System.Linq;
using Calrivex.Lib.Expressions;
using NUnit.Framework;

namespace Calrivex.Tests.Expressions
{
    [TestFixture]
    public partial class MdxParserTests
    {
        private static MDXDocumentExpression Load(string mdx)
        {
            var document = new MDXDocumentExpression();
            document.Load(mdx);
            return document;
        }

        [Test]
        public void SelectParsesIntoWithAxesFromAndWhere()
        {
            const string mdx = "WITH MEMBER [Measures].[Margin] AS [Measures].[Sales] - [Measures].[Cost]\r\n" +
                "SELECT NON EMPTY {[Measures].[Sales], [Measures].[Margin]} ON COLUMNS,\r\n" +
                "NON EMPTY [Product].[Category].Members ON ROWS\r\n" +
                "FROM [Sales]\r\nWHERE ([Time].[2010])";

            MDXDocumentExpression document = Load(mdx);

            Assert.That(document.DocumentRuleSet.Messages, Is.Empty);
            Assert.That(document.Value, Is.EqualTo(mdx));
            Assert.That(document.DocumentType, Is.EqualTo(MDXDocumentExpression.TypeEnum.Select));

            WithMemberExpression member = document.WithExpression.Members["Margin"];
            Assert.That(member.NameExpression.Value.Trim(), Is.EqualTo("[Measures].[Margin]"));
            Assert.That(((VirtualFunctionExpression)member.FormulaExpression).FunctionName, Is.EqualTo("except"));

            AxesExpressions axes = document.SelectExpression.Axes;
            Assert.That(axes.Count, Is.EqualTo(2));
            Assert.That(axes[0].IsNonEmpty && axes[1].IsNonEmpty, Is.True);
            Assert.That(axes[0].AxisIndex, Is.EqualTo(0));
            Assert.That(axes[0].Axis.Value, Is.EqualTo("{[Measures].[Sales], [Measures].[Margin]}"));
            Assert.That(axes[1].AxisIndex, Is.EqualTo(1));
            Assert.That(axes[1].Axis.Value.Trim(), Is.EqualTo("[Product].[Category].Members"));

            Assert.That(document.FromExpression.ContextExpression.Value, Is.EqualTo("[Sales]"));
            Assert.That(document.WhereExpression.SlicerSpecification.Value, Is.EqualTo("([Time].[2010])"));
        }

        [TestCase("SELECT {[a]} ON 0", typeof(ErrorExpressionIsMissing), 18, TestName = "Missing FROM")]
        [TestCase("SELECT {[a]} ON 0, FROM [c]", typeof(ErrorExpressionIsMissing), 20, TestName = "Comma without a following axis")]
        [TestCase("SELECT {[a]} ON 0, {[b]} ON 2 FROM [c]", typeof(ErrorAxisGap), 18, TestName = "Gap between axes")]
        [TestCase("SELECT {[a]} ON 0 FROM [c] WHERE [x] [y]", typeof(ErrorInvalidExpression), 38, TestName = "Surplus argument")]
        [TestCase("SELECT {[a]}} ON 0 FROM [c]", typeof(ErrorSequenceEndWithoutSequenceStart), 13, TestName = "Closing bracket without opening")]
        [TestCase("SELECT {[a] ON 0 FROM [c]", typeof(ErrorUnclosedSequence), 7, TestName = "Unclosed bracket (at the bracket)")]
        [TestCase("SELECT {[a]} ON 0 FROM [c", typeof(ErrorUnclosedSequence), 25, TestName = "Unclosed identifier")]
        [TestCase("SELECT {[a]} ON 0 FROM [c] WHERE # ", typeof(ErrorInvalidCharacter), 34, TestName = "Unknown character (the tokenizer counts from 1)")]
        [TestCase("WITH MEMBER [Measures].[A] AS 1 MEMBER [Measures].[A] AS 2 SELECT {[a]} ON 0 FROM [c]", typeof(ErrorDuplicateName), 39, TestName = "Member defined twice")]
        public void RuleViolationIsReportedWhereItOccurs(string mdx, Type errorType, int charIndex)
        {
            ParserMessage error = Load(mdx).DocumentRuleSet.Errors.First();

            Assert.That(error, Is.TypeOf(errorType));
            Assert.That(error.CharIndex, Is.EqualTo(charIndex));
        }

        [Test]
        public void NameSharedByMemberAndSetIsOnlyAWarning()
        {
            MDXDocumentExpression document = Load("WITH MEMBER [Measures].[A] AS 1 SET [A] AS {[b]} SELECT {[a]} ON 0 FROM [c]");

            Assert.That(document.DocumentRuleSet.Errors, Is.Empty);
            Assert.That(document.DocumentRuleSet.Warnings.Single(), Is.TypeOf<WarningDuplicateName>());
        }

        [Test]
        public void OperatorsBecomeFunctionsInOrderOfPrecedence()
        {
            MDXDocumentExpression document = Load(
                "WITH MEMBER [Measures].[A] AS [Measures].[B] - [Measures].[C] * -2 - 1, FORMAT_STRING = \"0.0\" " +
                "SELECT {[Date].[Year].&[2010]} ON 0 FROM [c] WHERE [x] = 1 AND NOT [y] = 2");
            Assert.That(document.DocumentRuleSet.Messages, Is.Empty);

            // (([B] - ([C] * (-2))) - 1)
            var formula = (VirtualFunctionExpression)document.WithExpression.Members["A"].FormulaExpression;
            Assert.That(formula.FunctionName, Is.EqualTo("except"));
            Assert.That(formula.Operand2.Value, Is.EqualTo("1"));
            var difference = (VirtualFunctionExpression)formula.Operand1;
            Assert.That(difference.FunctionName, Is.EqualTo("except"));
            var product = (VirtualFunctionExpression)difference.Operand2;
            Assert.That(product.FunctionName, Is.EqualTo("multiplication"));
            Assert.That(product.Arguments.Last().Value, Is.EqualTo("-2"));

            var slicer = (VirtualFunctionExpression)document.WhereExpression.SlicerSpecification;
            Assert.That(slicer.FunctionName, Is.EqualTo("conjunction"));
            Assert.That(((VirtualFunctionExpression)slicer.Operand1).Value.Trim(), Is.EqualTo("[x] = 1"));
            Assert.That(((VirtualFunctionExpression)slicer.Operand2).FunctionName, Is.EqualTo("negation"));

            var member = (MemberExpression)((FunctionExpression)document.SelectExpression.Axes[0].Axis).FunctionArguments[0];
            Assert.That(member.Words.Count, Is.EqualTo(3));
            Assert.That(member.Words[2].Value, Is.EqualTo("&[2010]"));
        }

        [Test]
        public void CompiledDocumentReplacesParametersByTheirValues()
        {
            var cpmdx = new CPMDX();
            cpmdx.Load("CP_MDX @Cube AS STRING = [Sales], @Set AS SET = {[Measures].[X]} AS SELECT @Set ON 0 FROM @Cube");

            Assert.That(cpmdx.DocumentRuleSet.Messages, Is.Empty);
            Assert.That(cpmdx.Parameters.Count, Is.EqualTo(2));
            Assert.That(cpmdx.CompiledDocument.Value, Is.EqualTo("SELECT {[Measures].[X]} ON 0 FROM [Sales]"));
            Assert.That(cpmdx.Document.Value, Is.EqualTo("SELECT @Set ON 0 FROM @Cube"));
        }
    }
}
