// Stand-in for the client program's error handling: error codes with default messages, the base
// exception, and the value helpers its add-ins use.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace BrariVan.Framework.ErrorHandling
{
    /// <summary>
    /// Marks an error code field with the message shown when the code is raised.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class DefaultErrorMessageAttribute : Attribute
    {
        public DefaultErrorMessageAttribute(string message)
        {
            Message = message;
        }

        public string Message { get; private set; }
    }

    /// <summary>
    /// An error code; its default message is the [DefaultErrorMessage] of the static field holding it.
    /// </summary>
    public class ErrorCode
    {
        protected ErrorCode(string code)
        {
            Code = code;
        }

        public string Code { get; private set; }

        public string DefaultMessage
        {
            get
            {
                FieldInfo holder = GetType().GetFields(BindingFlags.Public | BindingFlags.Static)
                    .FirstOrDefault(f => ReferenceEquals(f.GetValue(null), this));
                DefaultErrorMessageAttribute attribute = holder == null ? null
                    : (DefaultErrorMessageAttribute)Attribute.GetCustomAttribute(holder, typeof(DefaultErrorMessageAttribute));
                return attribute == null ? Code : attribute.Message;
            }
        }

        public override string ToString()
        {
            return Code;
        }
    }

    /// <summary>
    /// An exception carrying an error code and the values its message is formatted with.
    /// </summary>
    [Serializable]
    public class BaseException : Exception
    {
        public BaseException() { }

        public BaseException(ErrorCode code, params object[] parameters)
            : this(null, code, parameters) { }

        public BaseException(Exception wrappedException, ErrorCode code, params object[] parameters)
            : base(Format(code, parameters), wrappedException)
        {
            ErrorCode = code;
        }

        public BaseException(Exception wrappedException)
            : base(wrappedException.Message, wrappedException) { }

        protected BaseException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }

        public ErrorCode ErrorCode { get; private set; }

        private static string Format(ErrorCode code, object[] parameters)
        {
            string message = code == null ? "An error occurred." : code.DefaultMessage;
            return parameters == null || parameters.Length == 0 ? message : string.Format(message, parameters);
        }
    }
}

namespace BrariVan.Utility.Common
{
    /// <summary>
    /// Value checks.
    /// </summary>
    public static class ValueUtility
    {
        public static bool IsEmptyOrNullString(string value)
        {
            return string.IsNullOrEmpty(value);
        }
    }
}
