/*
 * Describes an allocation profile owned by a trading account: its type, product type, default flag
 * and allocated accounts. One constructor copies another IProfile with a given product type and
 * account list. Another takes explicit fields, and a third makes an unnamed Nav profile with no
 * id. The last two start with an empty account list.
 */
using System.Collections.Generic;
using SolnoTix.Services.Enums;
using SolnoTix.Enums;

namespace SolnoTix.Services.TradingAdvisor
{
	public class Profile : IProfile
	{
		private readonly int? _id;
		public int? Id { get { return _id; } }
		public int TradingAccountId { get; }
		public string Name { get; }
		public ProfileType ProfileType { get; }
		public ProductType ProductType { get; private set; }
		public bool IsDefault { get; set; }
		public List<AllocatedAccount> AllocatedAccounts { get; private set; }

		/// <summary>
		/// True only for AssistedTrading; Nav and any other type give false.
		/// </summary>
		public bool IsAssisted { get { return ProfileType == ProfileType.AssistedTrading; } }

		public Profile(IProfile profile, ProductType productType, IEnumerable<AllocatedAccount> allocatedAccounts)
		{
			_id = profile.Id;
			TradingAccountId = profile.TradingAccountId;
			Name = profile.Name;
			ProfileType = profile.ProfileType;
			ProductType = productType;
			IsDefault = profile.IsDefault;
			// The entries are copied into a new list, so later changes to this list do not touch
			// the caller's collection.
			AllocatedAccounts = new List<AllocatedAccount>(allocatedAccounts);
		}

		public Profile(int? id, int tradingAccountId, ProfileType profileType, string name, ProductType productType, bool isDefault)
		{
			_id = id;
			TradingAccountId = tradingAccountId;
			Name = name;
			ProfileType = profileType;
			ProductType = productType;
			IsDefault = isDefault;
			AllocatedAccounts = new List<AllocatedAccount>();
		}

		public Profile(int tradingAccountId, ProductType productType, bool isDefault)
		{
			// A null id is what SaveProfile sends as the profile Id for this profile.
			_id = null;
			TradingAccountId = tradingAccountId;
			Name = string.Empty;
			ProfileType = ProfileType.Nav;
			ProductType = productType;
			IsDefault = isDefault;
			AllocatedAccounts = new List<AllocatedAccount>();
		}
	}
}
