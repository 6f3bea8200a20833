/*
 * Holds a client account's id, active flag and registration date, deserialized from JSON.
 */
using System;

namespace ChasingReturns.Services.DataObjects
{
    public class ChasingReturnsClientInfoResponseDTO
    {
        public int ClientAccountId { get; set; }
        public bool Active { get; set; }
        public DateTime RegistrationDate { get; set; }
    }
}
