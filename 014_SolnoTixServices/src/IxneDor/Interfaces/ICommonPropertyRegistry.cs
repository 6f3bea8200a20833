/*
 * Groups shared property view models and an untyped resources object, with save and load calls
 * covering the whole set.
 */
using SolnoTix.Charts.Services.Interfaces;

namespace IxneDor.Interfaces
{
	public interface ICommonPropertyRegistry
	{
		ICommonPropertyViewModel CommonProperties { get; }

		IDataInspectionProperties DataInspection { get; }

		object PropertiesResources { get; }

		void SaveAll();

		void LoadAll();
	}
}
