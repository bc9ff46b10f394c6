using System;
using System.Runtime.Serialization;

namespace ErrorReportingService
{
  /// <summary>
  /// One error report: what failed, where and when. Sent to IErrorReporter.SetData.
  /// </summary>
  [DataContract]
  public class ErrorDetails
  {
    [DataMember]
    public string Product { get; set; }

    [DataMember]
    public string ProductVersion { get; set; }

    [DataMember]
    public string MachineName { get; set; }

    [DataMember]
    public string UserName { get; set; }

    [DataMember]
    public DateTime Time { get; set; }

    [DataMember]
    public string ExceptionType { get; set; }

    [DataMember]
    public string Message { get; set; }

    [DataMember]
    public string StackTrace { get; set; }
  }
}
