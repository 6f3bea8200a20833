namespace SolnoTix.Services.Enums
{
	/// <summary>
	///   Represents the options available when sending alert notifications
	/// </summary>
	public enum NotificationMethod
	{
		/// <summary>
		/// Undefined is zero. The combined members cover each mix of channels.
		/// </summary>
		Undefined,
		Email,
		Sms,
		EmailAndSms,
		PushNotification,
		EmailAndPushNotification,
		SmsAndPushNotification,
		EmailAndSmsAndPushNotification
	}
}
