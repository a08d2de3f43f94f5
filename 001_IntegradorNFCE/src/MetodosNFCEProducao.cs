/*
 * Offers the production counterparts of the test methods, one per NFC-e operation, each a public
 * static method that takes strings and returns a string. A call parses the dadosIntegrador JSON
 * into Credentials, fills a new NfceRequest through the same fixed chain of mapper calls and
 * serializes it. It then posts it through the SoapEnvelopeBuilder member without the Test prefix,
 * and so to the address in NFCE_URL_PRODUCAO, and hands the reply to ResultEncoder.Encode. On any
 * exception the method logs under its own operation key and returns an empty string; no operation
 * key here is shared with the test class.
 */
using IntegradorNFCE.Models;
using IntegradorNFCE.Internal;
using Newtonsoft.Json;
using System;
using System.Security.Cryptography.X509Certificates;

namespace IntegradorNFCE
{
    /// <summary>
    /// Declares no fields, so nothing passes between calls through this class.
    /// </summary>
    [System.Reflection.Obfuscation(Feature = "renaming", Exclude = false)]
    [System.Reflection.Obfuscation(Feature = "Apply to members", Exclude = false)]
    public class MetodosNFCEProducao
    {
        #region Methods

        /// Processar a NFC-e

        public static string NfeAutorizacaoLote12(string dados, string Identificador = "", string versaoDados = "", string cUF = "", string NumeroNFCe = "", string DataHoraNFCeGerado = "", string ValorNFCe = "", string dadosIntegrador = "", string numeroSessao = "")
        {

            // numeroSessao comes last here but second in the other seven methods.
            // NfeAutorizacaoLote12(xml, "7", "4.00") sets Identificador "7" and versaoDados
            // "4.00", while RecepcaoEvento(xml, "7", "4.00") sets numeroSessao "7" and
            // Identificador "4.00".
            try
            {
                #region Leitura e trativas iniciais

                // Null or malformed JSON throws here, so the call ends in the catch with an empty
                // result.
                Credentials credenciais = JsonConvert.DeserializeObject<Credentials>(dadosIntegrador);

                #endregion


                #region Montar o objeto

                // Fresh per call, and filled in place by each mapper call below in the order
                // written.
                NfceRequest requisicao = new NfceRequest();
                // CredentialsReader, SoftwarehouseReader, ContribuinteReader and KeyReader all
                // read the one Credentials object parsed above.
                CredentialsMapper.Apply(requisicao, CredentialsReader.Read(credenciais));
                SoftwarehouseMapper.Apply(requisicao, SoftwarehouseReader.Read(credenciais));
                ContribuinteMapper.Apply(requisicao, ContribuinteReader.Read(credenciais));
                KeyMapper.Apply(requisicao, KeyReader.Read(credenciais));
                // Omitted optional arguments arrive as empty strings, never null, unless the
                // caller passes null explicitly.
                SessionMapper.Apply(requisicao, numeroSessao);
                IdentifierMapper.Apply(requisicao, Identificador);
                VersionMapper.Apply(requisicao, versaoDados);
                StateCodeMapper.Apply(requisicao, cUF);
                ServiceTypeMapper.Apply(requisicao, StringCatalog.Get(1));
                // Operation key 30 belongs to this method, and the catch logs under the same key,
                // so a change to one must be made to both.
                OperationMapper.Apply(requisicao, StringCatalog.Get(30));
                ResponseFormatMapper.Apply(requisicao, StringCatalog.Get(71));
                PayloadMapper.Apply(requisicao, dados);
                // These three mapper calls appear only in the methods that take the NFC-e number,
                // date and value: this one, RecepcaoEvento and NfeInutilizacao2Soap12.
                NfceNumberMapper.Apply(requisicao, NumeroNFCe);
                NfceDateMapper.Apply(requisicao, DataHoraNFCeGerado);
                NfceValueMapper.Apply(requisicao, ValorNFCe);

                string requisicaoSerializada = RequestSerializer.Serialize(requisicao);
                // AuthorizeBatch posts to the address held in NFCE_URL_PRODUCAO. A transport error
                // or non-2xx reply throws instead of returning.
                return ResultEncoder.Encode(SoapEnvelopeBuilder.AuthorizeBatch(requisicaoSerializada));

                #endregion


            }
            catch (Exception E)
            {
                // Every production catch also logs under label key 82, so only the third argument
                // tells the operations apart in the log.
                ErrorLogger.Log(ExceptionFormatter.Format(E), StringCatalog.Get(82), StringCatalog.Get(30));
            }

            // Any failure yields this empty string, and the log entry holds the exception text.
            return "";
        }

        #endregion

        #region Cancelar a NFC-e

        /// <summary>
        /// Same argument list as HRecepcaoEvento in the test class, with numeroSessao second.
        /// </summary>
        public static string RecepcaoEvento(string dados, string numeroSessao = "", string Identificador = "", string versaoDados = "", string cUF = "", string NumeroNFCe = "", string DataHoraNFCeGerado = "", string ValorNFCe = "", string dadosIntegrador = "")
        {
            try
            {
                #region Leitura e trativas iniciais

                // Parsed again on every call; no credentials are cached between calls.
                Credentials credenciais = JsonConvert.DeserializeObject<Credentials>(dadosIntegrador);

                #endregion


                #region Montar o objeto

                // Built exactly as in NfeAutorizacaoLote12, down to the last three mapper calls.
                NfceRequest requisicao = new NfceRequest();
                CredentialsMapper.Apply(requisicao, CredentialsReader.Read(credenciais));
                SoftwarehouseMapper.Apply(requisicao, SoftwarehouseReader.Read(credenciais));
                ContribuinteMapper.Apply(requisicao, ContribuinteReader.Read(credenciais));
                KeyMapper.Apply(requisicao, KeyReader.Read(credenciais));
                SessionMapper.Apply(requisicao, numeroSessao);
                IdentifierMapper.Apply(requisicao, Identificador);
                VersionMapper.Apply(requisicao, versaoDados);
                StateCodeMapper.Apply(requisicao, cUF);
                ServiceTypeMapper.Apply(requisicao, StringCatalog.Get(1));
                // Key 127, repeated in the log call in the catch below.
                OperationMapper.Apply(requisicao, StringCatalog.Get(127));
                ResponseFormatMapper.Apply(requisicao, StringCatalog.Get(71));
                PayloadMapper.Apply(requisicao, dados);
                NfceNumberMapper.Apply(requisicao, NumeroNFCe);
                NfceDateMapper.Apply(requisicao, DataHoraNFCeGerado);
                NfceValueMapper.Apply(requisicao, ValorNFCe);

                string requisicaoSerializada = RequestSerializer.Serialize(requisicao);
                return ResultEncoder.Encode(SoapEnvelopeBuilder.ReceiveEvent(requisicaoSerializada));

                #endregion


            }
            catch (Exception E)
            {
                ErrorLogger.Log(ExceptionFormatter.Format(E), StringCatalog.Get(82), StringCatalog.Get(127));
            }

            return "";
        }

        #endregion


        #region Não Listado

        /// <summary>
        /// One of the five six-parameter methods: it has no NumeroNFCe, DataHoraNFCeGerado or
        /// ValorNFCe, so the request stops after PayloadMapper.
        /// </summary>
        public static string NfeAutorizacaoLoteZip12(string dados, string numeroSessao = "", string Identificador = "", string versaoDados = "", string cUF = "", string dadosIntegrador = "")
        {
            try
            {
                #region Leitura e trativas iniciais

                Credentials credenciais = JsonConvert.DeserializeObject<Credentials>(dadosIntegrador);

                #endregion


                #region Montar o objeto

                NfceRequest requisicao = new NfceRequest();
                CredentialsMapper.Apply(requisicao, CredentialsReader.Read(credenciais));
                SoftwarehouseMapper.Apply(requisicao, SoftwarehouseReader.Read(credenciais));
                ContribuinteMapper.Apply(requisicao, ContribuinteReader.Read(credenciais));
                KeyMapper.Apply(requisicao, KeyReader.Read(credenciais));
                SessionMapper.Apply(requisicao, numeroSessao);
                IdentifierMapper.Apply(requisicao, Identificador);
                VersionMapper.Apply(requisicao, versaoDados);
                StateCodeMapper.Apply(requisicao, cUF);
                ServiceTypeMapper.Apply(requisicao, StringCatalog.Get(1));
                // Key 156, used here and in the log call.
                OperationMapper.Apply(requisicao, StringCatalog.Get(156));
                ResponseFormatMapper.Apply(requisicao, StringCatalog.Get(71));
                PayloadMapper.Apply(requisicao, dados);

                string requisicaoSerializada = RequestSerializer.Serialize(requisicao);
                // A status other than 2xx throws inside this call, so only successful replies are
                // encoded.
                return ResultEncoder.Encode(SoapEnvelopeBuilder.AuthorizeZippedBatch(requisicaoSerializada));

                #endregion


            }
            catch (Exception E)
            {
                ErrorLogger.Log(ExceptionFormatter.Format(E), StringCatalog.Get(82), StringCatalog.Get(156));
            }

            return "";
        }

        #endregion

        #region Retornar Status da NFC-e

        /// <summary>
        /// This class keeps nothing from an earlier call, so everything the request needs must come
        /// in through dados and the other arguments.
        /// </summary>
        public static string NfeRetAutorizacaoLote12(string dados, string numeroSessao = "", string Identificador = "", string versaoDados = "", string cUF = "", string dadosIntegrador = "")
        {

            try
            {
                #region Leitura e trativas iniciais

                Credentials credenciais = JsonConvert.DeserializeObject<Credentials>(dadosIntegrador);

                #endregion


                #region Montar o objeto

                NfceRequest requisicao = new NfceRequest();
                CredentialsMapper.Apply(requisicao, CredentialsReader.Read(credenciais));
                SoftwarehouseMapper.Apply(requisicao, SoftwarehouseReader.Read(credenciais));
                ContribuinteMapper.Apply(requisicao, ContribuinteReader.Read(credenciais));
                KeyMapper.Apply(requisicao, KeyReader.Read(credenciais));
                SessionMapper.Apply(requisicao, numeroSessao);
                IdentifierMapper.Apply(requisicao, Identificador);
                VersionMapper.Apply(requisicao, versaoDados);
                StateCodeMapper.Apply(requisicao, cUF);
                ServiceTypeMapper.Apply(requisicao, StringCatalog.Get(1));
                // Key 203, shared with the log call in the catch.
                OperationMapper.Apply(requisicao, StringCatalog.Get(203));
                ResponseFormatMapper.Apply(requisicao, StringCatalog.Get(71));
                PayloadMapper.Apply(requisicao, dados);

                string requisicaoSerializada = RequestSerializer.Serialize(requisicao);
                // The raw reply body goes to ResultEncoder.Encode, and its return value becomes
                // the method's result.
                return ResultEncoder.Encode(SoapEnvelopeBuilder.BatchAuthorizationResult(requisicaoSerializada));

                #endregion


            }
            catch (Exception E)
            {
                ErrorLogger.Log(ExceptionFormatter.Format(E), StringCatalog.Get(82), StringCatalog.Get(203));
            }

            return "";
        }


        #endregion


        #region Não Listado

        /// <summary>
        /// Nine parameters like RecepcaoEvento, with numeroSessao second; posts through
        /// DisableNumbers under key 250.
        /// </summary>
        public static string NfeInutilizacao2Soap12(string dados, string numeroSessao = "", string Identificador = "", string versaoDados = "", string cUF = "", string NumeroNFCe = "", string DataHoraNFCeGerado = "", string ValorNFCe = "", string dadosIntegrador = "")
        {
            try
            {
                #region Leitura e trativas iniciais

                Credentials credenciais = JsonConvert.DeserializeObject<Credentials>(dadosIntegrador);

                #endregion


                #region Montar o objeto

                NfceRequest requisicao = new NfceRequest();
                CredentialsMapper.Apply(requisicao, CredentialsReader.Read(credenciais));
                SoftwarehouseMapper.Apply(requisicao, SoftwarehouseReader.Read(credenciais));
                ContribuinteMapper.Apply(requisicao, ContribuinteReader.Read(credenciais));
                KeyMapper.Apply(requisicao, KeyReader.Read(credenciais));
                SessionMapper.Apply(requisicao, numeroSessao);
                IdentifierMapper.Apply(requisicao, Identificador);
                VersionMapper.Apply(requisicao, versaoDados);
                StateCodeMapper.Apply(requisicao, cUF);
                ServiceTypeMapper.Apply(requisicao, StringCatalog.Get(1));
                OperationMapper.Apply(requisicao, StringCatalog.Get(250));
                ResponseFormatMapper.Apply(requisicao, StringCatalog.Get(71));
                PayloadMapper.Apply(requisicao, dados);
                // Empty strings here are passed on unchanged; no check rejects a missing number,
                // date or value.
                NfceNumberMapper.Apply(requisicao, NumeroNFCe);
                NfceDateMapper.Apply(requisicao, DataHoraNFCeGerado);
                NfceValueMapper.Apply(requisicao, ValorNFCe);

                string requisicaoSerializada = RequestSerializer.Serialize(requisicao);
                return ResultEncoder.Encode(SoapEnvelopeBuilder.DisableNumbers(requisicaoSerializada));

                #endregion


            }
            catch (Exception E)
            {
                ErrorLogger.Log(ExceptionFormatter.Format(E), StringCatalog.Get(82), StringCatalog.Get(250));
            }

            return "";
        }

        #endregion


        #region Não Listado

        /// <summary>
        /// Key 295, posted through QueryNfce. The result is either the encoded reply or, after a
        /// logged failure, an empty string.
        /// </summary>
        public static string NfeConsulta2Soap12(string dados, string numeroSessao = "", string Identificador = "", string versaoDados = "", string cUF = "", string dadosIntegrador = "")
        {
            try
            {
                #region Leitura e trativas iniciais

                Credentials credenciais = JsonConvert.DeserializeObject<Credentials>(dadosIntegrador);

                #endregion


                #region Montar o objeto

                NfceRequest requisicao = new NfceRequest();
                CredentialsMapper.Apply(requisicao, CredentialsReader.Read(credenciais));
                SoftwarehouseMapper.Apply(requisicao, SoftwarehouseReader.Read(credenciais));
                ContribuinteMapper.Apply(requisicao, ContribuinteReader.Read(credenciais));
                KeyMapper.Apply(requisicao, KeyReader.Read(credenciais));
                SessionMapper.Apply(requisicao, numeroSessao);
                IdentifierMapper.Apply(requisicao, Identificador);
                VersionMapper.Apply(requisicao, versaoDados);
                StateCodeMapper.Apply(requisicao, cUF);
                ServiceTypeMapper.Apply(requisicao, StringCatalog.Get(1));
                OperationMapper.Apply(requisicao, StringCatalog.Get(295));
                ResponseFormatMapper.Apply(requisicao, StringCatalog.Get(71));
                PayloadMapper.Apply(requisicao, dados);

                string requisicaoSerializada = RequestSerializer.Serialize(requisicao);
                return ResultEncoder.Encode(SoapEnvelopeBuilder.QueryNfce(requisicaoSerializada));

                #endregion


            }
            catch (Exception E)
            {
                ErrorLogger.Log(ExceptionFormatter.Format(E), StringCatalog.Get(82), StringCatalog.Get(295));
            }

            return "";
        }


        #endregion


        #region Não Listado

        /// <summary>
        /// Even a status call needs dados as its first, non-optional argument, which goes to
        /// PayloadMapper like any payload. Key 332.
        /// </summary>
        public static string NfeStatusServico2Soap12(string dados, string numeroSessao = "", string Identificador = "", string versaoDados = "", string cUF = "", string dadosIntegrador = "")
        {
            try
            {
                #region Leitura e trativas iniciais

                Credentials credenciais = JsonConvert.DeserializeObject<Credentials>(dadosIntegrador);

                #endregion


                #region Montar o objeto

                NfceRequest requisicao = new NfceRequest();
                CredentialsMapper.Apply(requisicao, CredentialsReader.Read(credenciais));
                SoftwarehouseMapper.Apply(requisicao, SoftwarehouseReader.Read(credenciais));
                ContribuinteMapper.Apply(requisicao, ContribuinteReader.Read(credenciais));
                KeyMapper.Apply(requisicao, KeyReader.Read(credenciais));
                SessionMapper.Apply(requisicao, numeroSessao);
                IdentifierMapper.Apply(requisicao, Identificador);
                VersionMapper.Apply(requisicao, versaoDados);
                StateCodeMapper.Apply(requisicao, cUF);
                // Service-type key 1 is the same for every operation in both classes.
                ServiceTypeMapper.Apply(requisicao, StringCatalog.Get(1));
                OperationMapper.Apply(requisicao, StringCatalog.Get(332));
                ResponseFormatMapper.Apply(requisicao, StringCatalog.Get(71));
                PayloadMapper.Apply(requisicao, dados);

                string requisicaoSerializada = RequestSerializer.Serialize(requisicao);
                return ResultEncoder.Encode(SoapEnvelopeBuilder.ServiceStatus(requisicaoSerializada));

                #endregion


            }
            catch (Exception E)
            {
                ErrorLogger.Log(ExceptionFormatter.Format(E), StringCatalog.Get(82), StringCatalog.Get(332));
            }

            return "";
        }


        #endregion


        #region Não Listado

        /// <summary>
        /// Last operation: key 379 and QueryRegistry, otherwise the same six-parameter flow.
        /// </summary>
        public static string CadConsultaCadastro2Soap12(string dados, string numeroSessao = "", string Identificador = "", string versaoDados = "", string cUF = "", string dadosIntegrador = "")
        {
            try
            {
                #region Leitura e trativas iniciais

                Credentials credenciais = JsonConvert.DeserializeObject<Credentials>(dadosIntegrador);

                #endregion


                #region Montar o objeto

                NfceRequest requisicao = new NfceRequest();
                CredentialsMapper.Apply(requisicao, CredentialsReader.Read(credenciais));
                SoftwarehouseMapper.Apply(requisicao, SoftwarehouseReader.Read(credenciais));
                ContribuinteMapper.Apply(requisicao, ContribuinteReader.Read(credenciais));
                KeyMapper.Apply(requisicao, KeyReader.Read(credenciais));
                SessionMapper.Apply(requisicao, numeroSessao);
                IdentifierMapper.Apply(requisicao, Identificador);
                VersionMapper.Apply(requisicao, versaoDados);
                StateCodeMapper.Apply(requisicao, cUF);
                ServiceTypeMapper.Apply(requisicao, StringCatalog.Get(1));
                OperationMapper.Apply(requisicao, StringCatalog.Get(379));
                ResponseFormatMapper.Apply(requisicao, StringCatalog.Get(71));
                PayloadMapper.Apply(requisicao, dados);

                string requisicaoSerializada = RequestSerializer.Serialize(requisicao);
                // QueryRegistry posts to NFCE_URL_PRODUCAO, like every member without the Test
                // prefix.
                return ResultEncoder.Encode(SoapEnvelopeBuilder.QueryRegistry(requisicaoSerializada));

                #endregion


            }
            catch (Exception E)
            {
                // The exception is not rethrown, so callers learn of it only from the empty result
                // and the log.
                ErrorLogger.Log(ExceptionFormatter.Format(E), StringCatalog.Get(82), StringCatalog.Get(379));
            }

            return "";
        }

        #endregion


    }
}
namespace IntegradorNFCE.Internal
{
    /// <summary>
    /// Allowed only on the assembly, and more than once. The constructor keeps nothing, so the
    /// string exists only in the assembly's attribute metadata, not on any readable property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    internal class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string str)
        {
        }
    }
}
