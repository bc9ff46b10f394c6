using System;
using System.IO;
using Calrivex.Lib.CP3;
using Calrivex.Lib.Olap;
using NUnit.Framework;

namespace Calrivex.Tests.Services
{
    public partial class LegacyFormatTests
    {
        /// <summary>
        /// A sample document with one piece of its text replaced, handed to a loader as a file.
        /// </summary>
        static T LoadChangedSample<T>(string sample, string oldText, string newText, Func<string, T> load)
        {
            string text = File.ReadAllText(DataFile(sample));
            Assert.That(text, Does.Contain(oldText));
            string path = Path.Combine(Path.GetTempPath(), "calrivex-" + Guid.NewGuid() + Path.GetExtension(sample));
            File.WriteAllText(path, text.Replace(oldText, newText));
            try
            {
                return load(path);
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// The changed sample dynamic document loaded as the program loads a CubePlayer file.
        /// </summary>
        static Report LoadVariant(string oldText, string newText)
        {
            return LoadChangedSample("Sales.dyndoc-cfg", oldText, newText, path =>
            {
                var docs = new CP2FormatLoader().Convert(path);
                Assert.That(docs.Count, Is.EqualTo(1));
                return (Report)docs[0];
            });
        }

        /// <summary>
        /// A report on an Essbase server connects to the server its DATA SOURCE names.
        /// </summary>
        [Test]
        public void EssbaseDocumentConnectsToTheServerOfItsDataSource()
        {
            Report r = LoadVariant("<Server name=\"127.0.0.1\" />",
                "<Server name=\"ESSBASE:Provider=Essbase;Data Source=https://essbase1.local/aps\" />");

            var cd = (SoapConnectionData)r.Query.Connection.ConnectionData;
            Assert.That(cd.ServerName, Is.EqualTo("essbase1.local/aps"));
            Assert.That(cd.Uri, Is.EqualTo("https://essbase1.local/aps"));
        }

        /// <summary>
        /// A chart header title holding a colon is loaded whole.
        /// </summary>
        [Test]
        public void GraphTitleWithAColonIsLoadedWhole()
        {
            Report r = LoadVariant("Title:Sales by country;", "Title:Sales: 2020;");

            Assert.That(r.GraphSettings.HeaderTitle.Text, Is.EqualTo("Sales: 2020"));
        }
    }
}
