/*
 * Supplies DbContextOptions for building a context; the holder disposes the provider when
 * finished.
 */
using Microsoft.EntityFrameworkCore;
using System;

namespace RALVIDOR.DataContext.Interfaces
{
    public interface ISystemDbContextOptionsProvider
        : IDisposable
    {
        DbContextOptions ContextOptions { get; }
    }
}
