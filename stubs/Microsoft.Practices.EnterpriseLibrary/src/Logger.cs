// Stand-in for Microsoft.Practices.EnterpriseLibrary.Logging.Logger (Enterprise Library logging block): writes the
// entry to the .NET trace listeners under its category.
using System.Diagnostics;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    public static class Logger
    {
        public static void Write(object message, string category, int priority)
        {
            Trace.WriteLine(message, category);
        }
    }
}
