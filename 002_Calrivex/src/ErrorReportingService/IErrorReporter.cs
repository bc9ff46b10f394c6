/*
 * WCF service contract with one operation that submits error details.
 */
using System.ServiceModel;

namespace ErrorReportingService
{
  [ServiceContract]
  public interface IErrorReporter
  {
    [OperationContract]
    bool SetData(ErrorDetails ed);
  }
}
