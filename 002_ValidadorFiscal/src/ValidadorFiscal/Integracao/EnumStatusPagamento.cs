using ValidadorFiscal.Integracao;

namespace ValidadorFiscal.Integracao
{
	public enum EnumStatusPagamento
	{
		EnviadoAoValidador,
		SalvoEmArmazenamentoLocal,
		Erro,
		JaEnviadoValidadorFiscal
	}
}
