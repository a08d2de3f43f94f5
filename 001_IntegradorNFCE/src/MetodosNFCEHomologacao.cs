/*
 * Exposes the test-environment NFC-e calls as public static methods that take string arguments and
 * return a string. Every method follows one path: deserialize the dadosIntegrador JSON into
 * Credentials, build a fresh NfceRequest through a fixed sequence of mapper calls, serialize it,
 * post it with the matching Test* member of SoapEnvelopeBuilder, and pass the reply text to
 * ResultEncoder.Encode. Any exception along the way is caught, written to the log through
 * ErrorLogger under the method's operation key, and turned into an empty-string result.
 */
using IntegradorNFCE.Models;
using IntegradorNFCE.Internal;
using Newtonsoft.Json;
using System;
using System.Security.Cryptography.X509Certificates;

namespace IntegradorNFCE
{
    /// <summary>
    /// Declares no fields, so calls share nothing through this class itself.
    /// </summary>
    [System.Reflection.Obfuscation(Feature = "renaming", Exclude = false)]
    [System.Reflection.Obfuscation(Feature = "Apply to members", Exclude = false)]
    public class MetodosNFCEHomologacao
    {

        #region Methods

        /// Processar a NFC-e

        public static string HNfeAutorizacaoLote12(string dados, string Identificador = "", string versaoDados = "", string cUF = "", string NumeroNFCe = "", string DataHoraNFCeGerado = "", string ValorNFCe = "", string dadosIntegrador = "", string numeroSessao = "")
        {

            // numeroSessao comes last in this signature but second in the other seven methods, so
            // positional calls do not line up. HNfeAutorizacaoLote12(xml, "42") puts "42" in
            // Identificador, while HRecepcaoEvento(xml, "42") puts it in numeroSessao. Named
            // arguments avoid the mismatch.
            try
            {
                #region Leitura e trativas iniciais

                // Null or malformed JSON throws here and sends control to the catch, so the method
                // returns an empty string.
                Credentials credenciais = JsonConvert.DeserializeObject<Credentials>(dadosIntegrador);

                #endregion


                #region Montar o objeto

                // A new request for each call. The mapper calls below all write into this one
                // object, in the order written.
                NfceRequest requisicao = new NfceRequest();
                // The four reader calls each take the same Credentials instance, and each result
                // goes to its own mapper call on the request.
                CredentialsMapper.Apply(requisicao, CredentialsReader.Read(credenciais));
                SoftwarehouseMapper.Apply(requisicao, SoftwarehouseReader.Read(credenciais));
                ContribuinteMapper.Apply(requisicao, ContribuinteReader.Read(credenciais));
                KeyMapper.Apply(requisicao, KeyReader.Read(credenciais));
                // Arguments left at their default reach the mappers as empty strings, not null,
                // unless the caller passes null explicitly.
                SessionMapper.Apply(requisicao, numeroSessao);
                IdentifierMapper.Apply(requisicao, Identificador);
                VersionMapper.Apply(requisicao, versaoDados);
                StateCodeMapper.Apply(requisicao, cUF);
                // StringCatalog.Get(1) here and Get(71) two calls below are the same in every
                // method of both classes. Only the key passed to OperationMapper changes per
                // operation.
                ServiceTypeMapper.Apply(requisicao, StringCatalog.Get(1));
                // Key 432 belongs to this operation and is reused as the third argument of the log
                // call in the catch. Keep the two in step when changing either.
                OperationMapper.Apply(requisicao, StringCatalog.Get(432));
                ResponseFormatMapper.Apply(requisicao, StringCatalog.Get(71));
                PayloadMapper.Apply(requisicao, dados);
                // Only the three methods whose signatures take NumeroNFCe, DataHoraNFCeGerado and
                // ValorNFCe run these last three mapper calls.
                NfceNumberMapper.Apply(requisicao, NumeroNFCe);
                NfceDateMapper.Apply(requisicao, DataHoraNFCeGerado);
                NfceValueMapper.Apply(requisicao, ValorNFCe);

                // The serialized text becomes the nfceDadosMsg content of the SOAP body.
                string requisicaoSerializada = RequestSerializer.Serialize(requisicao);
                // A transport error or non-2xx status throws before ResultEncoder.Encode runs, so
                // control lands in the catch.
                return ResultEncoder.Encode(SoapEnvelopeBuilder.TestAuthorizeBatch(requisicaoSerializada));

                #endregion


            }
            catch (Exception E)
            {
                // Label key 82 is shared by every catch in both classes, so only the operation key
                // tells the entries apart. ErrorLogger flattens the message to a single line.
                ErrorLogger.Log(ExceptionFormatter.Format(E), StringCatalog.Get(82), StringCatalog.Get(432));
            }

            // Reached only after the catch. An empty string means failure, and the reason is found
            // only in the log file.
            return "";
        }

        #endregion

        #region Cancelar a NFC-e

        /// <summary>
        /// Takes numeroSessao second, unlike HNfeAutorizacaoLote12, but accepts the NFC-e number,
        /// date and value just as it does.
        /// </summary>
        public static string HRecepcaoEvento(string dados, string numeroSessao = "", string Identificador = "", string versaoDados = "", string cUF = "", string NumeroNFCe = "", string DataHoraNFCeGerado = "", string ValorNFCe = "", string dadosIntegrador = "")
        {
            try
            {
                #region Leitura e trativas iniciais

                // Credentials are parsed again on every call; nothing is cached between calls.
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
                // The test event's own operation key, which the catch below logs under too.
                OperationMapper.Apply(requisicao, StringCatalog.Get(475));
                ResponseFormatMapper.Apply(requisicao, StringCatalog.Get(71));
                // dados goes to PayloadMapper as given; nothing in this method checks its content.
                PayloadMapper.Apply(requisicao, dados);
                NfceNumberMapper.Apply(requisicao, NumeroNFCe);
                NfceDateMapper.Apply(requisicao, DataHoraNFCeGerado);
                NfceValueMapper.Apply(requisicao, ValorNFCe);

                string requisicaoSerializada = RequestSerializer.Serialize(requisicao);
                return ResultEncoder.Encode(SoapEnvelopeBuilder.TestReceiveEvent(requisicaoSerializada));

                #endregion


            }
            catch (Exception E)
            {
                ErrorLogger.Log(ExceptionFormatter.Format(E), StringCatalog.Get(82), StringCatalog.Get(475));
            }

            return "";
        }

        #endregion


        #region Não Listado

        /// <summary>
        /// One of the five methods here without NumeroNFCe, DataHoraNFCeGerado and ValorNFCe
        /// parameters, so its request never runs those three mapper calls.
        /// </summary>
        public static string HNfeAutorizacaoLoteZip12(string dados, string numeroSessao = "", string Identificador = "", string versaoDados = "", string cUF = "", string dadosIntegrador = "")
        {
            try
            {
                #region Leitura e trativas iniciais

                Credentials credenciais = JsonConvert.DeserializeObject<Credentials>(dadosIntegrador);

                #endregion


                #region Montar o objeto

                // From here the request is built as in HRecepcaoEvento up to the PayloadMapper
                // call, where it stops.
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
                // Operation key 506, which the log call below also uses.
                OperationMapper.Apply(requisicao, StringCatalog.Get(506));
                ResponseFormatMapper.Apply(requisicao, StringCatalog.Get(71));
                PayloadMapper.Apply(requisicao, dados);

                string requisicaoSerializada = RequestSerializer.Serialize(requisicao);
                return ResultEncoder.Encode(SoapEnvelopeBuilder.TestAuthorizeZippedBatch(requisicaoSerializada));

                #endregion


            }
            catch (Exception E)
            {
                ErrorLogger.Log(ExceptionFormatter.Format(E), StringCatalog.Get(82), StringCatalog.Get(506));
            }

            return "";
        }

        #endregion

        #region Retornar Status da NFC-e

        /// <summary>
        /// Same six-parameter shape and flow as HNfeAutorizacaoLoteZip12. It differs only in
        /// operation key 555 and in posting through TestBatchAuthorizationResult.
        /// </summary>
        public static string HNfeRetAutorizacaoLote12(string dados, string numeroSessao = "", string Identificador = "", string versaoDados = "", string cUF = "", string dadosIntegrador = "")
        {

            try
            {
                #region Leitura e trativas iniciais

                Credentials credenciais = JsonConvert.DeserializeObject<Credentials>(dadosIntegrador);

                #endregion


                #region Montar o objeto

                // Nothing from earlier calls is kept by this class, so everything this request
                // needs must come in through its arguments.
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
                OperationMapper.Apply(requisicao, StringCatalog.Get(555));
                ResponseFormatMapper.Apply(requisicao, StringCatalog.Get(71));
                PayloadMapper.Apply(requisicao, dados);

                string requisicaoSerializada = RequestSerializer.Serialize(requisicao);
                return ResultEncoder.Encode(SoapEnvelopeBuilder.TestBatchAuthorizationResult(requisicaoSerializada));

                #endregion


            }
            catch (Exception E)
            {
                ErrorLogger.Log(ExceptionFormatter.Format(E), StringCatalog.Get(82), StringCatalog.Get(555));
            }

            return "";
        }


        #endregion


        #region Não Listado

        /// <summary>
        /// Takes the NFC-e number, date and value like the event method, and posts through
        /// TestDisableNumbers under operation key 604.
        /// </summary>
        public static string HNfeInutilizacao2Soap12(string dados, string numeroSessao = "", string Identificador = "", string versaoDados = "", string cUF = "", string NumeroNFCe = "", string DataHoraNFCeGerado = "", string ValorNFCe = "", string dadosIntegrador = "")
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
                OperationMapper.Apply(requisicao, StringCatalog.Get(604));
                ResponseFormatMapper.Apply(requisicao, StringCatalog.Get(71));
                PayloadMapper.Apply(requisicao, dados);
                // Empty NumeroNFCe, DataHoraNFCeGerado or ValorNFCe values are still passed on; no
                // check here rejects them.
                NfceNumberMapper.Apply(requisicao, NumeroNFCe);
                NfceDateMapper.Apply(requisicao, DataHoraNFCeGerado);
                NfceValueMapper.Apply(requisicao, ValorNFCe);

                string requisicaoSerializada = RequestSerializer.Serialize(requisicao);
                return ResultEncoder.Encode(SoapEnvelopeBuilder.TestDisableNumbers(requisicaoSerializada));

                #endregion


            }
            catch (Exception E)
            {
                ErrorLogger.Log(ExceptionFormatter.Format(E), StringCatalog.Get(82), StringCatalog.Get(604));
            }

            return "";
        }

        #endregion


        #region Não Listado

        /// <summary>
        /// Same flow under operation key 651, posted through TestQueryNfce. The server's answer is
        /// returned only after ResultEncoder.Encode.
        /// </summary>
        public static string HNfeConsulta2Soap12(string dados, string numeroSessao = "", string Identificador = "", string versaoDados = "", string cUF = "", string dadosIntegrador = "")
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
                OperationMapper.Apply(requisicao, StringCatalog.Get(651));
                ResponseFormatMapper.Apply(requisicao, StringCatalog.Get(71));
                PayloadMapper.Apply(requisicao, dados);

                string requisicaoSerializada = RequestSerializer.Serialize(requisicao);
                return ResultEncoder.Encode(SoapEnvelopeBuilder.TestQueryNfce(requisicaoSerializada));

                #endregion


            }
            catch (Exception E)
            {
                ErrorLogger.Log(ExceptionFormatter.Format(E), StringCatalog.Get(82), StringCatalog.Get(651));
            }

            return "";
        }


        #endregion


        #region Não Listado

        /// <summary>
        /// dados is still the required first argument and still goes to PayloadMapper, even for
        /// this status call. Operation key 690, posted through TestServiceStatus.
        /// </summary>
        public static string HNfeStatusServico2Soap12(string dados, string numeroSessao = "", string Identificador = "", string versaoDados = "", string cUF = "", string dadosIntegrador = "")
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
                OperationMapper.Apply(requisicao, StringCatalog.Get(690));
                ResponseFormatMapper.Apply(requisicao, StringCatalog.Get(71));
                // An empty dados still passes through PayloadMapper here as an empty string.
                PayloadMapper.Apply(requisicao, dados);

                string requisicaoSerializada = RequestSerializer.Serialize(requisicao);
                return ResultEncoder.Encode(SoapEnvelopeBuilder.TestServiceStatus(requisicaoSerializada));

                #endregion


            }
            catch (Exception E)
            {
                ErrorLogger.Log(ExceptionFormatter.Format(E), StringCatalog.Get(82), StringCatalog.Get(690));
            }

            return "";
        }


        #endregion


        #region Não Listado

        /// <summary>
        /// Last of the eight methods: operation key 739 and TestQueryRegistry. Otherwise it matches
        /// the other methods without NFC-e number, date and value.
        /// </summary>
        public static string HCadConsultaCadastro2Soap12(string dados, string numeroSessao = "", string Identificador = "", string versaoDados = "", string cUF = "", string dadosIntegrador = "")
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
                OperationMapper.Apply(requisicao, StringCatalog.Get(739));
                ResponseFormatMapper.Apply(requisicao, StringCatalog.Get(71));
                PayloadMapper.Apply(requisicao, dados);

                string requisicaoSerializada = RequestSerializer.Serialize(requisicao);
                // The returned string is whatever ResultEncoder.Encode makes of the raw reply
                // body.
                return ResultEncoder.Encode(SoapEnvelopeBuilder.TestQueryRegistry(requisicaoSerializada));

                #endregion


            }
            catch (Exception E)
            {
                // As in every method, the exception is swallowed after logging, so callers never
                // see it.
                ErrorLogger.Log(ExceptionFormatter.Format(E), StringCatalog.Get(82), StringCatalog.Get(739));
            }

            return "";
        }

        #endregion


    }
}
