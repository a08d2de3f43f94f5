namespace IntegradorNFCE.Internal
{
    /// <summary>
    /// Each mapper sets one property of the request to the value it is given, unchanged.
    /// </summary>
    internal static class CredentialsMapper
    {
        internal static void Apply(NfceRequest requisicao, string valor)
        {
            requisicao.CnpjContribuinte = valor;
        }
    }

    internal static class ContribuinteMapper
    {
        internal static void Apply(NfceRequest requisicao, string valor)
        {
            requisicao.InscricaoEstadualContribuinte = valor;
        }
    }

    internal static class SoftwarehouseMapper
    {
        internal static void Apply(NfceRequest requisicao, string valor)
        {
            requisicao.CnpjSoftwarehouse = valor;
        }
    }

    internal static class KeyMapper
    {
        internal static void Apply(NfceRequest requisicao, string valor)
        {
            requisicao.SoftwarehouseKey = valor;
        }
    }

    internal static class SessionMapper
    {
        internal static void Apply(NfceRequest requisicao, string valor)
        {
            requisicao.NumeroSessao = valor;
        }
    }

    internal static class IdentifierMapper
    {
        internal static void Apply(NfceRequest requisicao, string valor)
        {
            requisicao.Identificador = valor;
        }
    }

    internal static class VersionMapper
    {
        internal static void Apply(NfceRequest requisicao, string valor)
        {
            requisicao.versaoDados = valor;
        }
    }

    internal static class StateCodeMapper
    {
        internal static void Apply(NfceRequest requisicao, string valor)
        {
            requisicao.cUF = valor;
        }
    }

    internal static class ServiceTypeMapper
    {
        internal static void Apply(NfceRequest requisicao, string valor)
        {
            requisicao.NFCENFE = valor;
        }
    }

    internal static class OperationMapper
    {
        internal static void Apply(NfceRequest requisicao, string valor)
        {
            requisicao.method = valor;
        }
    }

    internal static class ResponseFormatMapper
    {
        internal static void Apply(NfceRequest requisicao, string valor)
        {
            requisicao.NFCEXmRetorno = valor;
        }
    }

    internal static class PayloadMapper
    {
        internal static void Apply(NfceRequest requisicao, string valor)
        {
            requisicao.NFCEXmlString = valor;
        }
    }

    internal static class NfceNumberMapper
    {
        internal static void Apply(NfceRequest requisicao, string valor)
        {
            requisicao.NumeroCFe = valor;
        }
    }

    internal static class NfceDateMapper
    {
        internal static void Apply(NfceRequest requisicao, string valor)
        {
            requisicao.DataHoraCfeGerado = valor;
        }
    }

    internal static class NfceValueMapper
    {
        internal static void Apply(NfceRequest requisicao, string valor)
        {
            requisicao.ValorNFCE = valor;
        }
    }
}
