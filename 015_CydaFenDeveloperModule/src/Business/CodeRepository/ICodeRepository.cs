/*
 * Declares a store of code packages: expose the collection, create one from a name, type and
 * language, delete one, and look one up by Guid.
 */
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.Services.CodeRepository;
using System;
using System.Collections.Generic;

namespace CydaFen.DeveloperModule.Business.CodeRepository
{
  public interface ICodeRepository
  {
    ICollection<CodePackage> Packages { get; }

    CodePackage CreateNew(string name, PackageType type, CodeLanguage language);

    void Delete(CodePackage package);

    CodePackage GetById(Guid id);
  }
}
