/*
 * Renders each log4net event as one XML log element with timestamp and thread attributes. When the
 * event's message is a DebugInvocationInfo, it writes the interface and target types, the method
 * name, the named arguments, and any result or exception. Any other message gets the caller's
 * class and method from the event's location information, and its text goes in a Message element.
 * Values are turned into text by the current ObjectSerializer.
 */
using log4net.Core;
using log4net.Layout;
using System;
using System.Linq;
using System.Reflection;
using System.Xml;
using GALVENO.Services.Logging;

namespace SolnoTix.TerminalModule.Business.Services.DiagnosticsMode.Interception
{
    public class DebugPatternLayout : XmlLayoutBase
    {
        protected override void FormatXml(XmlWriter writer, LoggingEvent loggingEvent)
        {
            writer.WriteStartElement("log");

            WriteGeneralInformation(writer, loggingEvent);

            // All attributes are written before any child element, because XmlWriter cannot add
            // attributes to an element once its content has started; both branches keep that
            // order.
            if (!(loggingEvent.MessageObject is DebugInvocationInfo info))
            {
                writer.WriteAttributeString("classtype", loggingEvent.LocationInformation.ClassName);
                writer.WriteAttributeString("method", loggingEvent.LocationInformation.MethodName);
                writer.WriteElementString("Message", loggingEvent.MessageObject.ToString());
            }
            else
            {
                WriteMethodInvocation(writer, info);
            }

            writer.WriteEndElement();
        }

        private static void WriteMethodInvocation(XmlWriter writer, DebugInvocationInfo info)
        {
            var methodInfo = info.MethodInfo;
            WriteMethodInfo(writer, methodInfo, info.TargetType);
            WriteArguments(writer, info.Arguments, methodInfo);
            // A null result or a null exception writes no element at all.
            if (info.Result != null)
            {
                WriteResult(writer, info.Result);
            }
            if (info.Exception != null)
            {
                WriteException(writer, info.Exception);
            }
        }

        private static void WriteResult(XmlWriter writer, object result)
        {
            writer.WriteStartElement("result");
            if (result != null)
            {
                WriteValue(writer, result);
            }
            writer.WriteEndElement();
        }

        private static void WriteArguments(XmlWriter writer, object[] arguments, MethodInfo methodInfo)
        {
            writer.WriteStartElement("arguments");
            var parameterNames = methodInfo.GetParameters().Select(x => x.Name).ToArray();
            // Names are matched to arguments by position, so argument i gets the i-th declared
            // parameter name; a null argument yields an element that carries only its name.
            for (var counter = 0; counter < arguments.Length; counter++)
            {
                var argument = arguments[counter];
                writer.WriteStartElement("argument");
                writer.WriteAttributeString("name", parameterNames[counter]);
                if (argument != null)
                {
                    WriteValue(writer, argument);
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        private static void WriteValue(XmlWriter writer, object value)
        {
            var type = value.GetType();

            // The type attribute holds the short type name without the namespace; with no current
            // serializer, the element text is empty.
            writer.WriteAttributeString("type", type.Name);
            writer.WriteString(ObjectSerializer.Current?.Serialize(value) ?? string.Empty);
        }

        private static void WriteGeneralInformation(XmlWriter writer, LoggingEvent loggingEvent)
        {
            // Month first, 24-hour time, with milliseconds.
            writer.WriteAttributeString("timestamp", loggingEvent.TimeStamp.ToString("MM/dd/yyyy HH:mm:ss.fff"));
            writer.WriteAttributeString("thread", loggingEvent.ThreadName);
        }

        private static void WriteException(XmlWriter writer, Exception exception)
        {
            writer.WriteStartElement("exception");
            // The exception text, stack trace included, goes in a CDATA section so that its
            // characters are not escaped.
            writer.WriteCData(exception.ToString());
            writer.WriteEndElement();
        }

        private static void WriteMethodInfo(XmlWriter writer, MethodInfo info, Type targetType)
        {
            writer.WriteAttributeString("interfacetype", info.DeclaringType != null ? GetTypeFullName(info.DeclaringType) : string.Empty);
            writer.WriteAttributeString("classtype", targetType != null ? GetTypeFullName(targetType) : string.Empty);
            writer.WriteAttributeString("method", info.Name);
        }

        private static string GetTypeFullName(Type type)
        {
            return $"{type.Assembly.GetName().Name}, {type.FullName}";
        }
    }
}
