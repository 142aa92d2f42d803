/*
 * Holds an award's sponsor, image and last-modified details for printing; image width and height
 * are nullable, so an unknown size is carried as null rather than zero.
 */
using System;

using RALVIDOR.DataModel.TablesV1;

namespace RALVIDOR.Common.Contract
{
    /// <summary>
    /// An award detail intended for printing.
    /// </summary>
    public class AwardDetailInfo
    {
        public string SponsorName { get; set; }

        public string Image { get; set; }

        public int? Image_Width { get; set; }

        public int? Image_Height { get; set; }

        public string ModifiedBy { get; set; }

        public DateTime? ModifiedOn { get; set; }
    }
}
