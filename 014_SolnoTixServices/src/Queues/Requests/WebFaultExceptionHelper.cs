/*
 * Extension methods that turn a failed service call into an ErrorDTO. GetFault reads the JSON body
 * of the HTTP response behind a security or protocol exception into the requested fault type.
 * ToErrorDTO falls back to an ErrorDTO that just wraps the exception when no fault can be read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Security;
using System.Runtime.Serialization.Json;
using SolnoTix.Services.DataObjects;

namespace SolnoTix.Services.Queues.Requests
{
    public static class WebFaultExceptionHelper
    {
        private static readonly IDictionary<Type, DataContractJsonSerializer> CachedSerializers = new Dictionary<Type, DataContractJsonSerializer>();

        public static TServiceFault GetFault<TServiceFault>(this Exception exception) where TServiceFault : class
        {
            if (exception == null)
            {
                throw new ArgumentNullException("exception");
            }

            // Other exception types carry no readable fault here, so null is returned.
            if (!(exception is MessageSecurityException || exception is ProtocolException))
            {
                return default(TServiceFault);
            }

            // The body is only reachable when the inner exception is a WebException; otherwise the
            // stream is null.
            Stream responseStream = (exception.InnerException as WebException)?.Response.GetResponseStream();
            if (responseStream == null)
            {
                return default(TServiceFault);
            }

            return (TServiceFault)GetSerializer(typeof(TServiceFault)).ReadObject(responseStream);
        }

        public static ErrorDTO ToErrorDTO(this Exception exception)
        {
            ErrorDTO errorDTO;
            try
            {
                errorDTO = exception.GetFault<ErrorDTO>();
            }
            catch (Exception)
            {
                // Any failure while reading or parsing the body yields the wrapping ErrorDTO
                // instead of an exception.
                errorDTO = new ErrorDTO { Exception = exception };
            }

            return errorDTO ?? new ErrorDTO { Exception = exception };
        }

        private static DataContractJsonSerializer GetSerializer(Type classSpecificSerializer)
        {
            // One serializer per type is built on first use and reused after that.
            if (!CachedSerializers.ContainsKey(classSpecificSerializer))
            {
                CachedSerializers.Add(classSpecificSerializer, new DataContractJsonSerializer(classSpecificSerializer));
            }
            return CachedSerializers[classSpecificSerializer];
        }
    }
}
