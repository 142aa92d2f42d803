/*
 * Declares an event's node in the results tree: its event code, a settable reference up to the
 * season view, and its matches as Owned items.
 */
using System;

using Autofac.Features.OwnedInstances;

using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.Contract.Interfaces.Azure.ViewItems
{
    public interface IWebEventViewItem
    {
        IWebSeasonViewModel Parent { get; set; }
        String EventCode { get; set; }
        Owned<IWebMatchViewItem>[] Matches { get; set; }
    }
}
