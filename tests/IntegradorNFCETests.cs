using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using IntegradorNFCE;
using Xunit;

namespace Testes
{
    public class ServicoNFCEFixture : IDisposable
    {
        private readonly HttpListener servico;

        public ServicoNFCEFixture()
        {
            int porta = Rede.PortaLivre();
            servico = ServicoNFCE.Servico.Iniciar(porta);
            Environment.SetEnvironmentVariable("NFCE_URL_PRODUCAO", "http://localhost:" + porta + "/producao/");
            Environment.SetEnvironmentVariable("NFCE_URL_HOMOLOGACAO", "http://localhost:" + porta + "/homologacao/");
        }

        public void Dispose()
        {
            servico.Stop();
        }
    }

    public static class Rede
    {
        public static int PortaLivre()
        {
            var ouvinte = new TcpListener(IPAddress.Loopback, 0);
            ouvinte.Start();
            int porta = ((IPEndPoint)ouvinte.LocalEndpoint).Port;
            ouvinte.Stop();
            return porta;
        }
    }

    public class IntegradorNFCETests : IClassFixture<ServicoNFCEFixture>
    {
        private const string Credenciais = "{\"CnpjContribuinte\":\"11222333000181\",\"InscricaoEstadualContribuinte\":\"123\",\"CnpjSoftwarehouse\":\"44555666000199\",\"SoftwarehouseKey\":\"chave\"}";
        private static readonly string Log = Path.Combine(AppContext.BaseDirectory, "Logs", "IntegradorNFCE.log");

        public static IEnumerable<object[]> Chamadas()
        {
            string c = Credenciais;
            yield return new object[] { "producao", "AuthorizeBatch", (Func<string>)(() => MetodosNFCEProducao.NfeAutorizacaoLote12("<nfe/>", "ID-9", "4.00", "35", "1", "2026-12-13", "10.00", c, "7")) };
            yield return new object[] { "producao", "ReceiveEvent", (Func<string>)(() => MetodosNFCEProducao.RecepcaoEvento("<nfe/>", "7", "ID-9", "4.00", "35", "1", "2026-12-13", "10.00", c)) };
            yield return new object[] { "producao", "AuthorizeZippedBatch", (Func<string>)(() => MetodosNFCEProducao.NfeAutorizacaoLoteZip12("<nfe/>", "7", "ID-9", "4.00", "35", c)) };
            yield return new object[] { "producao", "BatchAuthorizationResult", (Func<string>)(() => MetodosNFCEProducao.NfeRetAutorizacaoLote12("<nfe/>", "7", "ID-9", "4.00", "35", c)) };
            yield return new object[] { "producao", "DisableNumbers", (Func<string>)(() => MetodosNFCEProducao.NfeInutilizacao2Soap12("<nfe/>", "7", "ID-9", "4.00", "35", "1", "2026-12-13", "10.00", c)) };
            yield return new object[] { "producao", "QueryNfce", (Func<string>)(() => MetodosNFCEProducao.NfeConsulta2Soap12("<nfe/>", "7", "ID-9", "4.00", "35", c)) };
            yield return new object[] { "producao", "ServiceStatus", (Func<string>)(() => MetodosNFCEProducao.NfeStatusServico2Soap12("<nfe/>", "7", "ID-9", "4.00", "35", c)) };
            yield return new object[] { "producao", "QueryRegistry", (Func<string>)(() => MetodosNFCEProducao.CadConsultaCadastro2Soap12("<nfe/>", "7", "ID-9", "4.00", "35", c)) };
            yield return new object[] { "homologacao", "TestAuthorizeBatch", (Func<string>)(() => MetodosNFCEHomologacao.HNfeAutorizacaoLote12("<nfe/>", "ID-9", "4.00", "35", "1", "2026-12-13", "10.00", c, "7")) };
            yield return new object[] { "homologacao", "TestReceiveEvent", (Func<string>)(() => MetodosNFCEHomologacao.HRecepcaoEvento("<nfe/>", "7", "ID-9", "4.00", "35", "1", "2026-12-13", "10.00", c)) };
            yield return new object[] { "homologacao", "TestAuthorizeZippedBatch", (Func<string>)(() => MetodosNFCEHomologacao.HNfeAutorizacaoLoteZip12("<nfe/>", "7", "ID-9", "4.00", "35", c)) };
            yield return new object[] { "homologacao", "TestBatchAuthorizationResult", (Func<string>)(() => MetodosNFCEHomologacao.HNfeRetAutorizacaoLote12("<nfe/>", "7", "ID-9", "4.00", "35", c)) };
            yield return new object[] { "homologacao", "TestDisableNumbers", (Func<string>)(() => MetodosNFCEHomologacao.HNfeInutilizacao2Soap12("<nfe/>", "7", "ID-9", "4.00", "35", "1", "2026-12-13", "10.00", c)) };
            yield return new object[] { "homologacao", "TestQueryNfce", (Func<string>)(() => MetodosNFCEHomologacao.HNfeConsulta2Soap12("<nfe/>", "7", "ID-9", "4.00", "35", c)) };
            yield return new object[] { "homologacao", "TestServiceStatus", (Func<string>)(() => MetodosNFCEHomologacao.HNfeStatusServico2Soap12("<nfe/>", "7", "ID-9", "4.00", "35", c)) };
            yield return new object[] { "homologacao", "TestQueryRegistry", (Func<string>)(() => MetodosNFCEHomologacao.HCadConsultaCadastro2Soap12("<nfe/>", "7", "ID-9", "4.00", "35", c)) };
        }

        [Theory]
        [MemberData(nameof(Chamadas))]
        public void CadaMetodoRecebeARespostaDaSuaOperacao(string servico, string operacao, Func<string> chamada)
        {
            string resposta = chamada();

            Assert.Contains("<servico>" + servico + "</servico>", resposta);
            Assert.Contains("<operacao>" + operacao + "</operacao>", resposta);
            Assert.Contains("<cUF>35</cUF>", resposta);
            Assert.Contains("<Identificador>ID-9</Identificador>", resposta);
            Assert.Contains("<NumeroSessao>7</NumeroSessao>", resposta);
            Assert.Contains("<CnpjContribuinte>11222333000181</CnpjContribuinte>", resposta);
            Assert.Contains("<situacao>Aceito</situacao>", resposta);
        }

        [Fact]
        public void FalhaDevolveVazioERegistraNoLog()
        {
            Assert.Equal("", MetodosNFCEProducao.NfeConsulta2Soap12("<nfe/>", dadosIntegrador: "{ nao e json"));
            Assert.Contains("JsonReaderException", File.ReadAllLines(Log)[^1]);

            string endereco = Environment.GetEnvironmentVariable("NFCE_URL_HOMOLOGACAO");
            Environment.SetEnvironmentVariable("NFCE_URL_HOMOLOGACAO", "http://localhost:" + Rede.PortaLivre() + "/homologacao/");
            try
            {
                Assert.Equal("", MetodosNFCEHomologacao.HNfeStatusServico2Soap12("<nfe/>", dadosIntegrador: Credenciais));
                Assert.Contains("HttpRequestException", File.ReadAllLines(Log)[^1]);
            }
            finally
            {
                Environment.SetEnvironmentVariable("NFCE_URL_HOMOLOGACAO", endereco);
            }
        }
    }
}
