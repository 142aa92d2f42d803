/*
 * Groups coupon rows and event records in a DataResult subtype, both starting as empty lists.
 */
using RALVIDOR.Common.Contract.ViewModels.Reports;
using RALVIDOR.Infrastructure.Views;
using System.Collections.Generic;

namespace RALVIDOR.Reports.Module.Controllers
{
    internal class CouponsDataResult : DataResult
    {
        private List<FIRSTEventViewModel> thisEvent = new();

        public CouponsDataResult()
        {
            // Set in the constructor rather than by a field initializer, but the effect is the
            // same: Coupons is never null on a new instance.
            Coupons = new List<CouponViewModel>();
        }

        public List<CouponViewModel> Coupons { get; set; }
        public List<FIRSTEventViewModel> Event
        {
            get => thisEvent; set => thisEvent = value;
        }
    }
}
