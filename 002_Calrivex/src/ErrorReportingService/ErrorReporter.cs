using System;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;

namespace ErrorReportingService
{
  /// <summary>
  /// The error reporting service (ErrorReportingService.ErrorReporter.svc): keeps every report it
  /// receives in the error log of its log folder.
  /// </summary>
  public partial class ErrorReporter : IErrorReporter
  {
    private static readonly object logLock = new object();

    /// <summary>
    /// Folder of the error log; the "logs" folder beside the service by default.
    /// </summary>
    public static string LogFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs");

    public static string LogFile
    {
      get { return Path.Combine(LogFolder, "ErrorReports.log"); }
    }

    public bool SetData(ErrorDetails ed)
    {
      if (ed == null)
        return false;

      try
      {
        StringBuilder sb = new StringBuilder();
        using (XmlWriter w = XmlWriter.Create(sb, new XmlWriterSettings { OmitXmlDeclaration = true }))
          new DataContractSerializer(typeof(ErrorDetails)).WriteObject(w, ed);

        lock (logLock)
        {
          Directory.CreateDirectory(LogFolder);
          File.AppendAllText(LogFile, sb.ToString() + Environment.NewLine);
        }
        return true;
      }
      catch (IOException)
      {
        return false;
      }
      catch (UnauthorizedAccessException)
      {
        return false;
      }
    }
  }
}
