namespace IxneDor.Interfaces.Localization
{
    /// <summary>
    /// Marks a property item whose value is chosen from a list of items.
    /// </summary>
    public interface ISelectionPropertyItem
    {
    }
}
