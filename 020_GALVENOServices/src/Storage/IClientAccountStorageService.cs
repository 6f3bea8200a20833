namespace GALVENO.Services.Storage
{
    using GALVENO.Services.Interfaces;

    /// <summary>
    /// Files kept apart for each client account of the user.
    /// </summary>
    public interface IClientAccountStorageService : IStorageService
    {
    }
}
