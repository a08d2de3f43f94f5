using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using ValidadorFiscal.Integracao.Dominio;

namespace ValidadorFiscal.Integracao
{
    /// <summary>
    /// The local store ("banco de dados local"): payments that could not be sent wait in
    /// ArmazenamentoLocal/pagamentos.json beside the assembly, and stay there as sent once they
    /// reach the validator.
    /// </summary>
    internal sealed class ArmazenamentoLocal
    {
        private static readonly object trava = new object();

        private sealed class Dados
        {
            public List<Pagamento> Armazenados = new List<Pagamento>();
            public List<Pagamento> Enviados = new List<Pagamento>();
        }

        /// <summary>
        /// A payment that already waits here keeps its row and its IdArmazenamentoLocal.
        /// </summary>
        public int ArmazenarPagamentoLocalmente(Pagamento pagamento)
        {
            lock (trava)
            {
                Dados dados = Ler();
                if (!dados.Armazenados.Any(armazenado => armazenado.IdArmazenamentoLocal == pagamento.IdArmazenamentoLocal))
                {
                    pagamento.IdArmazenamentoLocal = dados.Armazenados.Concat(dados.Enviados).Select(armazenado => armazenado.IdArmazenamentoLocal).DefaultIfEmpty().Max() + 1;
                    dados.Armazenados.Add(pagamento);
                    Gravar(dados);
                }

                return pagamento.IdArmazenamentoLocal;
            }
        }

        public List<Pagamento> ObterPagamentosArmazenadosLocalmente()
        {
            lock (trava)
            {
                return Ler().Armazenados;
            }
        }

        public void RemoverPagamentoArmazenadoLocalmente(int idArmazenamentoLocal, string codigoMesAno)
        {
            lock (trava)
            {
                Dados dados = Ler();
                Pagamento pagamento = dados.Armazenados.FirstOrDefault(armazenado => armazenado.IdArmazenamentoLocal == idArmazenamentoLocal && armazenado.CodigoMesAno == codigoMesAno);
                if (pagamento != null)
                {
                    dados.Armazenados.Remove(pagamento);
                    dados.Enviados.Add(pagamento);
                    Gravar(dados);
                }
            }
        }

        public List<Pagamento> ObterPagamentosEnviadosParaValidadorFiscal()
        {
            lock (trava)
            {
                return Ler().Enviados;
            }
        }

        private static string Arquivo
        {
            get
            {
                return Path.Combine(Path.GetDirectoryName(typeof(ArmazenamentoLocal).Assembly.Location), "ArmazenamentoLocal", "pagamentos.json");
            }
        }

        private static Dados Ler()
        {
            return File.Exists(Arquivo) ? JsonConvert.DeserializeObject<Dados>(File.ReadAllText(Arquivo)) : new Dados();
        }

        private static void Gravar(Dados dados)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Arquivo));
            File.WriteAllText(Arquivo, JsonConvert.SerializeObject(dados));
        }
    }
}
