/*
 * Command types that also carry a button caption and default and cancel flags, in a parameterless
 * form and a typed form that mirror each other. Only the caption constructors set these values,
 * and they take no can-execute delegate. The other two constructors leave Caption null and both
 * flags false, though the setters can fill them later.
 */
using System;
using GALVENO.UI.Interfaces;

namespace GALVENO.UI.Commands
{
	public class ButtonCommand : DelegateCommandEx
	{
		public ButtonCommand(string caption, Action executeMethod, bool isDefault = false, bool isCancel = false) : base(executeMethod)
		{
			Caption = caption;
			IsDefault = isDefault;
			IsCancel = isCancel;
		}

		public ButtonCommand(Action executeMethod) : base(executeMethod)
		{
		}

		public ButtonCommand(Action executeMethod, Func<bool> canExecuteMethod) : base(executeMethod, canExecuteMethod)
		{
		}

		public string Caption { get; set; }
		public bool IsDefault { get; set; }
		public bool IsCancel { get; set; }
	}

	public class ButtonCommand<T> : DelegateCommandEx<T>
	{
		public ButtonCommand(string caption, Action<T> executeMethod, bool isDefault = false, bool isCancel = false) : base(executeMethod)
		{
			Caption = caption;
			IsDefault = isDefault;
			IsCancel = isCancel;
		}

		public ButtonCommand(Action<T> executeMethod) : base(executeMethod)
		{
		}

		public ButtonCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod) : base(executeMethod, canExecuteMethod)
		{
		}

		public string Caption { get; set; }
		public bool IsDefault { get; set; }
		public bool IsCancel { get; set; }
	}
}
