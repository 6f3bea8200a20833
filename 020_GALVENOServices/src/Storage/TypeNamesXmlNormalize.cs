/*
 * Rewrites assembly-qualified type names stored in XML so that they resolve after types moved
 * namespace and assembly. For each XPath key, every matching text node that Type.GetType cannot
 * already resolve gets its namespace and assembly prefixes replaced, and the new name is written
 * back only if it resolves. Otherwise a name whose assembly is a GUID is matched against the
 * loaded assemblies. Any exception, such as from malformed XML, returns the input untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using IxneDor.Logging;
using GALVENO.Services.Interfaces;

namespace GALVENO.Services.Storage
{
    public class TypeNamesXmlNormalize : ITypeNamesXMLNormalize
    {
        private const string SeparatorString = ",";

        private static readonly char[] Separator = SeparatorString.ToCharArray();

        /// <summary>
        /// Keys are XPath queries for type-name text nodes. In each array the first pair is applied
        /// to the type-name part and the second to the assembly part, so their order matters.
        /// </summary>
        private static readonly Dictionary<string, Tuple<string, string>[]> ReplacesDictionary
            = new Dictionary<string, Tuple<string, string>[]> {
            { "//IndicatorState/TypeName/text()", new[] { new Tuple<string, string>("SolnoTix.Algo.Indicators", "SolnoTix.Algo.Data.Indicators"), new Tuple<string, string>("SolnoTix.Algo", "SolnoTix.Algo.Data")  } },
            { "//TradingSystemState/TypeName/text()", new[] { new Tuple<string, string>("SolnoTix.Algo.TradingSystems", "SolnoTix.Algo.Data.TradingSystems"), new Tuple<string, string>("SolnoTix.Algo", "SolnoTix.Algo.Data") } }
        };

        private readonly ILogger _logger;

        public TypeNamesXmlNormalize(ILogger logger)
        {
            _logger = logger;
        }

        public string Normalize(string inputXml)
        {
            var xmlDocument = new XmlDocument();
            try
            {
                xmlDocument.LoadXml(inputXml);

                foreach (var pair in ReplacesDictionary)
                {
                    var nodeList = xmlDocument.SelectNodes(pair.Key);
                    if (nodeList == null)
                        continue;
                    foreach (XmlNode node in nodeList)
                    {
                        var typeName = node.Value;

                        if (string.IsNullOrEmpty(typeName) || Type.GetType(typeName) != null)
                            continue;

                        var values = typeName.Split(Separator, StringSplitOptions.RemoveEmptyEntries);

                        // Only names with a type, an assembly and at least one further
                        // comma-separated field, such as a version, are rewritten; "A.B, Asm" is
                        // skipped.
                        if (values.Length <= 2)
                            continue;

                        // For example, "SolnoTix.Algo.Indicators.X, SolnoTix.Algo, Version=..."
                        // becomes "SolnoTix.Algo.Data.Indicators.X, SolnoTix.Algo.Data,
                        // Version=...".
                        values[0] = values[0].Replace(pair.Value[0].Item1, pair.Value[0].Item2);
                        values[1] = values[1].Replace(pair.Value[1].Item1, pair.Value[1].Item2);

                        // Split keeps the leading space of each field, so joining with a bare
                        // comma restores the original spacing.
                        var fixedName = string.Join(SeparatorString, values);

                        if (Type.GetType(fixedName) != null)
                        {
                            //normalized type found
                            node.Value = fixedName;
                        }
                        else
                        {
                            //find pattern trming 
                            var assemblyName = values[1].Trim();
                            Guid guid;
                            // Only assembly names that parse as a GUID take this path. The loaded
                            // assembly with exactly that simple name is searched, and its first
                            // defined type replaces the type-name part when the old name ends with
                            // that type's simple name.
                            if(Guid.TryParse(assemblyName, out guid))
                            {
                                var assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(loadedAssembly => loadedAssembly.GetName().Name == assemblyName);
                                if (assembly != null)
                                {
                                    var firstType= assembly.DefinedTypes.FirstOrDefault();
                                    if (firstType!=null && values[0].Trim().EndsWith(firstType.Name))
                                    {
                                        values[0] = firstType.FullName;
                                        node.Value = string.Join(SeparatorString,values);
                                    }
                                }
                            }

                        }


                    }
                }

                // The document is re-serialised, so the returned text can differ in formatting
                // from the input even when no node changed.
                return xmlDocument.OuterXml;

            }
            catch (Exception)
            {
                return inputXml;
            }
        }

    }
}
