/*
 * Sends one HTTP request to a service on this machine and returns the RestSharp response, or null
 * when anything throws, after logging the formatted error. The API key goes in a header. The body
 * becomes JSON for every method except GET, where it becomes query parameters. The call is
 * repeated only while Execute hands back null, for up to ten tries.
 */
using System;
using IntegradorNFCE.Internal;
using RestSharp;
using ValidadorFiscal.Integracao;

namespace CardPayments
{
    internal sealed class RequestSender
    {
        internal static IRestResponse InvokeRestMethod(string apiKey, string route, dynamic body, Method method = Method.POST, string uri = null)
        {
            try
            {
                // The validator's port (VALIDADOR_FISCAL_PORTA, 5000 when unset) goes between the
                // colon and the route, e.g. "api/Pagamento".
                var client = new RestClient("http://localhost:" + (Environment.GetEnvironmentVariable("VALIDADOR_FISCAL_PORTA") ?? "5000") + "/" + route);
                var request = new RestRequest(method) { RequestFormat = DataFormat.Json };
                // Both limits are 120000 ms, which is two minutes for each attempt.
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
                        // For GET, each property of body (an anonymous object, for instance)
                        // becomes a query parameter.
                        foreach (var parametro in Newtonsoft.Json.Linq.JObject.FromObject((object)body))
                        {
                            request.AddParameter(parametro.Key, parametro.Value);
                        }
                    }
                }

                // The null check runs before count++, so at most ten Execute calls run, with count
                // at 0 through 9. Any non-null response ends the loop at once, whatever its status
                // code.
                int count = 0;
                IRestResponse response = null;
                while (response == null && count++ < 10) response = client.Execute(request);

                return response;
            }
            catch (Exception erro)
            {
                String mensagemErro = ExceptionFormatter.Format(erro);
                ErrorLogger.Log(mensagemErro, nameof(RequestSender), nameof(InvokeRestMethod));
                return null;
            }
        }
    }
}
