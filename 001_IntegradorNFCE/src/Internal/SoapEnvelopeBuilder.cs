namespace IntegradorNFCE.Internal
{
    /// <summary>
    /// Sealed and internal: no type outside this assembly can use or extend it.
    /// </summary>
    internal sealed class SoapEnvelopeBuilder
    {
    }
}
