namespace BaseWeb.Common.Utilities
{
    /// <summary>
    /// Hands a page model to a view component as its "model" argument.
    /// </summary>
    public class webModelInstance<T>
    {
        public webModelInstance(T modelParam)
        {
            model = modelParam;
        }

        public T model { get; }
    }
}
