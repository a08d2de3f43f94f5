using Newtonsoft.Json;

namespace IntegradorNFCE.Internal
{
    /// <summary>
    /// The request as JSON, with its null properties written as null.
    /// </summary>
    internal static class RequestSerializer
    {
        internal static string Serialize(NfceRequest requisicao)
        {
            return JsonConvert.SerializeObject(requisicao);
        }
    }
}
