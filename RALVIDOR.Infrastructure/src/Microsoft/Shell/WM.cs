namespace Microsoft.Shell
{
    /// <summary>
    /// Windows message ids, as NativeMethods.MessageHandler receives them. No member is used yet.
    /// </summary>
    internal enum WM
    {
    }
}
