/*
 * Holds one price alert's settings in memory, filled from a service DTO, copied from another Alert
 * through SetInfo, or given defaults by the parameterless constructor. XML serialization stores
 * only the id and the sound file path. A deserialized Alert therefore carries the constructor
 * defaults plus those two values, and its other fields must be filled from elsewhere.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using SolnoTix.Enums;
using SolnoTix.Services.DataObjects.Alerts;
using SolnoTix.Services.Enums;

namespace SolnoTix.TerminalModule.Business.Alerts
{
    public class Alert : IXmlSerializable
    {
        #region Properties

        public DateTime CreateDate { get; set; }

        public int Id { get; set; }

        public int MarketId { get; set; }

        public string MarketName { get; set; }

        public decimal Price { get; set; }

        public OrderDirection Direction { get; set; }

        public AlertCriterion ConditionType { get; set; }

        public string Comment { get; set; }

        public string SoundFilePath { get; set; }

        public DateTime? ExpiryDateTimeUtc { get; set; }

        public AlertExpiry Applicability { get; set; }

        #endregion

        /// <summary>
        /// Defaults: no creation date (DateTime.MinValue), Buy, good-till-cancelled, and an empty
        /// sound path rather than null.
        /// </summary>
        public Alert()
        {
            CreateDate = DateTime.MinValue;
            Direction = OrderDirection.Buy;
            Applicability = AlertExpiry.GoodTillCancelled;
            SoundFilePath = string.Empty;
        }

        /// <summary>
        /// Maps an AlertDTO field by field; MarketName and SoundFilePath are left unset here.
        /// </summary>
        public Alert(AlertDTO dto)
        {
            Id = dto.AlertId;
            Comment = dto.Comment;
            Price = dto.FillRate;
            MarketId = dto.MarketId;
            ConditionType = dto.Criterion;
            Direction = dto.Direction;
            Applicability = dto.Expiry;
            ExpiryDateTimeUtc = dto.ExpiryDate;
            CreateDate = dto.CreateDate;
        }

        /// <summary>
        /// Runs the AlertDTO constructor first, then adds the market name, which the AlertDTO path
        /// leaves unset.
        /// </summary>
        public Alert(PriceAlertDTO dto)
            : this((AlertDTO)dto)
        {
            MarketName = dto.MarketName;
        }

        /// <summary>
        /// Copies every setting except Id and SoundFilePath, so the target keeps its own identity
        /// and sound; a null source throws.
        /// </summary>
        public void SetInfo(Alert info)
        {
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }

            Applicability = info.Applicability;
            MarketId = info.MarketId;
            MarketName = info.MarketName;
            Price = info.Price;
            Direction = info.Direction;
            ConditionType = info.ConditionType;
            Comment = info.Comment;
            CreateDate = info.CreateDate;
            ExpiryDateTimeUtc = info.ExpiryDateTimeUtc;
        }

        #region Implementation of IXmlSerializable

        XmlSchema IXmlSerializable.GetSchema()
        {
            return GetSchema();
        }

        protected static XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // int.Parse throws when the id attribute is missing or not a number.
            Id = int.Parse(reader.GetAttribute("id"));
            SoundFilePath = reader.GetAttribute("sound");
            // Moves the reader off the element whose attributes were just read.
            reader.Read();
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("id", Id.ToString());
            writer.WriteAttributeString("sound", SoundFilePath);
        }

        #endregion
    }
}
