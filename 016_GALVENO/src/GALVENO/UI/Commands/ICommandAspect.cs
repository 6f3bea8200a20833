/*
 * Declares before, after and error hooks, plus With to chain another aspect.
 */
namespace GALVENO.UI.Commands
{
	public interface ICommandAspect
	{
		void Before(object parameter);
		void After(object parameter);
		void Error(object parameter);
		ICommandAspect With(ICommandAspect aspect);
	}
}
