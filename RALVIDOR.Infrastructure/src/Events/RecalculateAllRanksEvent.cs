/*
 * Composite WPF event whose subscribers receive a single Int32 payload.
 */
namespace RALVIDOR.Infrastructure.Events
{
    using System;
    using Microsoft.Practices.Composite.Wpf.Events;

    public class RecalculateAllRanksEvent : CompositeWpfEvent<Int32>
    {
    }
}
