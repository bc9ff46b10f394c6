using System.Globalization;
using System.Linq;
using System.Threading;
using Calrivex.Lib;
using Calrivex.Lib.Compatibility;
using Calrivex.Lib.Compatibility.CubePlayer;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Olap.Mdx.Parameters;
using Calrivex.Meta.Document;
using Calrivex.Meta.Presentation;
using NUnit.Framework;

namespace Calrivex.Tests.Services
{
    public partial class LegacyFormatTests
    {
        static AnalysisDocument LoadChangedSales(string oldText, string newText)
        {
            return LoadChangedSample("Sales.dyndoc-cfg", oldText, newText, path => (AnalysisDocument)new CubePlayerReportLoader().LoadDocumentFromFile(path).Single());
        }

        [Test]
        public void FractionalBoldFontOfDynamicDocumentIsKept()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            try
            {
                AnalysisDocument a = LoadChangedSales(
                    "<TableRowHeaderStyle><![CDATA[Font:Tahoma,8pt,style=Bold;",
                    "<TableRowHeaderStyle><![CDATA[Font:Tahoma,8.25pt,style=Bold;");

                SimpleFont font = ((TablePartStyle)a.GetTableStyle(TablePartEnum.RowHeader)).Font;
                Assert.That(font.FontSize, Is.EqualTo(8.25).Within(0.001));
                Assert.That(font.FontWeight, Is.EqualTo("Bold"));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Test]
        public void ParametersWithPlainDescriptionOrUnknownParentAreLoaded()
        {
            AnalysisDocument a = LoadChangedSales("  </QueryEditor>",
                "    <QueryParameters>\n" +
                Parameter("Year", "Year of sale") +
                Parameter("Month", "Month of sale|linked_to=Quarter") +
                "    </QueryParameters>\n  </QueryEditor>");

            MetaQueryParameter[] parameters = a.Meta.Settings.DocumentQuery.QueryParameters.ToArray();
            Assert.That(parameters.Select(p => p.Name), Is.EqualTo(new[] { "Year", "Month" }));
            Assert.That(parameters.Select(p => p.Description), Is.EqualTo(new[] { "Year of sale", "Month of sale" }));
            Assert.That(parameters[1].ParentParameterName, Is.EqualTo("Quarter"));
        }

        /// <summary>
        /// A parameter saved without StartingPosition loads with no starting position, both as an
        /// analysis and as a report.
        /// </summary>
        [Test]
        public void ParameterWithoutStartingPositionIsLoaded()
        {
            string parameters = "    <QueryParameters>\n" +
                Parameter("Year", "Year of sale").Replace("<Property name=\"StartingPosition\" value=\"0\" />", "<Property name=\"AllowExtendedLevelMember\" value=\"false\" />") +
                "    </QueryParameters>\n  </QueryEditor>";
            AnalysisDocument a = LoadChangedSales("  </QueryEditor>", parameters);

            MetaQueryParameter parameter = a.Meta.Settings.DocumentQuery.QueryParameters.Single();
            Assert.That(parameter.Name, Is.EqualTo("Year"));
            Assert.That(parameter.StartingPosition, Is.EqualTo(0));

            Report r = LoadChangedSample("Sales.dyndoc-cfg", "  </QueryEditor>", parameters, path => (Report)new CP2FormatLoader().Convert(path).Single());
            Assert.That(r.QueryCommand.Parameters.Cast<QueryParameter>().Single().StartingPosition, Is.EqualTo(0));
        }

        static string Parameter(string name, string description)
        {
            return "      <QueryParameter><Properties>" +
                "<Property name=\"Name\" value=\"" + name + "\" />" +
                "<Property name=\"DefaultValue\" value=\"[Date].[" + name + "].DefaultMember\" />" +
                "<Property name=\"StartingPosition\" value=\"0\" />" +
                "<Property name=\"Type\" value=\"MdxParameterString\" />" +
                "<Property name=\"ItemType\" value=\"MdxParameterItemStringExpression\" />" +
                "<Property name=\"ItemSubstitutionMode\" value=\"MdxParameterSubstituteSingle\" />" +
                "<Property name=\"Description\" value=\"" + description + "\" />" +
                "</Properties></QueryParameter>\n";
        }
    }
}
