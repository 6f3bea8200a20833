namespace GALVENO.Services
{
    /// <summary>
    /// Marks a class that does its work by being created: the application lifetime manager creates
    /// every registered behavior at start-up, and a behavior hooks itself to the events it needs.
    /// </summary>
    public interface IBehavior
    {
    }
}
