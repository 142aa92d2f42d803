/*
 * Custom exception with only a parameterless constructor, so it carries the default message.
 */
namespace RALVIDOR.Infrastructure.Exceptions
{
    using System;

    public class ValidationException : Exception
    {
        #region Constructors

        public ValidationException()
        {
        }

        #endregion Constructors
    }
}
