/*
 * Request holding one client preference. The two-argument constructor wraps a preference type and
 * value into a ClientPreferenceDTO; the empty constructor leaves ClientPreference null.
 */
using System.Runtime.Serialization;
using SolnoTix.Services.Enums;

namespace SolnoTix.Services.DataObjects.Requests
{
	[DataContract()]
	public class SaveClientPreferenceRequestDTO
	{
		public SaveClientPreferenceRequestDTO()
		{
		}

		public SaveClientPreferenceRequestDTO(ClientPreferenceType type, object value)
		{
			ClientPreference = new ClientPreferenceDTO(type, value);
		}

	    [DataMember()]
		public ClientPreferenceDTO ClientPreference { get; set; }
	}
}
