using ErrorReportingService;

namespace Calrivex.ErrorReporterService
{
  [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
  [System.ServiceModel.ServiceContract(ConfigurationName = "ErrorReporterService.IErrorReporter")]
  public interface IErrorReporter
  {
    [System.ServiceModel.OperationContract(Action = "http://tempuri.org/IErrorReporter/SetData", ReplyAction = "http://tempuri.org/IErrorReporter/SetDataResponse")]
    bool SetData(ErrorDetails ed);
  }
}
