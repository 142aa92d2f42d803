/*
 * Declares the root of the results tree: a season year, an optional tournament level and the
 * season's events as Owned items.
 */
using System;

using Autofac.Features.OwnedInstances;

using RALVIDOR.Common.Base.Enums;

namespace RALVIDOR.Contract.Interfaces.Azure.ViewItems
{
    public interface IWebSeasonViewModel
    {
        Int32 Season { get; set; }
        TournamentLevel? Level { get; set; }
        Owned<IWebEventViewItem>[] Events { get; set; }
    }
}
