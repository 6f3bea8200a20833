/*
 * Describes a stored code package, an indicator or strategy source with title, id, language and
 * publishing flags. It reports property changes and dirtiness and can produce the parameters for
 * compiling its code.
 */
using System;
using System.ComponentModel;
using SolnoTix.Charts.Services.CodeRepository;

namespace SolnoTix.Algo.Core.Interfaces
{
    public enum PackageType
    {
        Indicator = 1,
        Strategy = 2
    }

    public interface ICodePackage: INotifyPropertyChanged, IxneDor.IDirtyTracker
    {
        string FileName { get; }

        string Title { get; set; }

        Guid Id { get; set; }

        CodeLanguage Language { get; set; }

        string IdText { get; }

        bool IsSystem { get; set; }

        bool IsPublished { get; set; }

        PackageType Type { get; set; }

        string Code { get; set; }

        CompilationParameters ToParameters();
    }
}
