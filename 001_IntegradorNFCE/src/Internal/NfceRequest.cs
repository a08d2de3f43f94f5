/*
 * Carries one NFC-e call as a flat set of string properties. Each public method in the two NFC-e
 * method classes creates a fresh instance, runs a fixed chain of mapper calls on it, and passes it
 * to RequestSerializer.Serialize; the serialized text then goes into the SOAP body. The instance
 * lives for one call only, so no value carries over between calls. Properties do no checking or
 * trimming, so null, empty or malformed strings reach the serializer unchanged.
 */
using IntegradorNFCE.Models;
using Newtonsoft.Json;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace IntegradorNFCE.Internal
{
    internal sealed class NfceRequest
    {
        /// <summary>
        /// The constructor sets nothing, so every property starts null. A property that no mapper
        /// call writes reaches the serializer as null.
        /// </summary>
        public NfceRequest() { }

        private string identificador;

        public string Identificador
        {
            get
            {
                return identificador;
            }
            set
            {
                identificador = value;
            }
        }

        private string numeroSessao;

        public string NumeroSessao
        {
            get
            {
                return numeroSessao;
            }
            set
            {
                numeroSessao = value;
            }
        }

        private string dataHoraTransacao;

        public string DataHoraTransacao
        {
            get
            {
                return dataHoraTransacao;
            }
            set
            {
                dataHoraTransacao = value;
            }
        }

        /// <summary>
        /// The four credential properties repeat the field names of Credentials. Both types are
        /// plain holders and nothing here links them, so each value has to be copied across on its
        /// own.
        /// </summary>
        private string cnpjContribuinte;

        public string CnpjContribuinte
        {
            get
            {
                return cnpjContribuinte;
            }
            set
            {
                cnpjContribuinte = value;
            }
        }

        private string inscricaoEstadualContribuinte;

        public string InscricaoEstadualContribuinte
        {
            get
            {
                return inscricaoEstadualContribuinte;
            }
            set
            {
                inscricaoEstadualContribuinte = value;
            }
        }

        private string cnpjSoftwarehouse;

        public string CnpjSoftwarehouse
        {
            get
            {
                return cnpjSoftwarehouse;
            }
            set
            {
                cnpjSoftwarehouse = value;
            }
        }

        private string softwarehouseKey;

        public string SoftwarehouseKey
        {
            get
            {
                return softwarehouseKey;
            }
            set
            {
                softwarehouseKey = value;
            }
        }

        private string nfceXmlPath;

        public string NFCEXmlPath
        {
            get
            {
                return nfceXmlPath;
            }
            set
            {
                nfceXmlPath = value;
            }
        }

        private string nfceXmlString;

        public string NFCEXmlString
        {
            get
            {
                return nfceXmlString;
            }
            set
            {
                nfceXmlString = value;
            }
        }

        /// <summary>
        /// The SOAP reply is not stored back on the request: each method passes it straight to
        /// ResultEncoder.Encode and returns that value.
        /// </summary>
        private string nfceXmRetorno;

        public string NFCEXmRetorno
        {
            get
            {
                return nfceXmRetorno;
            }
            set
            {
                nfceXmRetorno = value;
            }
        }

        /// <summary>
        /// The lowercase component and parameters properties are set by none of the shown methods;
        /// method holds the operation.
        /// </summary>
        private string componentValue;

        public string component
        {
            get
            {
                return componentValue;
            }
            set
            {
                componentValue = value;
            }
        }

        private string methodValue;

        public string method
        {
            get
            {
                return methodValue;
            }
            set
            {
                methodValue = value;
            }
        }

        private string parametersValue;

        public string parameters
        {
            get
            {
                return parametersValue;
            }
            set
            {
                parametersValue = value;
            }
        }

        /// <summary>
        /// Three of the eight operations in each method class also run NfceNumberMapper,
        /// NfceDateMapper and NfceValueMapper. In the other five, whatever those mappers would fill
        /// keeps its null default.
        /// </summary>
        private string numeroCFe;

        public string NumeroCFe
        {
            get
            {
                return numeroCFe;
            }
            set
            {
                numeroCFe = value;
            }
        }

        private string dataHoraCfeGerado;

        public string DataHoraCfeGerado
        {
            get
            {
                return dataHoraCfeGerado;
            }
            set
            {
                dataHoraCfeGerado = value;
            }
        }

        private string versaoDadosValue;

        public string versaoDados
        {
            get
            {
                return versaoDadosValue;
            }
            set
            {
                versaoDadosValue = value;
            }
        }

        /// <summary>
        /// Kept as text with no numeric parsing, so a code such as "05" stays two characters.
        /// </summary>
        private string cUFValue;

        public string cUF
        {
            get
            {
                return cUFValue;
            }
            set
            {
                cUFValue = value;
            }
        }

        /// <summary>
        /// A string, not a number: no rounding or decimal-separator handling happens here, so
        /// "10,50" and "10.50" are stored exactly as passed.
        /// </summary>
        private string valorNFCE;

        public string ValorNFCE
        {
            get
            {
                return valorNFCE;
            }
            set
            {
                valorNFCE = value;
            }
        }

        private string nfceNfe;

        public string NFCENFE
        {
            get
            {
                return nfceNfe;
            }
            set
            {
                nfceNfe = value;
            }
        }

        /// <summary>
        /// Plain slot like the rest; nothing here derives it from NFCEXmlPath.
        /// </summary>
        private string fileName;

        public string FileName
        {
            get
            {
                return fileName;
            }
            set
            {
                fileName = value;
            }
        }
    }
}
