using ValidadorFiscal.Integracao;

namespace ValidadorFiscal.Integracao
{
	public class RetornoPagamento
	{
		private readonly int idPagamento;
		private string mensagem;
		private readonly string statusPagamento;

		public int IdPagamento
		{
			get
			{
				return this.idPagamento;
			}
		}

		public string Mensagem
		{
			get
			{
				return this.mensagem;
			}
			private set
			{
				this.mensagem = value;
			}
		}

		public string StatusPagamento
		{
			get
			{
				return this.statusPagamento;
			}
		}

		public RetornoPagamento(int id, EnumStatusPagamento statusPagamento)
		{
			this.idPagamento = id;
			this.statusPagamento = statusPagamento.ToString();
			this.Mensagem = this.ObterMensagem(statusPagamento);
		}

		private string ObterMensagem(EnumStatusPagamento status)
		{
			switch (status)
			{
			case EnumStatusPagamento.EnviadoAoValidador:
				{
					return string.Format(A.k.sg(20000), this.IdPagamento);
				}
			case EnumStatusPagamento.SalvoEmArmazenamentoLocal:
				{
					return string.Format(A.k.sg(20274), this.IdPagamento);
				}
			case EnumStatusPagamento.Erro:
				{
					return A.k.sg(20744);
				}
			}
			return string.Empty;
		}
	}
}
