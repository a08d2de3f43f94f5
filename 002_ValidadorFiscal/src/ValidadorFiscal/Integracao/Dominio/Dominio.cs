using System;
using System.ComponentModel.DataAnnotations;

namespace ValidadorFiscal.Integracao.Dominio
{
    public class PaymentFiscal
    {
        /// <summary>
        /// Queue id is an int, as in ConfirmacaoPagamento.IdFila, but a string in StatusPagamento.
        /// </summary>
        public int idFila { get; set; }

        public String ChaveAcesso { get; set; }

        public String cnpj { get; set; }

        public String Nsu { get; set; }

        public String NumerodeAprovacao { get; set; }

        public String Bandeira { get; set; }

        public String Adquirente { get; set; }

        public String NumeroDocumento { get; set; }

        public String ImpressaoFiscal { get; set; }
    }
    /// <summary>
    /// Every field is a string, including ValorPagamento and IdFila, which ConfirmacaoPagamento
    /// holds as decimal and int, so copying between the two needs parsing.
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
    }
    public class Transacao
    {
        public int Id { get; set; }
        /// <summary>
        /// Required never fails on value types, since decimal, int and DateTime always hold a value
        /// (0 or DateTime.MinValue when unset). Of the four required fields, only
        /// ReferenciaTransacao can fail, when null, empty or whitespace.
        /// </summary>
        [Required(ErrorMessage = "O campo Transacao.ValorTransacao é obrigatório")]
        public decimal ValorTransacao { get; set; }
        public string TipoPagamento { get; set; }
        public string BandeiraCartao { get; set; }
        [Required(ErrorMessage = "O campo Transacao.QuantidadeParcelas é obrigatório")]
        public int QuantidadeParcelas { get; set; }
        [Required(ErrorMessage = "O campo Transacao.DataTransacao é obrigatório")]
        public DateTime DataTransacao { get; set; }
        [Required(ErrorMessage = "O campo Transacao.ReferenciaTransacao é obrigatório")]
        public string ReferenciaTransacao { get; set; }
        public int TempoEspera { get; set; }
        public int CodigoMetodoPagamento { get; set; }
        public string DescricacaoFatura { get; set; }
    }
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
}
