/*
 * Builds the rejection text for a declined instruction, either as a short title or as a full
 * message. Both take the same path: a header line and the instruction's status text come first.
 * Then, for each order, its own, limit and stop status lines follow, plus those of any OCO order.
 * Accepted, pending or absent orders are skipped, and status and reason ids are turned into text
 * through lookup tables and a localized format string.
 */
using System;
using System.Linq;
using System.Text;
using SolnoTix.Interfaces;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Localization;

namespace SolnoTix.Services.Notifications.Messages.Builders
{
    #region using

    #endregion

    public class RedCardMessageBuilder : MessageBuilder, IRedCardMessageBuilder
	{
	    #region constructors

	    public RedCardMessageBuilder(ITraderLocalizationRegistry localizationRegistry, IDataFormatter dataFormatter)
            : base(localizationRegistry, dataFormatter)
		{
		}

	    #endregion

	    public string BuildTitle(RedCardMessage message)
		{
			return Build(message, false);
		}

		public string BuildMessage(RedCardMessage message)
		{
			return Build(message, true);
		}

		private string Build(RedCardMessage message, bool showCode)
		{
			// An undefined status on a trade order response returns the server's error message
			// unchanged, with no header.
			if(message.Response.Status == InstructionStatus.Undefined && message.Response is ApiTradeOrderResponseDTO)
			{
				return ((ApiTradeOrderResponseDTO) message.Response).ErrorMessage;
			}

			var builder = new StringBuilder();
			builder.AppendLine(GetString("RedCardMessage_RequestDeclined") + ":");
			builder.Append(GetInstructionText(message, showCode));

			if(message.Response.Orders != null)
			{
				foreach (var order in message.Response.Orders)
				{
					var orderText = GetOrderText(order, showCode);
					builder.AppendLine(orderText);

					if (order.OCO != null)
					{
						builder.AppendLine("OCO: ");
						builder.AppendLine(GetOrderText(order.OCO, showCode));
					}
				}
			}

			// TrimEnd drops the trailing newlines left by AppendLine.
			return builder.ToString().TrimEnd();
		}

		private string GetOrderText(ApiOrderResponseDTO order, bool showCode)
		{
			var builder = new StringBuilder();
			AddStatusText(showCode, "RedCardMessage_OrderFormatString", order, builder);
			AddStatusText(showCode, "RedCardMessage_LimitFormatString", GetLimitOrderResult(order), builder);
			AddStatusText(showCode, "RedCardMessage_StopFormatString", GetStopOrderResult(order), builder);

			return builder.ToString();
		}

		/// <summary>
		/// Only orders that exist and are neither accepted nor pending produce a line.
		/// </summary>
		private static bool IsMessageRequired(ApiOrderResponseDTO order)
		{
			if(order == null)
			{
				return false;
			}

			if (order.Status == OrderStatus.Accepted)
			{
				return false;
			}

			if (order.Status == OrderStatus.Pending)
			{
				return false;
			}
			return true;
		}

		private void AddStatusText(bool showCode, string formatKey, ApiOrderResponseDTO order, StringBuilder builder)
		{
			if (!IsMessageRequired(order))
			{
				return;
			}

			var text = GetErrorText(showCode, formatKey,
				SystemLookupType.OrderStatusReason, SystemLookupType.OrderStatus,
				order.StatusReason, (int) order.Status);

			// Each status line starts with a newline, so an order with no lines still adds one
			// empty line through AppendLine in Build.
			builder.Append("\n" + text);
		}

		private string GetInstructionText(RedCardMessage message, bool showCode)
		{
			return GetErrorText(showCode, "RedCardMessage_InstructionFormatString", 
				SystemLookupType.InstructionStatusReason, SystemLookupType.InstructionStatus, 
				message.Response.StatusReason, (int) message.Response.Status);
		}

		/// <summary>
		/// showCode selects the base format key; otherwise the _Title variant is used. The format
		/// receives reason text, status text, status id and reason id as {0} to {3}.
		/// </summary>
		private string GetErrorText(bool showCode, string formatKey, 
			SystemLookupType reasonType, SystemLookupType statusType, int reasonId, int statusId)
		{
			return string.Format(
				GetString(showCode ? formatKey : formatKey + "_Title"),
				GetLookupText(reasonType, reasonId), GetLookupText(statusType, statusId), statusId, reasonId);
		}

		private static ApiOrderResponseDTO GetLimitOrderResult(ApiOrderResponseDTO order)
		{
			return GetFirstAttachedOrder(order)?.Limit;
		}

		private static ApiOrderResponseDTO GetStopOrderResult(ApiOrderResponseDTO order)
		{
			return GetFirstAttachedOrder(order)?.Stop;
		}

		/// <summary>
		/// Only the first if-done entry is read, so limits and stops of later entries are not
		/// reported; returns null when there is none.
		/// </summary>
		private static ApiIfDoneResponseDTO GetFirstAttachedOrder(ApiOrderResponseDTO order)
		{
			return order.IfDone?.FirstOrDefault();
		}
	}
}
