/*
 * Converts one streamed price-alert update into a new PriceAlertDTO through a static field table,
 * with private helpers that turn raw values into the alert enums.
 */
using IxneDor.Helpers;
using SolnoTix.Services.DataObjects.Alerts;
using SolnoTix.Services.Enums;
using GALVENO.Services;
using System;

namespace SolnoTix.Services.Streaming.Mappers
{
    public class PriceAlertMapper : Mapper<PriceAlertDTO>
    {
        public PriceAlertMapper()
            : base(FieldMappings)
        {
        }

        static readonly MapDictionary<PriceAlertDTO> FieldMappings = new MapDictionary<PriceAlertDTO>
        {
            { "AlertId", (p, v) => p.AlertId = ToInt32(v) },
            { "AlertState", (p, v) => p.AlertState = ToAlertState(v) },
            { "ClientAccountId", (p, v) => p.ClientAccountId = ToInt32(v) },
            { "Comment", (p, v) => p.Comment = ToString(v) },
            { "CreateDate", (p, v) => p.CreateDate = ToDateTime(v) },
            { "Criterion", (p, v) => p.Criterion = ToAlertCriterion(v) },
            { "Direction", (p, v) => p.Direction = ToOrderDirection(v) },
            { "EmailAddress", (p, v) => p.EmailAddress = ToString(v) },
            { "Expiry", (p, v) => p.Expiry = ToAlertExpiry(v) },
            { "ExpiryDate", (p, v) => p.ExpiryDate = ToNullableDateTime(v) },
            { "FillRate", (p, v) => p.FillRate = ToDecimal(v) },
            { "MarketId", (p, v) => p.MarketId = ToInt32(v) },
            { "MarketName", (p, v) => p.MarketName = ToString(v) },
            { "NotificationMethod", (p, v) => p.NotificationMethod = ToNotificationMethod(v) },
            { "TriggeredPrice", (p, v) => p.TriggeredPrice = ToDecimal(v) },
            { "TriggeredDate", (p, v) => p.TriggeredDate = ToNullableDateTime(v) },
        };

        /// <summary>
        /// Parses the value's text with EnumHelper.Parse; a null value throws
        /// NullReferenceException before parsing.
        /// </summary>
        static PriceAlertState ToAlertState(object value)
        {
            return EnumHelper.Parse<PriceAlertState>(value.ToString());
        }

        /// <summary>
        /// Casts the numeric value straight to the enum: Convert.ToInt32 turns null into 0, and C#
        /// casts accept numbers with no named member, so "7" becomes (AlertCriterion)7 without
        /// error.
        /// </summary>
        static AlertCriterion ToAlertCriterion(object value)
        {
            return (AlertCriterion)Convert.ToInt32(value);
        }

        /// <summary>
        /// Same rule as ToAlertCriterion: null gives 0, and empty text throws FormatException.
        /// </summary>
        static AlertExpiry ToAlertExpiry(object value)
        {
            return (AlertExpiry)Convert.ToInt32(value);
        }

        static NotificationMethod ToNotificationMethod(object value)
        {
            // Null or empty text maps to NotificationMethod.Undefined, which avoids the
            // FormatException that Convert.ToInt32 raises on ""; "2" becomes
            // (NotificationMethod)2.
            return value == null || string.IsNullOrEmpty(value.ToString()) ? NotificationMethod.Undefined : (NotificationMethod)Convert.ToInt32(value);
        }
    }
}
