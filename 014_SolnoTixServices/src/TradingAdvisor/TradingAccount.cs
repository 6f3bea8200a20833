/*
 * Describes a managed trading account. Setting ProductTypeId also sets ProductType and a
 * description from EnumHelper, and that description feeds FullDisplayName.
 */
using IxneDor.Helpers;
using SolnoTix.Enums;
using SolnoTix.Services.DataObjects;

namespace SolnoTix.Services.TradingAdvisor
{
	public class TradingAccount
	{
		private int _productTypeId;

		public int ClientAccountId { get; set; }
		public int TradingAccountId { get; set; }
		public string TradingAccountCode { get; set; }

		public int ProductTypeId
		{
			get { return _productTypeId; }
			// This setter keeps three values in step. Assigning ProductType or ProductDescription
			// directly leaves the other two unchanged.
			set
			{
				_productTypeId = value;
				ProductType = (ProductType)value;
				ProductDescription = EnumHelper.GetDescription(ProductType);
			}
		}

		public string ProductDescription { get; set; }
		public ProductType ProductType { get; set; }

		public string TradingAccountName { get; set; }
		/// <summary>
		/// For example, name "Smith" and code "AB12" give "Smith - AB12".
		/// </summary>
		public string DisplayName { get { return string.Format("{0} - {1}", TradingAccountName, TradingAccountCode); } }
		public string FullDisplayName
		{
			get
			{
				// The description is appended only when it is non-empty, for example "Smith - AB12
				// - Desc".
				if (!string.IsNullOrEmpty(ProductDescription))
				{
					return $"{DisplayName} - {ProductDescription}";
				}

				return DisplayName;
			}
		}

		public TradingAccount(ClientTradingAccountDTO dto, int clientAccountId)
		{
			TradingAccountId = dto.TradingAccountId;
			TradingAccountCode = dto.TradingAccountCode;
			ProductTypeId = dto.ProductTypeId;
			TradingAccountName = dto.TradingAccountName;
			ClientAccountId = clientAccountId;
		}

		/// <summary>
		/// Used for MasterTradingAccount, where ProductTypeId is never set. The description
		/// therefore stays null and FullDisplayName equals DisplayName.
		/// </summary>
		public TradingAccount()
		{
		}

		public override string ToString()
		{
			return string.Format("TAId={0} DisplayName", TradingAccountId);
		}
	}
}
