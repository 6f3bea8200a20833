/*
 * Storage service bound to the client-account path builder, so everything it saves and loads sits
 * in folders for each account. It adds no behavior of its own.
 */
using IxneDor.Interfaces;
using GALVENO.Services.Interfaces;
using GALVENO.Services.Storage;

namespace SolnoTix.TerminalModule.Business.Storage
{
    public class ClientAccountStorageService : StorageService, IClientAccountStorageService
    {
        public ClientAccountStorageService(IClientAccountPathBuilder pathBuilder, IFileSystem fileSystem) : base(pathBuilder, fileSystem)
        {
        }
    }
}
