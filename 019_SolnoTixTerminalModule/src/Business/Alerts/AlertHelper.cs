/*
 * Extension methods that copy an Alert's fields into the two service DTO shapes. ToDTO builds a
 * save request without the creation date, while ToAlertDTO also carries CreateDate. Neither copies
 * MarketName or SoundFilePath. Calling either on a null Alert throws NullReferenceException at the
 * first property read.
 */
using SolnoTix.Services.DataObjects.Alerts;
using SolnoTix.Services.DataObjectsV2.Requests;

namespace SolnoTix.TerminalModule.Business.Alerts
{
    public static class AlertHelper
    {
        public static SavePriceAlertRequestDTO ToDTO(this Alert info)
        {
            return new SavePriceAlertRequestDTO
            {
                AlertId = info.Id,
                MarketId = info.MarketId,
                Direction = info.Direction,
                FillRate = info.Price,
                Comment = info.Comment,
                Expiry = info.Applicability,
                Criterion = info.ConditionType,
                ExpiryDate = info.ExpiryDateTimeUtc,
            };
        }

        public static AlertDTO ToAlertDTO(this Alert info)
        {
            return new AlertDTO
            {
                AlertId = info.Id,
                MarketId = info.MarketId,
                Direction = info.Direction,
                FillRate = info.Price,
                Comment = info.Comment,
                Expiry = info.Applicability,
                Criterion = info.ConditionType,
                ExpiryDate = info.ExpiryDateTimeUtc,
                CreateDate = info.CreateDate
            };
        }
    }
}
