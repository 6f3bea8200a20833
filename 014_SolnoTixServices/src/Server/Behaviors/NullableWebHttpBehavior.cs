/*
 * Makes endpoints using this behavior convert query-string parameters with
 * NullableQueryStringConverter, so nullable parameters are accepted.
 */
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Web;

namespace SolnoTix.Services.Server.Behaviors
{
	public class NullableWebHttpBehavior : WebHttpBehavior
	{
		protected override QueryStringConverter GetQueryStringConverter(OperationDescription operationDescription)
		{
			return new NullableQueryStringConverter();
		}
	}
}
