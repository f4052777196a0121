/*
 * Converts between ErrorTypeEnum and the upper-case texts ERROR and WARNING. Parsing ignores case,
 * so these texts parse back to Error and Warning.
 */
using System;
using Galvelin.Common.Extensions;

namespace Galvelin.Connect.Services
{
    public static class ErrorTypeEnumExtensions
    {
        #region Private Members
        private const string WARNING = "WARNING";
        private const string ERROR = "ERROR";
        #endregion

        #region Public Members
        /// <summary>
        /// The fallback here is Unknown rather than None. Null, unparsable text and numbers that
        /// name no member all give Unknown.
        /// </summary>
        public static ErrorTypeEnum ToErrorType(this string s)
        {
            if(s == null)
            {
                return ErrorTypeEnum.Unknown;
            }

            ErrorTypeEnum result;
            if(!Enum.TryParse(s, true, out result))
            {
                return ErrorTypeEnum.Unknown;
            }

            if (!Enum.IsDefined(typeof (ErrorTypeEnum), result))
            {
                return ErrorTypeEnum.Unknown;
            }

            return result;
        }

        public static string ToErrorTypeAsString(this ErrorTypeEnum errorType)
        {
            switch(errorType)
            {
            	case ErrorTypeEnum.Error:
            	    return ERROR;
                case ErrorTypeEnum.Warning:
                    return WARNING;
            }
            // Unknown and other values give null.
            return null;
        }
        #endregion
    }
}
