using System.Linq;
using System.Xml.Linq;

namespace IntegradorNFCE.Internal
{
    /// <summary>
    /// Gives back, as text, the answer that the service's SOAP reply holds in its Body.
    /// </summary>
    internal static class ResultEncoder
    {
        internal static string Encode(string resposta)
        {
            XElement corpo = XDocument.Parse(resposta).Descendants().First(elemento => elemento.Name.LocalName == "Body");
            return string.Concat(corpo.Nodes());
        }
    }
}
