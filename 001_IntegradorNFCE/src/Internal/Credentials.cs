/*
 * Receives the dadosIntegrador JSON. Each NFC-e method deserializes it with Newtonsoft.Json,
 * matching JSON keys to these four property names, then hands the same instance to four reader
 * calls. The properties are plain get/set with no checks, so a key missing from the JSON leaves
 * its value null.
 */
using IntegradorNFCE.Models;
using Newtonsoft.Json;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace IntegradorNFCE.Internal
{
    internal sealed class Credentials
    {
        private string cnpjContribuinte;
        private string inscricaoEstadualContribuinte;
        private string cnpjSoftwarehouse;
        private string softwarehouseKey;

        /// <summary>
        /// Newtonsoft.Json needs this constructor: it builds the object empty, then runs the setter
        /// for each key it finds.
        /// </summary>
        public Credentials() { }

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
    }
}
