namespace ValidadorFiscal.Integracao
{
	public class ConfirmacaoPagamento
	{
		private string codigoAutorizacao;
		private string bin;
		private string donoCartao;
		private string dataExpiracao;
		private string instituicaoFinanceira;
		private string parcelas;
		private string ultimosQuatroDigitos;
		private string codigoPagamento;
		private decimal valorPagamento;
		private int idFila;
		private string tipo;

		public ConfirmacaoPagamento()
		{
		}

		public string CodigoAutorizacao
		{
			get
			{
				return this.codigoAutorizacao;
			}
			set
			{
				this.codigoAutorizacao = value;
			}
		}

		public string Bin
		{
			get
			{
				return this.bin;
			}
			set
			{
				this.bin = value;
			}
		}

		public string DonoCartao
		{
			get
			{
				return this.donoCartao;
			}
			set
			{
				this.donoCartao = value;
			}
		}

		public string DataExpiracao
		{
			get
			{
				return this.dataExpiracao;
			}
			set
			{
				this.dataExpiracao = value;
			}
		}

		public string InstituicaoFinanceira
		{
			get
			{
				return this.instituicaoFinanceira;
			}
			set
			{
				this.instituicaoFinanceira = value;
			}
		}

		public string Parcelas
		{
			get
			{
				return this.parcelas;
			}
			set
			{
				this.parcelas = value;
			}
		}

		public string UltimosQuatroDigitos
		{
			get
			{
				return this.ultimosQuatroDigitos;
			}
			set
			{
				this.ultimosQuatroDigitos = value;
			}
		}

		public string CodigoPagamento
		{
			get
			{
				return this.codigoPagamento;
			}
			set
			{
				this.codigoPagamento = value;
			}
		}

		public decimal ValorPagamento
		{
			get
			{
				return this.valorPagamento;
			}
			set
			{
				this.valorPagamento = value;
			}
		}

		public int IdFila
		{
			get
			{
				return this.idFila;
			}
			set
			{
				this.idFila = value;
			}
		}

		public string Tipo
		{
			get
			{
				return this.tipo;
			}
			set
			{
				this.tipo = value;
			}
		}
	}
}
