/*
 * Holds one user code package (title, id, language, type, flags and source) and stores it as an
 * XML file through TypeSerializer. A new package gets a fresh Guid, and the path constructor names
 * its file after IdText. Load instead keeps the file name it read from, and Save and Delete both
 * use the stored name. IsPublished is the only property that goes through the base class Set with
 * its property name.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using IxneDor;
using IxneDor.Core;
using IxneDor.Helpers;
using SolnoTix.Algo.Core.Interfaces;

namespace SolnoTix.Charts.Services.CodeRepository
{
    public class CodePackage : ObjectBase
    {

        [XmlAttribute]
        public virtual string Title { get; set; }

        [XmlAttribute]
        public Guid Id { get; set; }

        [XmlAttribute]
        public CodeLanguage Language { get; set; }

        public string IdText
        {
            get
            {
                // Drops the dashes, so "0f8fad5b-d9cb-469f-a165-70867728950e" becomes
                // "0f8fad5bd9cb469fa16570867728950e", which is used as the file name.
                return Id.ToString().Replace("-", string.Empty);
            }
        }

        [XmlAttribute]
        public virtual bool IsSystem { get; set; }

        public static readonly string IsPublishedPropertyName = PropertyName.For<CodePackage>(p => p.IsPublished);
        private bool _isPublished;

        [XmlAttribute]
        public bool IsPublished
        {
            get { return _isPublished; }
            set
            {
                Set(ref _isPublished, value, IsPublishedPropertyName);
            }
        }

        [XmlAttribute]
        public PackageType Type { get; set; }

        [XmlElement]
        public virtual string Code
        {
            get
            {
                return _code;
            }
            set
            {
                _code = value;
            }
        }

        /// <summary>
        /// Starts empty, so a new package's Code is never null before it is assigned.
        /// </summary>
        protected string _code = string.Empty;

        public CodePackage()
        {
            Id = Guid.NewGuid();
        }

        public CodePackage(string path)
        {
            Id = Guid.NewGuid();

            _fileName = Path.Combine(path, string.Format("{0}.xml", IdText));
        }

        public static CodePackage Load(string fileName)
        {
            var res = TypeSerializer<CodePackage>.FromXmlFile(fileName);
            // The file name is a private field, not one of the serialized properties, so it is set
            // here from the path that was read.
            res._fileName = fileName;
            return res;
        }

        public void Save()
        {
            TypeSerializer<CodePackage>.ToXmlFile(_fileName, this);
        }

        public void Delete()
        {
            // Deleting a package whose file is missing does nothing.
            if (File.Exists(_fileName))
            {
                File.Delete(_fileName);
            }
        }
        private string _fileName;
    }
}
