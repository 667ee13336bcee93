/*
 * Base result for web responses. It starts with no error and the General type.
 */
using System.Web;

namespace IXLAVO.Integriti.WebInterface.Models
{
    public class MdlBaseResult
    {
        public enum ErrorTypes
        {
            General = 0,
            UnAuthenticated = 1,
            Permission = 2,
            NotFound = 3
        }

        public MdlBaseResult()
        {
            HasError = false;
            ErrorType = ErrorTypes.General;
        }

        public bool HasError { get; set; }

        public ErrorTypes ErrorType { get; set; }

        public string Message { get; set; }

        public string ErrorMessage { get; set; }

        /// <summary>
        /// All four public setters go through here, so HasError, ErrorType and ErrorMessage always
        /// change together. A later call overwrites an earlier one, and Message is left untouched.
        /// </summary>
        private void SetErrorMessage(ErrorTypes errorType, string msg)
        {
            HasError = true;
            ErrorType = errorType;
            this.ErrorMessage = msg;
        }

        public void SetGeneralErrorMessage(string msg)
        {
            SetErrorMessage(ErrorTypes.General, msg);
        }

        public void SetPermissionErrorMessage(string msg)
        {
            SetErrorMessage(ErrorTypes.Permission, msg);
        }

        public void SetNotFoundErrorMessage(string msg)
        {
            SetErrorMessage(ErrorTypes.NotFound, msg);
        }

        public void SetUnAtuthenticatedErrorMessage(string msg)
        {
            SetErrorMessage(ErrorTypes.UnAuthenticated, msg);
        }
    }
}
