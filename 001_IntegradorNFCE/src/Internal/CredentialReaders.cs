namespace IntegradorNFCE.Internal
{
    /// <summary>
    /// Each reader gives one value of the deserialized dadosIntegrador credentials.
    /// </summary>
    internal static class CredentialsReader
    {
        internal static string Read(Credentials credenciais)
        {
            return credenciais.CnpjContribuinte;
        }
    }

    internal static class ContribuinteReader
    {
        internal static string Read(Credentials credenciais)
        {
            return credenciais.InscricaoEstadualContribuinte;
        }
    }

    internal static class SoftwarehouseReader
    {
        internal static string Read(Credentials credenciais)
        {
            return credenciais.CnpjSoftwarehouse;
        }
    }

    internal static class KeyReader
    {
        internal static string Read(Credentials credenciais)
        {
            return credenciais.SoftwarehouseKey;
        }
    }
}
