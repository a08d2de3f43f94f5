using System;
using RestSharp;
using ValidadorFiscal.Integracao;

namespace CardPayments
{
    internal sealed class RequestSender
    {
        internal static IRestResponse GetRequest(string apiKey, string route, dynamic body, Method method = Method.POST, string uri = null)
        {
            try
            {
                // The route goes straight after the port colon, so it must start with the port,
                // e.g. "5000/pagamento".
                var client = new RestClient("http://localhost:" + route + "");
                var request = new RestRequest(method) { RequestFormat = DataFormat.Json };
                request.Timeout = request.ReadWriteTimeout = 120000;

                request.AddHeader("Content-Type", "application/json");
                request.AddHeader("apiKey", apiKey);
                if (body != null)
                {
                    if (method != Method.GET)
                    {
                        request.AddJsonBody(body);
                    }
                    else
                    {
                        // For GET, body must enumerate items with Key and Value, such as a
                        // dictionary, and each item becomes a query parameter.
                        foreach (var parametro in body)
                        {
                            request.AddParameter(parametro.Key, parametro.Value);
                        }
                    }
                }

                // At most ten attempts, repeated only while Execute returns null. Any response,
                // even an error status, ends the loop.
                int count = 0;
                IRestResponse response = null;
                while (response == null && count++ < 10) response = client.Execute(request);

                return response;
            }
            catch (Exception erro)
            {
                // Failures are logged and null is returned, so callers must check for null.
                String mensagemErro = ExceptionHandler.getDescription(erro);
                HealthChecker.RegistrarFalha(mensagemErro);
                return null;
            }
        }
    }
}
