/*
 * Event-argument and exception types passed around the service engine. A notification carries any
 * decoded message object, a status change carries a ServiceEngineStatus, a network error carries a
 * text message, and the exception carries an error code with its own message.
 */
using System;


namespace RealPresenceContent.ServiceEngine
{
    public class ServiceEngineNotificationEventArgs : EventArgs
    {
        public ServiceEngineNotificationEventArgs(Object value)
        {
            this.xmlEvent = value;
        }
        public Object xmlEvent { get; private set; }

    }

    internal class ServiceEngineStatusEventArgs : EventArgs
    {
        public ServiceEngineStatusEventArgs(ServiceEngineStatus status)
        {
            this.Status = status;
        }

        public ServiceEngineStatus Status { get; private set; }
    }

    internal class NetworkErrorEventArgs : EventArgs
    {
        public NetworkErrorEventArgs(string message)
        {
            this.Message = message;
        }

        public String Message { get; private set; }
    }

    internal class ServiceEngineException : Exception
    {
        /// <summary>
        /// The message is stored only in ErrorMessage. The base Exception is built with no message,
        /// so Exception.Message keeps the default text supplied by the runtime.
        /// </summary>
        public ServiceEngineException(ServiceErrorCode errorCode, string message)
        {
            this.ErrorCode = errorCode;
            this.ErrorMessage = message;
        }
        
        public ServiceErrorCode ErrorCode { get; private set; }
        public String ErrorMessage { get; private set; }
    }
}
