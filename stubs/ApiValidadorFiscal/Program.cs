// Stand-in for the Validador Fiscal API, which can't be had here. It keeps everything in memory and
// serves only the routes the library calls. Any apiKey header other than the access key it was
// started with gets 401. Each accepted post gets the next IdFilaImportacao (IdStatusPagamento for a
// status); a post missing a field it needs gets IdFilaImportacao 0 with a Mensagem.
// Usage: dotnet run --project stubs/ApiValidadorFiscal -- <port> <access key> [inacessivel]
// ("inacessivel" makes VerificarConectividadeApiSigefisc answer Acessivel false).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

namespace ApiValidadorFiscal
{
    public static class Api
    {
        private static readonly string[] camposStatus = { "CodigoSituacaoPagamento", "SituacaoPagamento", "DataFechamentoHoraFechamento", "CodigoPeriodo", "SituacaoPeriodo", "RetencaoISSQNCalculada", "RetencaoISSQNPositiva", "RetencaoISSQN", "DataCalculoRetencao" };

        public static void Main(string[] args)
        {
            Iniciar(int.Parse(args[0]), args[1], !args.Contains("inacessivel"));
            Console.WriteLine("API do Validador Fiscal (stand-in) em http://localhost:" + args[0] + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        public static HttpListener Iniciar(int porta, string chaveAcesso, bool acessivel)
        {
            var pagamentos = new List<JsonObject>();
            var status = new Dictionary<string, JsonObject>();
            int fila = 0, idStatus = 0;
            var ouvinte = new HttpListener();
            ouvinte.Prefixes.Add("http://localhost:" + porta + "/");
            ouvinte.Start();
            new Thread(() =>
            {
                while (ouvinte.IsListening)
                {
                    HttpListenerContext contexto;
                    try
                    {
                        contexto = ouvinte.GetContext();
                    }
                    catch (HttpListenerException)
                    {
                        return;
                    }

                    HttpListenerRequest pedido = contexto.Request;
                    string rota = pedido.HttpMethod + " " + pedido.Url.AbsolutePath.TrimEnd('/');
                    JsonObject corpo = pedido.HasEntityBody ? JsonNode.Parse(new StreamReader(pedido.InputStream).ReadToEnd()) as JsonObject : null;
                    int codigo = 200;
                    JsonObject resposta;
                    if (pedido.Headers["apiKey"] != chaveAcesso)
                    {
                        codigo = 401;
                        resposta = new JsonObject { ["Mensagem"] = "Chave de acesso inválida" };
                    }
                    else if (rota == "POST /api/Pagamento")
                    {
                        resposta = Enfileirar(corpo, ref fila, "Cnpj", "CodigoMesAno");
                        if (corpo != null && (int)resposta["IdFilaImportacao"] != 0)
                        {
                            corpo["IdFilaImportacao"] = fila;
                            pagamentos.Add(corpo);
                        }
                    }
                    else if (rota == "POST /api/Pagamento/EnviarPagamento")
                    {
                        resposta = Enfileirar(corpo, ref fila, "numero_guia_recolhimento");
                    }
                    else if (rota == "POST /api/Pagamento/RespostaFiscal")
                    {
                        resposta = Enfileirar(corpo, ref fila, "transactionId");
                    }
                    else if (rota == "POST /api/Pagamento/StatusPagamento")
                    {
                        resposta = Enfileirar(corpo, ref idStatus, "IdPagamento");
                        resposta["IdStatusPagamento"] = resposta["IdFilaImportacao"].DeepClone();
                        if ((int)resposta["IdStatusPagamento"] != 0)
                        {
                            status[Texto(corpo, "IdPagamento")] = corpo;
                        }
                    }
                    else if (rota == "GET /api/Pagamento/VerificarStatusValidador")
                    {
                        JsonObject pagamento = pagamentos.FirstOrDefault(p => Texto(p, "IdFilaImportacao") == pedido.QueryString["idFila"] && Texto(p, "Cnpj") == pedido.QueryString["cnpj"]);
                        if (pagamento == null)
                        {
                            codigo = 404;
                            resposta = new JsonObject { ["Mensagem"] = "Pagamento não encontrado" };
                        }
                        else if (!status.TryGetValue(Texto(pagamento, "IdPagamento"), out JsonObject situacao))
                        {
                            resposta = new JsonObject { ["CodigoPeriodo"] = 0, ["Mensagem"] = "Pagamento ainda sem status" };
                        }
                        else
                        {
                            resposta = new JsonObject { ["CodigoPagamento"] = Texto(pagamento, "IdPagamento"), ["DataPeriodo"] = Texto(pagamento, "CodigoMesAno") };
                            foreach (string campo in camposStatus)
                            {
                                resposta[campo] = situacao[campo]?.DeepClone();
                            }
                        }
                    }
                    else if (rota == "GET /api/Pagamento/VerificarConectividadeApiSigefisc")
                    {
                        resposta = new JsonObject { ["Acessivel"] = acessivel };
                    }
                    else
                    {
                        codigo = 404;
                        resposta = new JsonObject { ["Mensagem"] = "Rota desconhecida" };
                    }

                    byte[] bytes = Encoding.UTF8.GetBytes(resposta.ToJsonString());
                    contexto.Response.StatusCode = codigo;
                    contexto.Response.ContentType = "application/json; charset=utf-8";
                    contexto.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    contexto.Response.Close();
                }
            }) { IsBackground = true }.Start();
            return ouvinte;
        }

        private static JsonObject Enfileirar(JsonObject corpo, ref int contador, params string[] necessarios)
        {
            string faltando = necessarios.FirstOrDefault(campo => Texto(corpo, campo) == "");
            if (faltando != null)
            {
                return new JsonObject { ["IdFilaImportacao"] = 0, ["Mensagem"] = "O campo " + faltando + " é obrigatório" };
            }

            return new JsonObject { ["IdFilaImportacao"] = ++contador, ["Mensagem"] = "Recebido" };
        }

        private static string Texto(JsonObject objeto, string campo)
        {
            return objeto?[campo]?.ToString() ?? "";
        }
    }
}
