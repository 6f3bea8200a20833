/*
 * Read-only description of an algorithm: identity and package ids, localized name, description and
 * format, and the assembly-qualified type name. It also gives the overlay and system flags, the
 * parameters, outputs, level lines and validators read from its attributes, and the instance it
 * wraps, if any.
 */
using System;
using System.Collections.Generic;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Core.Interfaces
{
    public interface IAlgorithmAdapter
    {
        string NameKey { get; }

        Guid PackageId { get; }

        Guid Id { get; }

        IEnumerable<IValidator> Validators { get; }

        Guid TypeId { get; }

        string Name { get; }

        string Description { get; }

        string TypeName { get; }

        string Format { get; }

        bool IsOverlay { get; }

        IParameter[] Parameters { get; }

        IOutput[] Outputs { get; }

        ILevelLine[] LevelLines { get; }

        int BarsForward { get; }

        bool IsSystem { get; }

        IAlgorithm Algorithm { get; }
    }
}
