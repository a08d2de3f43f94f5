/*
 * Sends payment, tax receipt and payment-status data to a remote validator service over REST and
 * reads its JSON replies, passing the key given to the constructor to every request. Most send
 * methods first check the model's data annotations, then turn it into an anonymous object shaped
 * for the API, post it through RequestSender, and read a single id field from the reply. A payment
 * that cannot be delivered is saved through ArmazenamentoLocal, and
 * EnviarPagamentosEmArmazenamentoLocal later resends saved payments once the connectivity check
 * passes. The send methods log through ErrorLogger and rethrow a plain Exception, while the status
 * query and the local read return default values instead of throwing.
 */
using CardPayments;
using IntegradorNFCE.Internal;
using RestSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using ValidadorFiscal.Integracao.Dominio;
using ValidadorFiscal.Integracao.Validador;

namespace ValidadorFiscal.Integracao
{
    /// <summary>
    /// Its only state is the key, which never changes after construction; every method that touches
    /// local storage creates its own ArmazenamentoLocal.
    /// </summary>
    public class ValidadorFiscal
    {
        /// <summary>
        /// Set once by the constructor and passed as the first argument to each RequestSender call;
        /// the constructor does not check it for null or empty.
        /// </summary>
        private readonly string _chaveAcessoValidador;

        public ValidadorFiscal(string chaveAcessoValidador)
        {
            _chaveAcessoValidador = chaveAcessoValidador;
        }

        private string ChaveAcessoValidador
        {
            get
            {
                return _chaveAcessoValidador;
            }
        }

        /// <summary>
        /// The result carries either the queue id from the remote service or the id returned by
        /// local storage, and the status says which. Failed validation, and any exception thrown
        /// while calling or reading the reply, are rethrown instead of falling back to local
        /// storage.
        /// </summary>
        public RetornoPagamento EnviarPagamento(Pagamento pagamento)
        {
            try
            {
                // Throws ValidadorFiscalException when annotations fail, so nothing is sent or
                // stored for an invalid payment.
                CheckModel(pagamento);

                IRestResponse restResponse = RequestSender.InvokeRestMethod(
                    ChaveAcessoValidador,
                    "api/Pagamento",
                    ConverterDadosParaFormatoApi(pagamento));

                // A payment counts as delivered only on a 200 reply whose IdFilaImportacao is not
                // the string "0". Any other status, or a 200 with "0", falls through to logging
                // and local storage.
                if (restResponse.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    // The reply is read as an untyped JSON object. If the field is absent, calling
                    // ToString on it throws, and the general catch rethrows without storing the
                    // payment.
                    dynamic validadorReturn = Newtonsoft.Json.JsonConvert.DeserializeObject(restResponse.Content);

                    if (validadorReturn["IdFilaImportacao"].ToString() != "0")
                    {
                        // The id is parsed as an int, so a reply of "1523" gives 1523. A value
                        // that is not an integer throws here and reaches the general catch.
                        return new RetornoPagamento(int.Parse(validadorReturn["IdFilaImportacao"].ToString()), EnumStatusPagamento.EnviadoAoValidador);
                    }
                }

                // Logs the body, status and transport error text before falling back, since the
                // caller only sees the stored result.
                ErrorLogger.Log(
                    "Não foi possível estabelecer uma conexão com o Validador Fiscal" + Environment.NewLine +
                    "Conteúdo: " + restResponse.Content + Environment.NewLine +
                    "StatusCode: " + restResponse.StatusCode + Environment.NewLine +
                    "Erro: " + restResponse.ErrorMessage,
                    nameof(ValidadorFiscal),
                    nameof(EnviarPagamento));

                var armazenamentoLocal = new ArmazenamentoLocal();
                // The value returned by ArmazenarPagamentoLocalmente becomes the result's id.
                // Pairing it with SalvoEmArmazenamentoLocal lets callers tell a local id from a
                // remote queue id.
                return new RetornoPagamento(armazenamentoLocal.ArmazenarPagamentoLocalmente(pagamento), EnumStatusPagamento.SalvoEmArmazenamentoLocal);
            }
            catch (ValidadorFiscalException ex)
            {
                ErrorLogger.Log(ex.Message, nameof(ValidadorFiscal), nameof(EnviarPagamento));
                // The inner exception keeps the validation details, while the outer message stays
                // generic.
                throw new Exception("Os dados informados são inválidos", ex);
            }
            catch (Exception ex)
            {
                ErrorLogger.Log(ex.Message, nameof(ValidadorFiscal), nameof(EnviarPagamento));
                // Only the message is carried over; the original exception's type and stack trace
                // are not attached.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Unlike EnviarPagamento, there is no local fallback. A non-200 reply throws through
        /// CheckReturn, and an id of "0" throws with the server's Mensagem. Both are caught below
        /// and rethrown with the same message.
        /// </summary>
        public int EnviarRecebimentoTaxa(TaxReceipt taxReceipt)
        {
            try
            {
                CheckModel(taxReceipt);

                var restResponse = RequestSender.InvokeRestMethod(
                    ChaveAcessoValidador,
                    "api/Pagamento/EnviarPagamento",
                    ConverterDadosParaFormatoApi(taxReceipt));

                // Runs before reading the body, so an error reply is never parsed for
                // IdFilaImportacao.
                CheckReturn(restResponse.StatusCode, restResponse.Content);

                dynamic validadorReturn = Newtonsoft.Json.JsonConvert.DeserializeObject(restResponse.Content);

                if (validadorReturn["IdFilaImportacao"].ToString() != "0")
                {
                    return int.Parse(validadorReturn["IdFilaImportacao"].ToString());
                }

                throw new Exception(validadorReturn["Mensagem"].ToString());
            }
            catch (ValidadorFiscalException ex)
            {
                ErrorLogger.Log(ex.Message, nameof(ValidadorFiscal), nameof(EnviarRecebimentoTaxa));
                throw new Exception("Os dados informados são inválidos", ex);
            }
            catch (Exception ex)
            {
                ErrorLogger.Log(ex.Message, nameof(ValidadorFiscal), nameof(EnviarRecebimentoTaxa));
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Follows the same steps as EnviarRecebimentoTaxa but returns the id text unparsed, so
        /// "1523" comes back as the string "1523" and a non-numeric id does not throw.
        /// </summary>
        public string RespostaFiscal(PaymentFiscal paymentFiscal)
        {
            try
            {
                CheckModel(paymentFiscal);

                var restResponse = RequestSender.InvokeRestMethod(
                    ChaveAcessoValidador,
                    "api/Pagamento/RespostaFiscal",
                    ConverterDadosParaFormatoApi(paymentFiscal));

                CheckReturn(restResponse.StatusCode, restResponse.Content);

                dynamic validadorReturn = Newtonsoft.Json.JsonConvert.DeserializeObject(restResponse.Content);

                if (validadorReturn["IdFilaImportacao"].ToString() != "0")
                {
                    return validadorReturn["IdFilaImportacao"].ToString();
                }

                throw new Exception(validadorReturn["Mensagem"].ToString());
            }
            catch (ValidadorFiscalException ex)
            {
                ErrorLogger.Log(ex.Message, nameof(ValidadorFiscal), nameof(RespostaFiscal));
                throw new Exception("Os dados informados são inválidos", ex);
            }
            catch (Exception ex)
            {
                ErrorLogger.Log(ex.Message, nameof(ValidadorFiscal), nameof(RespostaFiscal));
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// No model check runs here, so a null argument reaches RequestSender as a null payload.
        /// Success is read from IdStatusPagamento rather than IdFilaImportacao.
        /// </summary>
        public int EnviarStatusPagamento(StatusPagamento statusPagamento)
        {
            try
            {
                var restResponse = RequestSender.InvokeRestMethod(
                    ChaveAcessoValidador,
                    "api/Pagamento/StatusPagamento",
                    ConverterDadosParaFormatoApi(statusPagamento));

                CheckReturn(restResponse.StatusCode, restResponse.Content);

                dynamic validadorReturn = Newtonsoft.Json.JsonConvert.DeserializeObject(restResponse.Content);

                if (validadorReturn["IdStatusPagamento"].ToString() != "0")
                {
                    return int.Parse(validadorReturn["IdStatusPagamento"].ToString());
                }

                throw new Exception(validadorReturn["Mensagem"].ToString());
            }
            catch (ValidadorFiscalException ex)
            {
                ErrorLogger.Log(ex.Message, nameof(ValidadorFiscal), nameof(EnviarStatusPagamento));
                throw new Exception("Os dados informados são inválidos", ex);
            }
            catch (Exception ex)
            {
                ErrorLogger.Log(ex.Message, nameof(ValidadorFiscal), nameof(EnviarStatusPagamento));
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Returns without doing anything when the connectivity check is false, so saved payments
        /// wait for a later call.
        /// </summary>
        public void EnviarPagamentosEmArmazenamentoLocal()
        {
            try
            {
                if (VerificarSeApiEstaAcessivel() == false)
                {
                    return;
                }

                var armazenamentoLocal = new ArmazenamentoLocal();
                // Each saved payment is resent through EnviarPagamento. When that send fails
                // again, EnviarPagamento calls ArmazenarPagamentoLocalmente for the payment once
                // more.
                var pagamentos = armazenamentoLocal.ObterPagamentosArmazenadosLocalmente();
                foreach (var pagamento in pagamentos)
                {
                    // An exception from EnviarPagamento, such as a failed validation, ends the
                    // loop. Payments after it are left untouched and the error is rethrown as a
                    // local-database error.
                    var resultado = EnviarPagamento(pagamento);
                    // Statuses are compared as strings. JaEnviadoValidadorFiscal is accepted here,
                    // although EnviarPagamento only returns EnviadoAoValidador or
                    // SalvoEmArmazenamentoLocal.
                    if (resultado.StatusPagamento == EnumStatusPagamento.EnviadoAoValidador.ToString() || resultado.StatusPagamento == EnumStatusPagamento.JaEnviadoValidadorFiscal.ToString())
                    {
                        // The entry is removed by its local id together with CodigoMesAno, and
                        // only after the remote service reported it as accepted.
                        armazenamentoLocal.RemoverPagamentoArmazenadoLocalmente(pagamento.IdArmazenamentoLocal, pagamento.CodigoMesAno);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.Log(ex.Message, nameof(ValidadorFiscal), nameof(EnviarPagamentosEmArmazenamentoLocal));
                throw new Exception("Erro ao tentar ler o banco de dados local", ex);
            }
        }

        /// <summary>
        /// Any failure is logged and produces an empty list, so callers cannot tell an error apart
        /// from having no data.
        /// </summary>
        public List<Pagamento> RecuperarDadosLocaisEnviadosParaValidadorFiscal()
        {
            try
            {
                var armazenamentoLocal = new ArmazenamentoLocal();
                return armazenamentoLocal.ObterPagamentosEnviadosParaValidadorFiscal();
            }
            catch (Exception ex)
            {
                ErrorLogger.Log(ex.Message, nameof(ValidadorFiscal), nameof(RecuperarDadosLocaisEnviadosParaValidadorFiscal));
                return new List<Pagamento>();
            }
        }

        /// <summary>
        /// Queries the service by GET with idFila and cnpj and never throws. Every failure path
        /// returns a placeholder with empty strings, CodigoPeriodo 3 and RetencaoISSQN 0.
        /// </summary>
        public ConfirmacaoPagamento VerificarStatusValidador(int idFila, string cnpj)
        {
            try
            {
                IRestResponse restResponse = RequestSender.InvokeRestMethod(
                    ChaveAcessoValidador,
                    "api/Pagamento/VerificarStatusValidador",
                    new { idFila, cnpj },
                    Method.GET);

                // On a non-200 reply, the placeholder carries the queried idFila as text in
                // CodigoPagamento.
                if (restResponse.StatusCode != System.Net.HttpStatusCode.OK)
                {
                    return new ConfirmacaoPagamento
                    {
                        CodigoSituacaoPagamento = "",
                        CodigoPagamento = idFila.ToString(),
                        SituacaoPagamento = "",
                        DataFechamentoHoraFechamento = "",
                        DataPeriodo = "",
                        CodigoPeriodo = 3,
                        SituacaoPeriodo = "",
                        RetencaoISSQNCalculada = "",
                        RetencaoISSQNPositiva = "",
                        DataCalculoRetencao = "",
                        RetencaoISSQN = 0
                    };
                }

                dynamic dadosValidador = Newtonsoft.Json.JsonConvert.DeserializeObject(restResponse.Content);

                ConfirmacaoPagamento confirmacaoPagamento;

                // When the service answers with CodigoPeriodo "0", the placeholder carries the
                // server's Mensagem in CodigoPagamento instead of the queue id.
                if (dadosValidador["CodigoPeriodo"].ToString() == "0")
                {
                    confirmacaoPagamento = new ConfirmacaoPagamento()
                    {
                        CodigoSituacaoPagamento = "",
                        CodigoPagamento = dadosValidador["Mensagem"].ToString(),
                        SituacaoPagamento = "",
                        DataFechamentoHoraFechamento = "",
                        DataPeriodo = "",
                        CodigoPeriodo = 3,
                        SituacaoPeriodo = "",
                        RetencaoISSQNCalculada = "",
                        RetencaoISSQNPositiva = "",
                        DataCalculoRetencao = "",
                        RetencaoISSQN = 0
                    };

                    return confirmacaoPagamento;
                }

                // Each field is copied from the JSON key of the same name. A missing key, or a
                // number that does not parse, throws and ends in the catch, which returns the
                // idFila placeholder.
                confirmacaoPagamento = new ConfirmacaoPagamento();

                confirmacaoPagamento.CodigoSituacaoPagamento = dadosValidador["CodigoSituacaoPagamento"].ToString();
                confirmacaoPagamento.CodigoPagamento = dadosValidador["CodigoPagamento"].ToString();
                confirmacaoPagamento.SituacaoPagamento = dadosValidador["SituacaoPagamento"].ToString();
                confirmacaoPagamento.DataFechamentoHoraFechamento = dadosValidador["DataFechamentoHoraFechamento"].ToString();
                confirmacaoPagamento.DataPeriodo = dadosValidador["DataPeriodo"].ToString();
                confirmacaoPagamento.CodigoPeriodo = int.Parse(dadosValidador["CodigoPeriodo"].ToString());
                confirmacaoPagamento.SituacaoPeriodo = dadosValidador["SituacaoPeriodo"].ToString();
                confirmacaoPagamento.RetencaoISSQNCalculada = dadosValidador["RetencaoISSQNCalculada"].ToString();
                confirmacaoPagamento.RetencaoISSQNPositiva = dadosValidador["RetencaoISSQNPositiva"].ToString();
                confirmacaoPagamento.DataCalculoRetencao = dadosValidador["DataCalculoRetencao"].ToString();
                // decimal.Parse uses the current culture, so how the text is read depends on the
                // thread's culture settings.
                confirmacaoPagamento.RetencaoISSQN = decimal.Parse(dadosValidador["RetencaoISSQN"].ToString());

                return confirmacaoPagamento;
            }
            catch (Exception ex)
            {
                // Logged only; execution continues to the placeholder below.
                ErrorLogger.Log(ex.Message, nameof(ValidadorFiscal), nameof(VerificarStatusValidador));
            }

            return new ConfirmacaoPagamento
            {
                CodigoSituacaoPagamento = "",
                CodigoPagamento = idFila.ToString(),
                SituacaoPagamento = "",
                DataFechamentoHoraFechamento = "",
                DataPeriodo = "",
                CodigoPeriodo = 3,
                SituacaoPeriodo = "",
                RetencaoISSQNCalculada = "",
                RetencaoISSQNPositiva = "",
                DataCalculoRetencao = "",
                RetencaoISSQN = 0
            };
        }

        /// <summary>
        /// Returns on 200 and throws a fixed message on 401. For any other status, the exception
        /// built from Mensagem is caught by the enclosing catch, so it is only logged. The caller
        /// always receives an exception whose message is the raw response body, and a body that is
        /// not JSON ends the same way.
        /// </summary>
        private static void CheckReturn(System.Net.HttpStatusCode responseStatusCode, string response)
        {
            if (responseStatusCode == System.Net.HttpStatusCode.OK)
            {
                return;
            }

            if (responseStatusCode == System.Net.HttpStatusCode.Unauthorized)
            {
                throw new Exception("Credenciais incorretas, acesso negado");
            }

            try
            {
                dynamic validadorReturn = Newtonsoft.Json.JsonConvert.DeserializeObject(response);
                throw new Exception(validadorReturn["Mensagem"].ToString());
            }
            catch (Exception ex)
            {
                ErrorLogger.Log("ValidadorFiscal - " + ex, nameof(ValidadorFiscal), nameof(CheckReturn));
                ErrorLogger.Log("ValidadorFiscal - " + response, nameof(ValidadorFiscal), nameof(CheckReturn));
                throw new Exception(response);
            }

        }

        /// <summary>
        /// Uses the TryValidateObject overload without validateAllProperties, so only Required
        /// attributes are checked on properties. A null argument makes the ValidationContext
        /// constructor throw ArgumentNullException, which callers handle in their general catch.
        /// </summary>
        private static void CheckModel(Pagamento pagamento)
        {
            var validationResults = new List<ValidationResult>();
            if (Validator.TryValidateObject(pagamento, new ValidationContext(pagamento, serviceProvider: null, items: null), validationResults))
            {
                return;
            }

            throw new ValidadorFiscalException(validationResults);
        }

        /// <summary>
        /// Applies the same check as the Pagamento overload to a TaxReceipt.
        /// </summary>
        private static void CheckModel(TaxReceipt taxReceipt)
        {
            var validationResults = new List<ValidationResult>();
            if (Validator.TryValidateObject(taxReceipt, new ValidationContext(taxReceipt, serviceProvider: null, items: null), validationResults))
            {
                return;
            }

            throw new ValidadorFiscalException(validationResults);
        }

        /// <summary>
        /// Applies the same check as the Pagamento overload to a PaymentFiscal.
        /// </summary>
        private static void CheckModel(PaymentFiscal paymentFiscal)
        {
            var validationResults = new List<ValidationResult>();
            if (Validator.TryValidateObject(paymentFiscal, new ValidationContext(paymentFiscal, serviceProvider: null, items: null), validationResults))
            {
                return;
            }

            throw new ValidadorFiscalException(validationResults);
        }

        /// <summary>
        /// JSON names come from the member names. The creditor fields are grouped under a nested
        /// Credor object. There is no null check, because CheckModel has already thrown for a null
        /// payment before this runs.
        /// </summary>
        private static dynamic ConverterDadosParaFormatoApi(Pagamento pagamento)
        {
            return new
            {
                pagamento.IdPagamento,
                pagamento.Cnpj,
                pagamento.Valor,
                pagamento.CodigoIbgeMunicipio,
                pagamento.MunicipioFavorecido,
                pagamento.ValorDocumento,
                pagamento.CodigoMesAno,
                Credor = new
                {
                    pagamento.CredorCpf,
                    pagamento.CredorCnpj,
                    pagamento.CredorIsento,
                    pagamento.CredorRuralProdutor,
                    pagamento.RazaoSocialFavorecido,
                    pagamento.EnderecoFavorecido,
                    pagamento.EmailFavorecido
                }
            };
        }

        /// <summary>
        /// Member names are sent with their lowercase spelling as written; a null argument yields a
        /// null payload.
        /// </summary>
        private static dynamic ConverterDadosParaFormatoApi(PaymentFiscal paymentFiscal)
        {
            if (paymentFiscal == null)
            {
                return null;
            }

            return new
            {
                paymentFiscal.transactionId,
                paymentFiscal.creditorDocument,
                paymentFiscal.creditorName,
                paymentFiscal.transactionDate,
                paymentFiscal.city,
                paymentFiscal.value,
                paymentFiscal.taxDocumentNumber,
                paymentFiscal.sendNotification,
                paymentFiscal.email
            };
        }

        /// <summary>
        /// Copies the status fields flat, under their own names, and returns null for a null
        /// argument. This is the only converter reached without a prior model check.
        /// </summary>
        private static dynamic ConverterDadosParaFormatoApi(StatusPagamento statusPagamento)
        {
            if (statusPagamento == null)
            {
                return null;
            }

            return new
            {
                statusPagamento.IdPagamento,
                statusPagamento.CodigoSituacaoPagamento,
                statusPagamento.SituacaoPagamento,
                statusPagamento.DataFechamentoHoraFechamento,
                statusPagamento.CodigoPeriodo,
                statusPagamento.SituacaoPeriodo,
                statusPagamento.RetencaoISSQNCalculada,
                statusPagamento.RetencaoISSQNPositiva,
                statusPagamento.RetencaoISSQN,
                statusPagamento.DataCalculoRetencao,
                statusPagamento.DataValidacaoRetencao
            };
        }

        /// <summary>
        /// Names containing underscores are sent exactly as the TaxReceipt members are spelled.
        /// </summary>
        private static dynamic ConverterDadosParaFormatoApi(TaxReceipt taxReceipt)
        {
            if (taxReceipt == null)
            {
                return null;
            }

            return new
            {
                taxReceipt.datafato_gerador,
                taxReceipt.valor_fato_gerador,
                taxReceipt.valor_base_de_calculo,
                taxReceipt.valor_iss_retido,
                taxReceipt.situacao_fato_gerador,
                taxReceipt.numero_guia_recolhimento
            };
        }

        /// <summary>
        /// Returns true only when a GET returns 200 and its Acessivel field parses with bool.Parse
        /// as true. Any other status or any exception returns false, and a value bool.Parse rejects
        /// also lands in the catch.
        /// </summary>
        public bool VerificarSeApiEstaAcessivel()
        {
            try
            {
                IRestResponse restResponse = RequestSender.InvokeRestMethod(
                    ChaveAcessoValidador,
                    "api/Pagamento/VerificarConectividadeApiSigefisc",
                    new { },
                    Method.GET);

                if (restResponse.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    dynamic result = Newtonsoft.Json.JsonConvert.DeserializeObject(restResponse.Content);
                    return bool.Parse(result["Acessivel"].ToString());
                }
            }
            catch (Exception ex)
            {
                ErrorLogger.Log(ex.Message, nameof(ValidadorFiscal), nameof(VerificarSeApiEstaAcessivel));
                return false;
            }

            return false;
        }
    }
}
