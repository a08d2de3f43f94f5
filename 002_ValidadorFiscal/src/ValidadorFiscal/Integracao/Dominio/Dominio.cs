/*
 * Declares plain data classes for card payments, payment status, transactions, payments and tax
 * receipts. The classes hold only auto-properties and no logic. Some properties carry
 * RequiredAttribute with Portuguese messages, which take effect only when the DataAnnotations
 * validator runs over an instance. For a string property, Required fails on null, empty or
 * whitespace-only text.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace ValidadorFiscal.Integracao.Dominio
{
    /// <summary>
    /// Holds card-receipt details (Nsu, NumerodeAprovacao, Bandeira) and transaction details
    /// (transactionId, value, transactionDate) in one flat object. Property names keep their mixed
    /// casing, which matters wherever they are matched by name.
    /// </summary>
    public class PaymentFiscal
    {
        public int idFila { get; set; }

        public String ChaveAcesso { get; set; }

        public String cnpj { get; set; }

        public String Nsu { get; set; }

        public String NumerodeAprovacao { get; set; }

        public String Bandeira { get; set; }

        public String Adquirente { get; set; }

        public String NumeroDocumento { get; set; }

        public String ImpressaoFiscal { get; set; }

        public String transactionId { get; set; }

        public String creditorDocument { get; set; }

        public String creditorName { get; set; }

        public DateTime transactionDate { get; set; }

        public String city { get; set; }

        public decimal value { get; set; }

        public String taxDocumentNumber { get; set; }

        public bool sendNotification { get; set; }

        public String email { get; set; }
    }
    /// <summary>
    /// Every property is a string, including the amounts, ids and dates, so values keep whatever
    /// text form they were given. Nothing is parsed or checked here.
    /// </summary>
    public class StatusPagamento
    {
        public String CodigoAutorizacao {get; set; }
        public String Bin { get; set; }
        public String DonoCartao { get; set; }
        public String DataExpiracao { get; set; }
        public String InstituicaoFinanceira { get; set; }
        public String Parcelas { get; set; }
        public String UltimosQuatroDigitos { get; set; }
        public String CodigoPagamento { get; set; }
        public String ValorPagamento { get; set; }
        public String IdFila { get; set; }
        public String Tipo { get; set; }
        public String IdPagamento { get; set; }
        public String CodigoSituacaoPagamento { get; set; }
        public String SituacaoPagamento { get; set; }
        public String DataFechamentoHoraFechamento { get; set; }
        public String CodigoPeriodo { get; set; }
        public String SituacaoPeriodo { get; set; }
        public String RetencaoISSQNCalculada { get; set; }
        public String RetencaoISSQNPositiva { get; set; }
        public String RetencaoISSQN { get; set; }
        public String DataCalculoRetencao { get; set; }
        public String DataValidacaoRetencao { get; set; }
    }
    public class Transacao
    {
        public int Id { get; set; }
        [Required(ErrorMessage = "O campo Transacao.ValorTransacao é obrigatório")]
        public decimal ValorTransacao { get; set; }
        public string TipoPagamento { get; set; }
        public string BandeiraCartao { get; set; }
        [Required(ErrorMessage = "O campo Transacao.QuantidadeParcelas é obrigatório")]
        public int QuantidadeParcelas { get; set; }
        [Required(ErrorMessage = "O campo Transacao.DataTransacao é obrigatório")]
        public DateTime DataTransacao { get; set; }
        /// <summary>
        /// ReferenciaTransacao is the only Required string in Transacao, so it is the one member
        /// here that an empty value makes invalid.
        /// </summary>
        [Required(ErrorMessage = "O campo Transacao.ReferenciaTransacao é obrigatório")]
        public string ReferenciaTransacao { get; set; }
        public int TempoEspera { get; set; }
        public int CodigoMetodoPagamento { get; set; }
        public string DescricacaoFatura { get; set; }
    }
    /// <summary>
    /// Has the same names as the first eleven properties of StatusPagamento, but here
    /// ValorPagamento is decimal and IdFila is int, so an unset value reads as 0 rather than null.
    /// </summary>
    public class ConfirmacaoPagamento
    {
        public String CodigoAutorizacao { get; set; }
        public String Bin { get; set; }
        public String DonoCartao { get; set; }
        public String DataExpiracao { get; set; }
        public String InstituicaoFinanceira { get; set; }
        public String Parcelas { get; set; }
        public String UltimosQuatroDigitos { get; set; }
        public String CodigoPagamento { get; set; }
        public decimal ValorPagamento { get; set; }
        public int IdFila { get; set; }
        public String Tipo { get; set; }
    }
    /// <summary>
    /// IdArmazenamentoLocal is set by the local store; the service never sees it.
    /// </summary>
    public class Pagamento
    {
        public int IdArmazenamentoLocal { get; set; }
        public int IdPagamento { get; set; }
        /// <summary>
        /// Cnpj and CodigoMesAno are the two Required members of Pagamento. Every other field,
        /// including both creditor identifiers, may be left null or zero.
        /// </summary>
        [Required(ErrorMessage = "O campo Pagamento.Cnpj é obrigatório")]
        public String Cnpj { get; set; }
        public decimal Valor { get; set; }
        public String CodigoIbgeMunicipio { get; set; }
        public String MunicipioFavorecido { get; set; }
        public decimal ValorDocumento { get; set; }
        [Required(ErrorMessage = "O campo Pagamento.CodigoMesAno é obrigatório")]
        public String CodigoMesAno { get; set; }
        public String CredorCpf { get; set; }
        public String CredorCnpj { get; set; }
        public bool CredorIsento { get; set; }
        public bool CredorRuralProdutor { get; set; }
        public String RazaoSocialFavorecido { get; set; }
        public String EnderecoFavorecido { get; set; }
        public String EmailFavorecido { get; set; }
    }
    /// <summary>
    /// Property names use snake_case, unlike the other classes, so code that matches names must use
    /// them exactly as written.
    /// </summary>
    public class TaxReceipt
    {
        public DateTime datafato_gerador { get; set; }
        public decimal valor_fato_gerador { get; set; }
        public decimal valor_base_de_calculo { get; set; }
        public decimal valor_iss_retido { get; set; }
        public String situacao_fato_gerador { get; set; }
        /// <summary>
        /// numero_guia_recolhimento is the only Required member. The date and amounts default to
        /// DateTime.MinValue and 0 when not set.
        /// </summary>
        [Required(ErrorMessage = "O campo TaxReceipt.numero_guia_recolhimento é obrigatório")]
        public String numero_guia_recolhimento { get; set; }
    }
}
