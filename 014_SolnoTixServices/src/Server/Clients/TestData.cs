/*
 * Fixed sample data: two client messages, the second marked mandatory, and a banner response of
 * three banners whose Order values run 3, 2, 1 against Ids 1, 2, 3.
 */
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Responses;
using System.Threading.Tasks;

namespace SolnoTix.Services.Server.Clients
{
    internal static class TestData
	{
		public static readonly ClientMessageDTO[] ClientMessages = 
		{
			new ClientMessageDTO {Id = 1, Headline = "Message 1", Message = " message <a href='https://www.tut.by'> tut</a>", ImageUri = "icon_message"},
			new ClientMessageDTO {Id = 2, Headline = "Message 2", Message = " message <a href='https://www.google.by'> google</a>", IsMandatory = true},
		};

		/// <summary>
		/// Each read returns a new completed task wrapping the same shared array, so changes to its
		/// elements are seen by every caller.
		/// </summary>
		public static Task<ClientMessageDTO[]> TaskClientMessages
		{
			get
			{
				return Task.FromResult(ClientMessages);
			}
		}

		public static readonly BannersResponseDTO BannersResponseDTO =
			new BannersResponseDTO
			{
				Banners = new BannerDTO[]
				{
					new BannerDTO {Id = 1, Name = "Banner 1", Link = "https://www.tut.by", Text = "Some banner", Order = 3},
					new BannerDTO {Id = 2, Name = "Banner 2", Link = "https://www.tut.by", Text = "Some banner", Order = 2},
					new BannerDTO {Id = 3, Name = "Banner 3", Link = "https://www.tut.by", Text = "Some banner", Order = 1},
				}
			};

		public static Task<BannersResponseDTO> TaskBanhners => Task.FromResult(BannersResponseDTO);
	}
}
