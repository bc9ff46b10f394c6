using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Calrivex.Lib
{
    /// <summary>
    /// Placeholder for various routine classes
    /// </summary>
    public sealed class Utility
    {
        public delegate void ShowExceptionMessageDelegate(Exception ex, System.Windows.Interop.IWin32Window owner);

        /// <summary>
        /// Returns concatenation of exception messages (including messages of inner exceptions).
        /// </summary>
        /// <param name="ex">The exception to be processed</param>
        /// <param name="includeStackTrace">If true includes the stack trace into concatenated message. 
        /// Without stack trace diagnostic info (inner exception chain, exception type, etc) is not included in the message</param>
        /// <returns>Returns formatted exception message including message of inner exception. Returns String.Empty when ex parameter is null</returns>
        public static string EMSG(Exception ex, bool includeStackTrace)
        {
            if (includeStackTrace)
                return EMSG(ex);
            else
            {
                string exceptionMessage = String.Empty;
                Exception currentException = ex;
                while (currentException != null)
                {
                    exceptionMessage += currentException.Message + "\r\n";
                    currentException = currentException.InnerException;
                }
                return exceptionMessage;
            }
        }

        /// <summary>
        /// Returns concatenation of exception messages including messages of inner exception(s), type of exception and stack trace
        /// </summary>
        /// <param name="ex">Exception which information should be returned</param>
        /// <returns>Description of exception including message, type and stack information. In case ex parameter is null message which describes that situation is returned.</returns>
        public static string EMSG(Exception ex)
        {
            if (ex == null)
                return "Exception is null - no additional information available";
            else
            {
                string innerException = ex.InnerException != null ? "\r\n" + ex.InnerException.Message : String.Empty;
                string messageFormat = "{0}{3}\r\n\r\nDiagnostic information:\r\nType: {1}\r\nStack:\r\n{2}";
                var message = String.Format(messageFormat,
                    ex.Message,
                    ex.GetType().FullName,
                    ex.StackTrace,
                    innerException);
                if (ex.InnerException != null)
                    message += string.Format("\r\n\r\nInner exception:\r\n{0}", EMSG(ex.InnerException));
                return message;
            }
        }

        /// <summary>
        /// Standard exception handling routine. Displays dialog containing help on how to report problem to support team
        /// </summary>
        /// <param name="ex">Exception to be handled</param>
        /// <param name="reThrowOnNotifivationFailed">Specifies whether handling routine should throw another exception if 
        /// the exception notification fails
        /// </param>
        public static void E(Exception ex, bool reThrowOnNotifivationFailed = true)
        {
            if (RENDARA.IsInitialzed)
            {
                RENDARA.DispatchException(ex, reThrowOnNotifivationFailed);
            }
            else
            {
                MessageBox.Show(ex.Message);
            }
            Log("UNKNOWN", ex); 
        }

        /// <summary>
        /// Returns center location of the control that should be displayed relative to another control
        /// </summary>
        /// <param name="owner">The control over which center control will be displayed</param>
        /// <param name="ctrlToShow">The center control which should be displayed</param>
        /// <returns>Returns point that should be assigned to center control's Location property</returns>
        public static System.Drawing.Point GetCenterLocation(Control owner, Control ctrlToShow)
        {
            System.Drawing.Rectangle ownerBounds = owner.DisplayRectangle;
            int halfWidth = ctrlToShow.Width / 2;
            int halfHeight = ctrlToShow.Height / 2;
            var ownerLocaiton = new System.Drawing.Point(
                ownerBounds.Left + ownerBounds.Width / 2 - halfWidth,
                ownerBounds.Top + ownerBounds.Height / 2 - halfHeight
                );
            ownerLocaiton = owner.PointToScreen(ownerLocaiton);
            return ownerLocaiton;
        }

        public static string RexEscape(object o){
            string result;
            if (o == null)
                result = "";
            else
                result = o.ToString().Replace("\\", "\\\\").Replace(".", "\\.");

            return result;
        }

		public static string GetUniqueFilename(string fn){
			int i=0;
			string temp="";
			if (File.Exists(fn)){
				System.IO.FileInfo f=new System.IO.FileInfo(fn);
				if (!string.IsNullOrEmpty(f.Extension)){
					temp=f.FullName.Substring(0, f.FullName.LastIndexOf('.'));
				} else {
					temp=f.FullName;
				}
				while(File.Exists(fn)){
					i++;
					fn=string.Format("{0} ({1}){2}", temp, i.ToString(), f.Extension);
				}
				
			}
			return fn;
		}

		public static List<string> FindFiles(string dir, string mask){
			List<string> list=new List<string>();
			try {
				foreach(string x in Directory.GetFiles(dir, mask))
					list.Add(x);
				foreach(string s in Directory.GetDirectories(dir)){
					list.AddRange(FindFiles(s,mask));
				}
			}
			catch(Exception ex) {
				E(ex);
			}
			return list;
		}

		public static string GetNetworkPath(string machineName,string directory) {
			return string.Format(@"\\{0}\{1}",machineName, directory.Replace(":","$"));
		}

		public static void Log(string subsystem, Exception ex) {
			string subject=EMSG(ex);
			string body=String.Format("----------\r\nEXCEPTION:\r\n{0}\r\n----------\r\n",subject);
			Log(subsystem+":\r\n"+body);
		}

		public static void Debug(object instance, string s, params object[] args) {
			Log(string.Format("{0}#{1}: ",instance.GetType().Name,instance.GetHashCode())+s, args);
		}

		public static void Log(string s,params object[] args) {
#if DEBUG
			if (System.Diagnostics.Debugger.IsAttached) {
				if (args==null || args.Length==0)
					System.Diagnostics.Debug.Print(s);
				else
					System.Diagnostics.Debug.Print(s, args);
			}
#endif
		}
    }
}
