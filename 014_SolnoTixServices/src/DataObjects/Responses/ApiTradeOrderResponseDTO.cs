/*
 * Trade order response, together with the reason codes used to classify it. The two flag
 * properties combine Status and StatusReason from the base type. They have no [DataMember], so
 * they are computed locally rather than sent.
 */
using System.Runtime.Serialization;
using SolnoTix.Services.Enums;

namespace SolnoTix.Services.DataObjects.Responses
{
    public static class OrderReasons
    {
        public const int WaitingApproval = 95;

        public const int WaitingQuote = 96;

        public static readonly int[] MarketIsDma = new[] {177, 178, 179, 180};
    }

    [DataContract()]
    public class ApiTradeOrderResponseDTO : ApiTradeOrderResponseDTOBase
    {
        [DataMember()]
        public int OrderId { get; set; }

        [DataMember()]
        public ApiQuoteResponseDTO Quote { get; set; }

        [DataMember()]
        public string ErrorMessage { get; set; }

        [DataMember()]
        public ApiManagedInstructionResponseDTO[] ManagedInstructions { get; set; }

        /// <summary>
        /// True only for a yellow-card status with reason 95. A yellow card with reason 96 makes
        /// IsWaitingQuote true instead.
        /// </summary>
        public bool IsWaitingApproval
        {
            get
            {
                return Status == InstructionStatus.YellowCard 
                       && StatusReason == OrderReasons.WaitingApproval;
            }
        }

        public bool IsWaitingQuote
        {
            get
            {
                return Status == InstructionStatus.YellowCard
                       && StatusReason == OrderReasons.WaitingQuote;
            }
        }
    }
}
