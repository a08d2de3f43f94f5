using System;
using System.Linq;
using System.Net;
using ValidadorFiscal.Integracao;
using ValidadorFiscal.Integracao.Dominio;
using Xunit;
using Validador = ValidadorFiscal.Integracao.ValidadorFiscal;

namespace Testes
{
    public class ApiValidadorFiscalFixture : IDisposable
    {
        public readonly string Porta = Rede.PortaLivre().ToString();
        private readonly HttpListener api;

        public ApiValidadorFiscalFixture()
        {
            api = ApiValidadorFiscal.Api.Iniciar(int.Parse(Porta), "chave-teste", true);
            Environment.SetEnvironmentVariable("VALIDADOR_FISCAL_PORTA", Porta);
        }

        public void Dispose()
        {
            api.Stop();
        }
    }

    public class ValidadorFiscalTests : IClassFixture<ApiValidadorFiscalFixture>
    {
        private readonly ApiValidadorFiscalFixture api;
        private readonly Validador validador = new Validador("chave-teste");
        private static readonly Random aleatorio = new Random();

        public ValidadorFiscalTests(ApiValidadorFiscalFixture api)
        {
            this.api = api;
        }

        private static Pagamento NovoPagamento()
        {
            return new Pagamento { IdPagamento = aleatorio.Next(1, int.MaxValue), Cnpj = "11222333000181", Valor = 10.5m, CodigoMesAno = "122026" };
        }

        [Fact]
        public void PagamentoEStatusAparecemEmVerificarStatusValidador()
        {
            Pagamento pagamento = NovoPagamento();
            RetornoPagamento retorno = validador.EnviarPagamento(pagamento);
            Assert.Equal("EnviadoAoValidador", retorno.StatusPagamento);

            Assert.True(validador.EnviarStatusPagamento(new StatusPagamento { IdPagamento = pagamento.IdPagamento.ToString(), CodigoSituacaoPagamento = "2", SituacaoPagamento = "Pago", CodigoPeriodo = "4", SituacaoPeriodo = "Aberto", RetencaoISSQN = "7" }) > 0);

            var confirmacao = validador.VerificarStatusValidador(retorno.IdPagamento, pagamento.Cnpj);
            Assert.Equal(pagamento.IdPagamento.ToString(), confirmacao.CodigoPagamento);
            Assert.Equal("Pago", confirmacao.SituacaoPagamento);
            Assert.Equal(4, confirmacao.CodigoPeriodo);
            Assert.Equal("122026", confirmacao.DataPeriodo);
            Assert.Equal(7m, confirmacao.RetencaoISSQN);
        }

        [Fact]
        public void VerificarStatusValidadorSemStatusOuSemPagamento()
        {
            Pagamento pagamento = NovoPagamento();
            RetornoPagamento retorno = validador.EnviarPagamento(pagamento);

            var semStatus = validador.VerificarStatusValidador(retorno.IdPagamento, pagamento.Cnpj);
            Assert.Equal("Pagamento ainda sem status", semStatus.CodigoPagamento);
            Assert.Equal(3, semStatus.CodigoPeriodo);

            var semPagamento = validador.VerificarStatusValidador(retorno.IdPagamento, "99999999000199");
            Assert.Equal(retorno.IdPagamento.ToString(), semPagamento.CodigoPagamento);
            Assert.Equal(3, semPagamento.CodigoPeriodo);
        }

        [Fact]
        public void EnviarRecebimentoTaxa()
        {
            Assert.True(validador.EnviarRecebimentoTaxa(new TaxReceipt { numero_guia_recolhimento = "G-1", valor_fato_gerador = 100m }) > 0);
        }

        [Fact]
        public void RespostaFiscal()
        {
            Assert.NotEqual("0", validador.RespostaFiscal(new PaymentFiscal { transactionId = "T-1", value = 5m }));
        }

        [Fact]
        public void IdFilaZeroDevolveAMensagemDoServico()
        {
            Exception erro = Assert.Throws<Exception>(() => validador.RespostaFiscal(new PaymentFiscal { value = 5m }));
            Assert.Equal("O campo transactionId é obrigatório", erro.Message);
        }

        [Fact]
        public void DadosInvalidosEChaveErrada()
        {
            Exception invalido = Assert.Throws<Exception>(() => validador.EnviarPagamento(new Pagamento { CodigoMesAno = "122026" }));
            Assert.Equal("Os dados informados são inválidos", invalido.Message);
            Assert.Contains("Pagamento.Cnpj", invalido.InnerException.Message);

            Exception negado = Assert.Throws<Exception>(() => new Validador("outra-chave").EnviarRecebimentoTaxa(new TaxReceipt { numero_guia_recolhimento = "G-2" }));
            Assert.Equal("Credenciais incorretas, acesso negado", negado.Message);
        }

        [Fact]
        public void PagamentoGuardadoLocalmenteEEnviadoQuandoAApiVolta()
        {
            Pagamento pagamento = NovoPagamento();
            Environment.SetEnvironmentVariable("VALIDADOR_FISCAL_PORTA", Rede.PortaLivre().ToString());
            try
            {
                Assert.False(validador.VerificarSeApiEstaAcessivel());
                Assert.Equal("SalvoEmArmazenamentoLocal", validador.EnviarPagamento(pagamento).StatusPagamento);
            }
            finally
            {
                Environment.SetEnvironmentVariable("VALIDADOR_FISCAL_PORTA", api.Porta);
            }

            Assert.DoesNotContain(validador.RecuperarDadosLocaisEnviadosParaValidadorFiscal(), enviado => enviado.IdPagamento == pagamento.IdPagamento);
            Assert.True(validador.VerificarSeApiEstaAcessivel());
            validador.EnviarPagamentosEmArmazenamentoLocal();
            Assert.Single(validador.RecuperarDadosLocaisEnviadosParaValidadorFiscal(), enviado => enviado.IdPagamento == pagamento.IdPagamento && enviado.CodigoMesAno == "122026");
        }
    }
}
