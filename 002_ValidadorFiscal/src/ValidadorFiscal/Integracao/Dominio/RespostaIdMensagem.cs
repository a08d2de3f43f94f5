/*
 * Holds an id, message, request id and two separately cased status strings from a reply.
 */
namespace ValidadorFiscal.Integracao.Dominio
{
    public class RespostaIdMensagem
    {
        public string Id { get; set; }
        public string message { get; set; }
        /// <summary>
        /// Status and status differ only in case, so each keeps its own value.
        /// </summary>
        public string Status { get; set; }
        public string request_id { get; set; }
        public string status { get; set; }
    }
}
