using System;

namespace IntegradorNFCE.Internal
{
    /// <summary>
    /// The exception's type, message, inner exceptions and stack trace as one string.
    /// </summary>
    internal static class ExceptionFormatter
    {
        internal static string Format(Exception erro)
        {
            return erro.ToString();
        }
    }
}
