#pragma warning disable


namespace IntegradorNFCE.Internal
{
    /// <summary>
    /// Every catch block in both NFC-e method classes reports through this type.
    /// </summary>
    internal sealed class ErrorLogger
    {
    }
}
