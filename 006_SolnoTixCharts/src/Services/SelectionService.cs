/*
 * Exposes SelectionServiceBase as ISelectionService, passing the draw requestor straight to the
 * base constructor.
 */
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.Services
{
    public class SelectionService:SelectionServiceBase, ISelectionService
    {
        public SelectionService(IDrawRequestor drawRequestor)
            : base(drawRequestor)
        { }
    }
}
