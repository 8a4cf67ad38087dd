using System;
using ZeusPOSDisplay.Properties;

namespace ZeusPOS.Helpers
{
    public static class ErrorHelper
    {
        /// <summary>
        /// The message to show for an error: Firebird's network and foreign key errors get the
        /// program's own words, anything else its message and that of its inner exception.
        /// </summary>
        public static string ErrorMessage(Exception ex)
        {
            if (ex.Message.Contains("Unable to complete network request"))
            {
                return Resources.ErrorMsgNetworkRequest;
            }
            if (ex.Message.Contains("violation of FOREIGN KEY constraint"))
            {
                return Resources.ErrorMsgViolationOfFOREIGNKEYconstraint;
            }
            return ex.InnerException == null ? ex.Message : ex.Message + " ; " + ex.InnerException.Message;
        }
    }
}
