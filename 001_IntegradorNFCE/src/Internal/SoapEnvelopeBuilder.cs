/*
 * Turns a serialized NFC-e request into an HTTP exchange. The wrappers differ only in which
 * environment variable supplies the address and which name becomes the action. All of them funnel
 * into Post, which builds the envelope, posts it synchronously on one shared HttpClient and
 * returns the reply body as text.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Xml.Linq;

namespace IntegradorNFCE.Internal
{
    /// <summary>
    /// Sealed and internal: no type outside this assembly can use or extend it. Each member puts the
    /// serialized request into a SOAP 1.2 envelope and posts it, with its own name as the action, to
    /// the production address (NFCE_URL_PRODUCAO) or, for the Test* members, to the test address
    /// (NFCE_URL_HOMOLOGACAO). It returns the reply; a failed post throws.
    /// </summary>
    internal sealed class SoapEnvelopeBuilder
    {
        /// <summary>
        /// These are names of environment variables, not addresses. Post reads the variable on
        /// every call, so a changed value takes effect on the next post.
        /// </summary>
        private const string EnderecoProducao = "NFCE_URL_PRODUCAO";
        private const string EnderecoHomologacao = "NFCE_URL_HOMOLOGACAO";
        /// <summary>
        /// SOAP 1.2 envelope namespace, bound to the soap12 prefix when Post builds the envelope.
        /// </summary>
        private static readonly XNamespace soap = "http://www.w3.org/2003/05/soap-envelope";
        /// <summary>
        /// One client serves every post in the process, so connections can be reused. Per-call
        /// headers go on each request's content instead of on the client.
        /// </summary>
        private static readonly HttpClient cliente = new HttpClient();

        /// <summary>
        /// nameof fixes the action text at compile time, so renaming this or any sibling member
        /// changes the action the server receives.
        /// </summary>
        internal static string AuthorizeBatch(string requisicao)
        {
            return Post(EnderecoProducao, nameof(AuthorizeBatch), requisicao);
        }

        internal static string ReceiveEvent(string requisicao)
        {
            return Post(EnderecoProducao, nameof(ReceiveEvent), requisicao);
        }

        internal static string AuthorizeZippedBatch(string requisicao)
        {
            return Post(EnderecoProducao, nameof(AuthorizeZippedBatch), requisicao);
        }

        internal static string BatchAuthorizationResult(string requisicao)
        {
            return Post(EnderecoProducao, nameof(BatchAuthorizationResult), requisicao);
        }

        internal static string DisableNumbers(string requisicao)
        {
            return Post(EnderecoProducao, nameof(DisableNumbers), requisicao);
        }

        internal static string QueryNfce(string requisicao)
        {
            return Post(EnderecoProducao, nameof(QueryNfce), requisicao);
        }

        internal static string ServiceStatus(string requisicao)
        {
            return Post(EnderecoProducao, nameof(ServiceStatus), requisicao);
        }

        internal static string QueryRegistry(string requisicao)
        {
            return Post(EnderecoProducao, nameof(QueryRegistry), requisicao);
        }

        internal static string TestAuthorizeBatch(string requisicao)
        {
            return Post(EnderecoHomologacao, nameof(TestAuthorizeBatch), requisicao);
        }

        internal static string TestReceiveEvent(string requisicao)
        {
            return Post(EnderecoHomologacao, nameof(TestReceiveEvent), requisicao);
        }

        internal static string TestAuthorizeZippedBatch(string requisicao)
        {
            return Post(EnderecoHomologacao, nameof(TestAuthorizeZippedBatch), requisicao);
        }

        internal static string TestBatchAuthorizationResult(string requisicao)
        {
            return Post(EnderecoHomologacao, nameof(TestBatchAuthorizationResult), requisicao);
        }

        internal static string TestDisableNumbers(string requisicao)
        {
            return Post(EnderecoHomologacao, nameof(TestDisableNumbers), requisicao);
        }

        internal static string TestQueryNfce(string requisicao)
        {
            return Post(EnderecoHomologacao, nameof(TestQueryNfce), requisicao);
        }

        internal static string TestServiceStatus(string requisicao)
        {
            return Post(EnderecoHomologacao, nameof(TestServiceStatus), requisicao);
        }

        internal static string TestQueryRegistry(string requisicao)
        {
            return Post(EnderecoHomologacao, nameof(TestQueryRegistry), requisicao);
        }
        /// <summary>
        /// Example: requisicao "a&lt;b" ends up as the text a&amp;lt;b inside nfceDadosMsg. Because
        /// it is passed as text, the request is escaped rather than embedded as XML, and
        /// nfceDadosMsg sits in no namespace.
        /// </summary>
        private static string Post(string variavelEndereco, string operacao, string requisicao)
        {
            XElement envelope = new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap12", soap.NamespaceName),
                new XElement(soap + "Body", new XElement("nfceDadosMsg", requisicao)));
            // For the first wrapper the header becomes application/soap+xml; charset=utf-8;
            // action="AuthorizeBatch". The quotes around the action are added here by hand.
            StringContent conteudo = new StringContent(envelope.ToString(), Encoding.UTF8, "application/soap+xml");
            conteudo.Headers.ContentType.Parameters.Add(new NameValueHeaderValue("action", "\"" + operacao + "\""));

            // Blocks the calling thread until the whole exchange finishes; a network failure
            // surfaces as an exception from this call.
            HttpResponseMessage resposta = cliente.PostAsync(Environment.GetEnvironmentVariable(variavelEndereco), conteudo).GetAwaiter().GetResult();
            // A non-2xx status throws HttpRequestException, so a server error reaches the caller's
            // catch and is never returned as a reply.
            resposta.EnsureSuccessStatusCode();
            return resposta.Content.ReadAsStringAsync().GetAwaiter().GetResult();
        }
    }
}
