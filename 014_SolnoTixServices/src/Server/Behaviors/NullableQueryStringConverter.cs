/*
 * Extends the WCF query-string converter to Nullable<T> parameters by converting through the
 * underlying type, with an empty or missing query value meaning null. Non-nullable types go
 * straight to the base converter.
 */
using System;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Web;

namespace SolnoTix.Services.Server.Behaviors
{
	public class NullableQueryStringConverter : QueryStringConverter
	{
		public override bool CanConvert(Type type)
		{
			var underlyingType = Nullable.GetUnderlyingType(type);

			return (underlyingType != null && base.CanConvert(underlyingType)) || base.CanConvert(type);
		}

		public override object ConvertStringToValue(string parameter, Type parameterType)
		{
			var underlyingType = Nullable.GetUnderlyingType(parameterType);

			if (underlyingType == null)
			{
				return base.ConvertStringToValue(parameter, parameterType);
			}

			// For int?, both "" and null give null, while "42" is parsed by the base as int and
			// boxed.
			if (string.IsNullOrEmpty(parameter))
			{
				return null;
			}

			return base.ConvertStringToValue(parameter, underlyingType);
		}

		public override string ConvertValueToString(object parameter, Type parameterType)
		{
			var underlyingType = Nullable.GetUnderlyingType(parameterType);

			if (underlyingType == null)
			{
				return base.ConvertValueToString(parameter, parameterType);
			}

			if (parameter == null)
			{
				return null;
			}

			return base.ConvertValueToString(parameterType.GetProperty("Value").GetValue(parameter, null), underlyingType);
		}
	}
}
