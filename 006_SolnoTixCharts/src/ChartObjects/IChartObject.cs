using System;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Enums;

namespace SolnoTix.Charts.ChartObjects
{
    /// <summary>
    ///     Represents chart object interface
    /// </summary>
    public interface IChartObject
    {
        /// <summary>
        ///     Represents chart object unique identifier
        /// </summary>
        Guid Id { get; set; }

        /// <summary>
        ///     Returns is object valid
        /// </summary>
        bool IsValid { get; }

        /// <summary>
        ///     Represents object parent unique id
        /// </summary>
        Guid? ParentId { get; }

        /// <summary>
        ///     Represents object unique instance parent
        /// </summary>
        IChartObject Parent { get; set; }

        /// <summary>
        ///     Represents chart object body part
        /// </summary>
        IChartObjectPart BodyPart { get; }

		/// <summary>
		///	Represents chart object service
		/// </summary>
		ITemplateService TemplateService { get; set; }
		/// <summary>
		/// Represents object unique frame id
		/// </summary>
		Guid FrameId { get; set; }

        /// <summary>
        ///     Returns is object selected
        /// </summary>
        bool IsSelected { get; set; }

        /// <summary>
        /// Return whether the object has custom properties.
        /// </summary>
        bool HasCustomProperties { get; }

        /// <summary>
        ///     Visitor functions to add an object
        /// </summary>
        /// <param name="visitor"></param>
        void Accept(IChartObjectVisitor visitor);

        /// <summary>
        ///     Returns tooltip string value
        /// </summary>
        /// <returns></returns>
        string GetTooltipText(ITradeTextBuilder tradeTextBuilder);

        /// <summary>
        /// Clears all object value.
        /// </summary>
        void Clear();
    }
}
