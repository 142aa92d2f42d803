/*
 * Declares an internal result type that adds no members to DataResult; its parameterless
 * constructor only calls the base constructor, so it behaves as DataResult does.
 */
using RALVIDOR.Infrastructure.Views;
using RALVIDOR.Match.Module.Events;
using Microsoft.Practices.Composite.Logging;
using Microsoft.Practices.Composite.Events;
using RALVIDOR.Match.Module.Data;
using Microsoft.Practices.Composite.Wpf.Commands;
using Microsoft.Practices.Composite.Wpf.Events;
using RALVIDOR.Match.Module.Views;
using RALVIDOR.Infrastructure.Services;
using RALVIDOR.Infrastructure.Models;
using RALVIDOR.Contract;
using RALVIDOR.Infrastructure.Exceptions;
using RALVIDOR.Contract.Service;

namespace RALVIDOR.Match.Module.Controllers
{
    internal class MatchResult : DataResult
    {
        public MatchResult()
            : base()
        {
        }
    }
}
