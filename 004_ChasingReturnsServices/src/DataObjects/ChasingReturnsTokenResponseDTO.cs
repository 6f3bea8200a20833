/*
 * Holds the session token GUID deserialized from the token response.
 */
using System;

namespace ChasingReturns.Services.DataObjects
{
    public class ChasingReturnsTokenResponseDTO
    {
        public Guid Token { get; set; }       
    }
}
