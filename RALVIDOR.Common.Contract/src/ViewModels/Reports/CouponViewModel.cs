/*
 * Report row for one alliance: its number and the captain and round 1 and round 2 team numbers,
 * each nullable until chosen.
 */
namespace RALVIDOR.Common.Contract.ViewModels.Reports
{
    public class CouponViewModel
    {
        public int Alliance_Number { get; set; }
        public int? Alliance_CaptainTeamNumber { get; set; }
        public int? Alliance_Round1TeamNumber { get; set; }
        public int? Alliance_Round2TeamNumber { get; set; }
    }
}
