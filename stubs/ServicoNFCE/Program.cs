// Stand-in for the NFC-e authorization services (production and test), which can't be had here.
// It authorizes nothing: for each SOAP 1.2 post it answers which service and which operation
// (the SOAP action) it received, echoes cUF, versaoDados, Identificador, numeroSessao and
// CnpjContribuinte from the request, and gives a protocol number that grows with each accepted
// request. A request whose dados (NFCEXmlString) is empty is answered with a rejection.
// Usage: dotnet run --project stubs/ServicoNFCE -- <port>
// Production address: http://localhost:<port>/producao/   Test address: http://localhost:<port>/homologacao/
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;

namespace ServicoNFCE
{
    public static class Servico
    {
        private static readonly XNamespace soap = "http://www.w3.org/2003/05/soap-envelope";
        private static long protocolo;

        public static void Main(string[] args)
        {
            Iniciar(int.Parse(args[0]));
            Console.WriteLine("Serviço NFC-e (stand-in) em http://localhost:" + args[0] + "/producao/ e /homologacao/");
            Thread.Sleep(Timeout.Infinite);
        }

        public static HttpListener Iniciar(int porta)
        {
            var ouvinte = new HttpListener();
            ouvinte.Prefixes.Add("http://localhost:" + porta + "/producao/");
            ouvinte.Prefixes.Add("http://localhost:" + porta + "/homologacao/");
            ouvinte.Start();
            new Thread(() =>
            {
                while (ouvinte.IsListening)
                {
                    try
                    {
                        Responder(ouvinte.GetContext());
                    }
                    catch (HttpListenerException)
                    {
                    }
                }
            }) { IsBackground = true }.Start();
            return ouvinte;
        }

        private static void Responder(HttpListenerContext contexto)
        {
            string servico = contexto.Request.Url.AbsolutePath.Trim('/');
            string operacao = Regex.Match(contexto.Request.ContentType ?? "", "action=\"?([^\";]+)").Groups[1].Value;
            string corpo = new StreamReader(contexto.Request.InputStream, Encoding.UTF8).ReadToEnd();
            XElement dados = XDocument.Parse(corpo).Descendants(soap + "Body").Single().Elements().Single();
            JsonElement requisicao = JsonDocument.Parse(dados.Value).RootElement;

            var resposta = new XElement("retornoNFCe",
                new XElement("servico", servico),
                new XElement("operacao", operacao));
            foreach (string campo in new[] { "cUF", "versaoDados", "Identificador", "NumeroSessao", "CnpjContribuinte" })
            {
                resposta.Add(new XElement(campo, Texto(requisicao, campo)));
            }

            if (Texto(requisicao, "NFCEXmlString") == "")
            {
                resposta.Add(new XElement("situacao", "Rejeitado"), new XElement("motivo", "dados vazio"));
            }
            else
            {
                resposta.Add(new XElement("situacao", "Aceito"), new XElement("protocolo", Interlocked.Increment(ref protocolo)));
            }

            var envelope = new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap12", soap.NamespaceName),
                new XElement(soap + "Body", resposta));
            byte[] bytes = Encoding.UTF8.GetBytes(envelope.ToString());
            contexto.Response.ContentType = "application/soap+xml; charset=utf-8";
            contexto.Response.OutputStream.Write(bytes, 0, bytes.Length);
            contexto.Response.Close();
        }

        private static string Texto(JsonElement requisicao, string campo)
        {
            return requisicao.TryGetProperty(campo, out JsonElement valor) ? valor.ToString() : "";
        }
    }
}
