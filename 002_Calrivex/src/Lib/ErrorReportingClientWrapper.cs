using System;
using System.IO;
using System.ServiceModel;
using System.Threading.Tasks;
using ErrorReportingService;

namespace ErrorReportingClientWrapper
{
    /// <summary>
    /// Client side of error reporting: every exception is appended to the error log in the log
    /// folder, and sent to the error reporting service (ErrorReportingService.ErrorReporter.svc)
    /// when sending is on and an address is given.
    /// </summary>
    public class ErrorReporter
    {
        private static readonly object logLock = new object();
        private readonly string logFolder;

        public ErrorReporter(string logFolder)
        {
            this.logFolder = logFolder;
        }

        private string LogFile
        {
            get { return Path.Combine(logFolder, "Errors.log"); }
        }

        /// <summary>
        /// Writes the report to the log at once and sends it in the background; a report that
        /// cannot be sent is noted in the log.
        /// </summary>
        public Task StoreExceptionDataAsync(Exception ex, string product, string uri, bool sendToServer)
        {
            ErrorDetails ed = new ErrorDetails
            {
                Product = product,
                ProductVersion = typeof(ErrorReporter).Assembly.GetName().Version.ToString(),
                MachineName = Environment.MachineName,
                UserName = Environment.UserName,
                Time = DateTime.Now,
                ExceptionType = ex.GetType().FullName,
                Message = ex.Message,
                StackTrace = ex.StackTrace
            };
            Write(string.Format("{0:s} {1} {2} {3}: {4}\r\n{5}", ed.Time, ed.Product, ed.MachineName, ed.ExceptionType, ed.Message, ed.StackTrace));

            if (!sendToServer || string.IsNullOrEmpty(uri))
                return Task.FromResult(false);

            return Task.Run(() =>
            {
                try
                {
                    var factory = new ChannelFactory<Calrivex.ErrorReporterService.IErrorReporter>(new BasicHttpBinding(), new EndpointAddress(uri));
                    try
                    {
                        factory.CreateChannel().SetData(ed);
                        factory.Close();
                    }
                    catch
                    {
                        factory.Abort();
                        throw;
                    }
                }
                catch (Exception sendEx)
                {
                    Write(string.Format("{0:s} the report could not be sent to {1}: {2}", DateTime.Now, uri, sendEx.Message));
                }
            });
        }

        private void Write(string text)
        {
            try
            {
                lock (logLock)
                {
                    Directory.CreateDirectory(logFolder);
                    File.AppendAllText(LogFile, text + Environment.NewLine);
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }
}
