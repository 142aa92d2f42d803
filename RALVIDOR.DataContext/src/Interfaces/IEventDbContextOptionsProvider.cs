/*
 * Supplies prebuilt EF Core context options through a disposable provider.
 */
using Microsoft.EntityFrameworkCore;
using System;

namespace RALVIDOR.DataContext.Interfaces
{
    public interface IEventDbContextOptionsProvider : IDisposable
    {
        DbContextOptions ContextOptions { get; }
    }
}
