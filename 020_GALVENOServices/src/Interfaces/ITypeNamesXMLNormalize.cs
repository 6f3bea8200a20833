namespace GALVENO.Services.Interfaces
{
    /// <summary>
    /// Rewrites type names in saved XML whose types have moved.
    /// </summary>
    public interface ITypeNamesXMLNormalize
    {
        /// <summary>
        /// The XML with the old type names replaced.
        /// </summary>
        string Normalize(string inputXml);
    }
}
