/*
 * Lets configuration create a SessionHeadersBehavior whose UserName and Session headers read these
 * static fields at send time, so assigning them later changes the headers of following requests.
 */
namespace SolnoTix.Services.Server.Behaviors
{
	using System;
	using System.Collections.Generic;
	using System.ServiceModel.Configuration;

	public class SessionHeadersBehaviorExtensionElement : BehaviorExtensionElement
	{
		public static string Session;
		public static string UserName;

		protected override object CreateBehavior()
		{
			return CreateDefaultBehavior();
		}

		public static SessionHeadersBehavior CreateDefaultBehavior()
		{
			return new SessionHeadersBehavior(new Dictionary<string, Func<string>>
			{
				{"UserName", () => UserName},
				{"Session", () => Session}
			});
		}

		public override Type BehaviorType => typeof(SessionHeadersBehavior);
	}
}
