using System.Reflection;
using System.Runtime.InteropServices;

// What the About window shows of the program.
[assembly: AssemblyTitle("Business Insights 2")]
[assembly: AssemblyDescription("Analysis Center")]
[assembly: AssemblyCompany("Calrivex")]
[assembly: AssemblyProduct("Business Insights 2")]
[assembly: AssemblyCopyright("Copyright © Calrivex")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
