using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace ValidadorFiscal.Integracao.Dominio
{
    /// <summary>
    /// Property names are the JSON keys exactly as the service sends them, since no JsonProperty
    /// attributes rename them. A key missing from the reply leaves its string null and paymentValue
    /// at 0.
    /// </summary>
    public class ConfirmacaoPagamentoReturn
    {
        /// <summary>
        /// Código de autorização da transação.
        /// </summary>
        public string authorizationCode { get; set; }
        /// <summary>
        /// Parcela de 6 primeiros números do cartão da transação.
        /// </summary>
        public string bin { get; set; }
        /// <summary>
        /// Nome do titular do cartão da transação.
        /// </summary>
        public string cardHolder { get; set; }
        /// <summary>
        /// Data de expiração do cartão.
        /// </summary>
        public string expirationDate { get; set; }
        /// <summary>
        /// Instituição financeira do cartão da transação.
        /// </summary>
        public string financialInstitution { get; set; }
        /// <summary>
        /// Número de parcelas da transação.
        /// </summary>
        public string installments { get; set; }
        /// <summary>
        /// Parcela de 4 últimos números do cartão da transação.
        /// </summary>
        public string last4 { get; set; }
        /// <summary>
        /// Identificador da transação na PagSeguro.
        /// </summary>
        public string paymentCode { get; set; }
        /// <summary>
        /// Valor efetivo da transação.
        /// </summary>
        public decimal paymentValue { get; set; }
        /// <summary>
        /// Identificador da chamada definido pela sua aplicação e informado no momento da criação das cobranças.
        /// </summary>
        public string requestId { get; set; }
        /// <summary>
        /// Tipo da transação.
        /// </summary>
        public string type { get; set; }
        /// <summary>
        /// Mensagem adicional do status.
        /// </summary>
        public string message { get; set; }
    }
}
