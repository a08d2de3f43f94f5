/*
 * A public model class with no members or constructors; it holds no data.
 */
namespace IntegradorNFCE.Models
{
    [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true)]
    [System.Reflection.Obfuscation(Feature = "Apply to members", Exclude = true)]
    public class ServicoModels
    {
        #region Construtores
        #endregion
    }
}
