/*
 * Base request type that stamps each new instance with a freshly generated Guid as its Id.
 */
using System;
using System.Runtime.Serialization;

namespace SolnoTix.Services.DataObjects.Requests
{
    [DataContract]
    public class RequestDTOBase
    {
        public RequestDTOBase()
        {
            Id = Guid.NewGuid();
        }

        public Guid Id { get; set; }
    }
}
