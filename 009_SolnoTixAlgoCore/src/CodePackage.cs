/*
 * Holds an indicator or trading-system source, with its title, language, publish flag and package
 * id, as an XML-serializable object, and turns it into compilation parameters. ToParameters adds a
 * second source unit that stamps the package Id as the assembly's Guid attribute, and AlgoAnalyzer
 * reads that attribute back as the package id. References are the platform's indicator,
 * data-series and algorithm libraries, plus System and System.Core.
 */
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using  IxneDor;
using  IxneDor.Core;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Algo.Data;
using SolnoTix.Algo.Data.Indicators;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Charts.Services.CodeRepository;

namespace SolnoTix.Algo.Core
{
    public class CodePackage : ObjectBase, ICodePackage, INotifyPropertyChanged, IDirtyTracker
    {
        [XmlIgnore]
        public string FileName { get; set; }

        [XmlAttribute]
        public virtual string Title { get; set; }

        [XmlAttribute]
        public System.Guid Id { get; set; }

        [XmlAttribute]
        public CodeLanguage Language { get; set; }

        /// <summary>
        /// Gives the 32 hex digits of Id without hyphens, which form the package's XML file name.
        /// </summary>
        public string IdText { get { return Id.ToString().Replace("-", string.Empty); } }

        /// <summary>
        /// Indicator or System ?
        /// </summary>
        [XmlAttribute]
        public virtual bool IsSystem { get; set; }

        private bool _isPublished;
        [XmlAttribute]
        public bool IsPublished
        {
            get { return _isPublished; }
            set { Set(ref _isPublished, value); }
        }

        [XmlAttribute]
        public PackageType Type { get; set; }

        /// <summary>
        /// Code
        /// </summary>
        [XmlElement]
        public virtual string Code { get { return CodeStorage; } set { CodeStorage = value; } }

        /// <summary>
        /// Backing store behind the virtual Code property. It starts as an empty string rather than
        /// null.
        /// </summary>
        protected string CodeStorage { get; set; } = string.Empty;

        public CodePackage()
        {
            Id = System.Guid.NewGuid();
        }

        /// <summary>
        /// Because the file name is built from the new Id, each package created this way gets its
        /// own XML file under path.
        /// </summary>
        public CodePackage(string path)
        {
            Id = System.Guid.NewGuid();
            FileName = Path.Combine(path, IdText + ".xml");
        }

        public CompilationParameters ToParameters()
        {
            var parameters = new CompilationParameters();
            parameters.Code.Add(Code);
            parameters.Code.Add(GetAssemblyInfo());
            parameters.Language = Language;
            parameters.ReferencedAssemblies = new[]
                {
                    typeof(AroonOscillator).Assembly.GetName().Name + ".dll",
                    typeof(IDataSeries).Assembly.GetName().Name + ".dll",
                    typeof(IAlgorithm).Assembly.GetName().Name + ".dll",
                    "System.dll",
                    "System.Core.dll"
                };
            return parameters;
        }

        /// <summary>
        /// Languages other than C# and VB.NET get an empty source unit, so their assembly carries
        /// no Guid attribute.
        /// </summary>
        private string GetAssemblyInfo()
        {
            switch (Language)
            {
                case CodeLanguage.CSharp:
                    return string.Format(@"using System.Reflection;
using System.Runtime.InteropServices;
[assembly: Guid(""{0}"")]", Id);
                case CodeLanguage.VbNet:
                    return string.Format(@"Imports System.Reflection
Imports System.Runtime.InteropServices
<Assembly: Guid(""{0}"")>", Id);
                default:
                    return string.Empty;
            }
        }
    }
}
