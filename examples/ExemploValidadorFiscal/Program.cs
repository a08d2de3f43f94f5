// Calls the Validador Fiscal library as an ERP would. Start the stand-in first and set
// VALIDADOR_FISCAL_PORTA (see README); the access key is the first argument.
using System;
using ValidadorFiscal.Integracao;
using ValidadorFiscal.Integracao.Dominio;

var validador = new ValidadorFiscal.Integracao.ValidadorFiscal(args[0]);

var pagamento = new Pagamento { IdPagamento = 1001, Cnpj = "11222333000181", Valor = 150.75m, CodigoMesAno = "122026", RazaoSocialFavorecido = "Fornecedor Exemplo" };
RetornoPagamento retorno = validador.EnviarPagamento(pagamento);
Console.WriteLine("EnviarPagamento: " + retorno.StatusPagamento + ", id " + retorno.IdPagamento);

int idStatus = validador.EnviarStatusPagamento(new StatusPagamento { IdPagamento = "1001", CodigoSituacaoPagamento = "2", SituacaoPagamento = "Pago", CodigoPeriodo = "1", SituacaoPeriodo = "Aberto", RetencaoISSQN = "7.54" });
Console.WriteLine("EnviarStatusPagamento: id " + idStatus);

var confirmacao = validador.VerificarStatusValidador(retorno.IdPagamento, pagamento.Cnpj);
Console.WriteLine("VerificarStatusValidador: CodigoPagamento " + confirmacao.CodigoPagamento + ", SituacaoPagamento " + confirmacao.SituacaoPagamento
    + ", CodigoPeriodo " + confirmacao.CodigoPeriodo + ", SituacaoPeriodo " + confirmacao.SituacaoPeriodo + ", DataPeriodo " + confirmacao.DataPeriodo + ", RetencaoISSQN " + confirmacao.RetencaoISSQN);
