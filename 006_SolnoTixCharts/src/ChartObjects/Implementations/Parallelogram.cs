using System;
using System.Xml.Serialization;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;

namespace SolnoTix.Charts.ChartObjects.Implementations
{
    /// <summary>
    /// Parallelogram
    /// </summary>
    public class Parallelogram : ChartShapeBase
    {
        /// <summary>
        /// Gets or sets the first point.
        /// </summary>
        /// <value>
        /// The first point.
        /// </value>
        public ChartPoint FirstPoint
        {
            // Points are stored alternating corner and middle point: corners at even indexes,
            // middles at odd.
            get { return ChartPoints[0]; }
            set { ChartPoints[0] = value; }
        }

        /// <summary>
        /// Gets or sets the first middle point.
        /// </summary>
        /// <value>
        /// The first middle point.
        /// </value>
        public ChartPoint FirstMiddlePoint
        {
            get { return ChartPoints[1]; }
            set { ChartPoints[1] = value; }
        }

        /// <summary>
        /// Gets or sets the second point.
        /// </summary>
        /// <value>
        /// The second point.
        /// </value>
        public ChartPoint SecondPoint
        {
            get { return ChartPoints[2]; }
            set { ChartPoints[2] = value; }
        }

        /// <summary>
        /// Gets or sets the second middle point.
        /// </summary>
        /// <value>
        /// The second middle point.
        /// </value>
        public ChartPoint SecondMiddlePoint
        {
            get { return ChartPoints[3]; }
            set { ChartPoints[3] = value; }
        }

        /// <summary>
        /// Gets or sets the third point.
        /// </summary>
        /// <value>
        /// The third point.
        /// </value>
        public ChartPoint ThirdPoint
        {
            get { return ChartPoints[4]; }
            set { ChartPoints[4] = value; }
        }

        /// <summary>
        /// Gets or sets the third middle point.
        /// </summary>
        /// <value>
        /// The third middle point.
        /// </value>
        public ChartPoint ThirdMiddlePoint
        {
            get { return ChartPoints[5]; }
            set { ChartPoints[5] = value; }
        }

        /// <summary>
        /// Gets or sets the fourth point.
        /// </summary>
        /// <value>
        /// The fourth point.
        /// </value>
        public ChartPoint FourthPoint
        {
            get { return ChartPoints[6]; }
            set { ChartPoints[6] = value; }
        }

        /// <summary>
        /// Gets or sets the fourth middle point.
        /// </summary>
        /// <value>
        /// The fourth middle point.
        /// </value>
        public ChartPoint FourthMiddlePoint
        {
            get { return ChartPoints[7]; }
            set { ChartPoints[7] = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Parallelogram"/> class.
        /// </summary>
        public Parallelogram()
            : this(DateTime.MinValue, decimal.MinValue,
                   DateTime.MinValue, decimal.MinValue,
                   DateTime.MinValue, decimal.MinValue,
                   DateTime.MinValue, decimal.MinValue,
                   DateTime.MinValue, decimal.MinValue,
                   DateTime.MinValue, decimal.MinValue,
                   DateTime.MinValue, decimal.MinValue,
                   DateTime.MinValue, decimal.MinValue)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Parallelogram"/> class.
        /// </summary>
        /// <param name="firstDate">The first date.</param>
        /// <param name="firstValue">The first value.</param>
        /// <param name="secondDate">The second date.</param>
        /// <param name="secondValue">The second value.</param>
        /// <param name="thirdDate">The third date.</param>
        /// <param name="thirdValue">The third value.</param>
        /// <param name="fourthDate">The fourth date.</param>
        /// <param name="fourthValue">The fourth value.</param>
        /// <param name="firstMiddleDate">The first middle date.</param>
        /// <param name="firstMiddleValue">The first middle value.</param>
        /// <param name="secondMiddleDate">The second middle date.</param>
        /// <param name="secondMiddleValue">The second middle value.</param>
        /// <param name="thirdMiddleDate">The third middle date.</param>
        /// <param name="thirdMiddleValue">The third middle value.</param>
        /// <param name="fourthMiddleDate">The fourth middle date.</param>
        /// <param name="fourthMiddleValue">The fourth middle value.</param>
        public Parallelogram(DateTime firstDate, decimal firstValue,
                             DateTime secondDate, decimal secondValue,
                             DateTime thirdDate, decimal thirdValue,
                             DateTime fourthDate, decimal fourthValue,
                             DateTime firstMiddleDate, decimal firstMiddleValue,
                             DateTime secondMiddleDate, decimal secondMiddleValue,
                             DateTime thirdMiddleDate, decimal thirdMiddleValue,
                             DateTime fourthMiddleDate, decimal fourthMiddleValue)
            : base(new[]
                   {
                       new ChartPoint
                       {
                           // The argument order differs from storage order: middle points are
                           // interleaved after each corner here.
                           Date = firstDate,
                           Value = firstValue
                       },
                       new ChartPoint
                       {
                           Date = firstMiddleDate,
                           Value = firstMiddleValue
                       },
                       new ChartPoint
                       {
                           Date = secondDate,
                           Value = secondValue
                       },
                       new ChartPoint
                       {
                           Date = secondMiddleDate,
                           Value = secondMiddleValue
                       },
                       new ChartPoint
                       {
                           Date = thirdDate,
                           Value = thirdValue
                       },
                       new ChartPoint
                       {
                           Date = thirdMiddleDate,
                           Value = thirdMiddleValue
                       },
                       new ChartPoint
                       {
                           Date = fourthDate,
                           Value = fourthValue
                       },
                       new ChartPoint
                       {
                           Date = fourthMiddleDate,
                           Value = fourthMiddleValue
                       }
                   })
        {
        }

        /// <summary>
        /// Accepts the specified visitor.
        /// </summary>
        /// <param name="visitor">The visitor.</param>
        public override void Accept(IChartObjectVisitor visitor)
        {
            visitor.VisitParallelogram(this);
        }
    }
}
