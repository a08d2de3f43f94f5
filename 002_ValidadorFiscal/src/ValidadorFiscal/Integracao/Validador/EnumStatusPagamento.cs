/*
 * Lists three payment statuses: sent to the validator, saved locally, or error.
 */
namespace ValidadorFiscal.Integracao.Validador
{
    public enum EnumStatusPagamento
    {
        EnviadoAoValidador = 0,
        SalvoEmArmazenamentoLocal = 1,
        Erro = 2
    }
}
