/*
 * Sponsor name plus an image with optional width and height.
 */
namespace RALVIDOR.Contract {
	public class AwardSponsor {
		public string SponsorName { get; set; }
		public string Image { get; set; }
		public int? Image_Width { get; set; }
		public int? Image_Height { get; set; }
	}
}
