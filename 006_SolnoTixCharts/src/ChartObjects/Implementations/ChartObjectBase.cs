using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using SolnoTix.Charts.Interfaces;
namespace SolnoTix.Charts.ChartObjects.Implementations
{
    /// <summary>
    ///     Chart object base class for all chart object
    /// </summary>
    public abstract class ChartObjectBase : IChartObject
    {
        #region Fields and Properties

        private IChartObject _parent;

        /// <summary>
        ///     Incoming visitor for visitor pattern
        /// </summary>
        /// <param name="visitor"></param>
        public abstract void Accept(IChartObjectVisitor visitor);
        /// <summary>
        ///     Chart object body part
        /// </summary>
        [XmlIgnore]
        public IChartObjectPart BodyPart { get; private set; }
        /// <summary>
        ///     Parent id
        /// </summary>
        public Guid? ParentId { get; set; }
        /// <summary>
        ///     IsValid object
        /// </summary>
        public virtual bool IsValid
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        ///     Parent chart object
        /// </summary>
        [XmlIgnore]
        public IChartObject Parent
        {
            get
            {
                return _parent;
            }

            set
            {
                _parent = value;
                // Clearing the parent stores Guid.Empty rather than null, so ParentId keeps a
                // value after the parent is removed.
                ParentId = value == null ? Guid.Empty : value.Id;
            }
        }
        /// <summary>
        ///     Template service
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly")]
        [XmlIgnore]
        public ITemplateService TemplateService { get; set; }
        /// <summary>
        ///     Chart id
        /// </summary>
        public Guid Id { get; set; }
        /// <summary>
        ///     Chart id
        /// </summary>
        public Guid FrameId { get; set; }
        /// <summary>
        ///     Flag indicating whether object is selected or not
        /// </summary>
        public virtual bool IsSelected { get; set; }
        /// <summary>
        ///     Flag indicating existence of custom properties in chart object
        /// </summary>
        public virtual bool HasCustomProperties
        {
            get
            {
                // Only objects that implement IAlertHolder and carry an alert with its own custom
                // settings count here; every other object reports false.
                var alertHolder = this as IAlertHolder;
                return alertHolder != null && alertHolder.Alert != null && alertHolder.Alert.HasCustomProperties();
            }
        }
        /// <summary>
        /// Get tooltip text
        /// </summary>
        /// <returns></returns>
        public virtual string GetTooltipText(ITradeTextBuilder tradeTextBuilder)
        {
            return null;
        }
        /// <summary>
        ///     Clear references (for GC)
        /// </summary>
        public virtual void Clear()
        {
        }
        #endregion

        /// <summary>
        ///     Chart object constructor
        /// </summary>
        protected ChartObjectBase()
        {
            // Each new object gets a fresh id; deserialization then overwrites it with the saved
            // Id.
            Id = Guid.NewGuid();
            // The body part is built with true as its second argument, unlike the point handles.
            BodyPart = new ChartObjectPart(this, true);
        }
    }
}
