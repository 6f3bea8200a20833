using IxneDor.Interfaces;
using SolnoTix.Algo.Core.Adapters;
using SolnoTix.Algo.Core.Interfaces;
using System;
using System.IO;

namespace CydaFen.DeveloperModule.Business.CodeRepository
{
    /// <summary>
    /// CODE packeg for build-in indicators or trading systems.
    /// </summary>
    /// <seealso cref="SolnoTix.Algo.Core.CodePackage" />
    public class SystemCodePackage: SolnoTix.Algo.Core.CodePackage
	{
        #region Fields

        private readonly IFileManager _fileManager;
        const string IsReadonlyObjectText = "Is readonly object";
		private readonly string _filePath;
		private readonly AlgorithmInfo _info;

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets a value indicating whether this package build-in.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is system; otherwise, <c>false</c>.
		/// </value>
		public override bool IsSystem
		{
			// Built-in packages are read-only; setting IsSystem, Code or Title throws
			// NotSupportedException.
			get { return true; }
			set
			{
				throw new NotSupportedException(IsReadonlyObjectText);
			}
		}

        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        /// <value>
        /// The code.
        /// </value>
        public override string Code
        {
            // The file is read on first use and kept; a read failure keeps an empty string, so it
            // is not retried.
            get { return CodeStorage ?? (CodeStorage = GetFileText()); }
            set
            {
                throw new NotSupportedException(IsReadonlyObjectText);
            }
        }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        public override string Title
		{
			get { return _info.Name; }
			set
			{
				throw new System.NotSupportedException(IsReadonlyObjectText);
			}
		}
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemCodePackage" /> class.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="path">The path.</param>
        /// <param name="localizationRegistry">The localization registry.</param>
        public SystemCodePackage(System.Type type, string path, IChartLocalizationRegistry localizationRegistry, IFileManager fileManager)
        {
            _fileManager = fileManager;

            _info = new AlgorithmInfo(type, localizationRegistry);

			Type = _info.IsIndicator ? PackageType.Indicator : PackageType.Strategy;

			// Source is expected at path/Indicators/Name.cs or path/TradingSystems/Name.cs, chosen
			// by package type.
			_filePath = Path.Combine(path, Type == PackageType.Indicator ? "Indicators" : "TradingSystems", type.Name + ".cs");

			// Set property to false.
			ResetDirty();

			// Set property to true.
			IsPublished = true;

			// The Id comes from the algorithm type, so it stays the same each time the package is
			// created.
			Id = _info.TypeId;
			
			CodeStorage = null;
		}

        #endregion

        #region Methods

        /// <summary>
        /// return file text from storage or "" if cod not found...
        /// </summary>
        private string GetFileText()
        {
            try
            {
                return _fileManager.ReadAllText(_filePath);
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns a <see cref="T:System.String" /> that represents the current <see cref="T:System.Object" />.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String" /> that represents the current <see cref="T:System.Object" />.
        /// </returns>
        public override string ToString()
		{
			return $"{Type} : {Title}";
		}
		#endregion

	}
}
