/*
 * Defines the package store: list, create from title/type/language, delete, id lookup, and save.
 */
using System;
using System.Collections.Generic;
using SolnoTix.Algo.Core.Interfaces;

namespace CydaFen.DeveloperModule.Business.CodeRepository
{
    public interface ICodePackageRepository
    {
        IEnumerable<ICodePackage> Packages { get;}
        /// <summary>
        /// Returns the new package, which is already stored and listed.
        /// </summary>
        ICodePackage Create(string title, PackageType type, CodeLanguage language);
        void Delete(ICodePackage package);
        ICodePackage GetById(Guid id);
        void Save(ICodePackage package);
    }
}
