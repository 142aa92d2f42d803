using System;
using Xunit;
using Xunit.Abstractions;

namespace RALVIDOR.Match.Tests
{
    public class Scratch
    {
        private readonly ITestOutputHelper output;
        public Scratch(ITestOutputHelper o) { output = o; }

        static int Lazy(bool flag)
        {
            if (flag) { var x = System.Windows.Application.Current; return x == null ? 2 : 3; }
            return 1;
        }

        [Fact]
        public void JitProbe()
        {
            try { output.WriteLine("lazy(false)=" + Lazy(false)); } catch (Exception e) { output.WriteLine("false threw " + e.GetType() + ": " + e.Message); }
            try { output.WriteLine("lazy(true)=" + Lazy(true)); } catch (Exception e) { output.WriteLine("true threw " + e.GetType() + ": " + e.Message); }
        }
    }
}
