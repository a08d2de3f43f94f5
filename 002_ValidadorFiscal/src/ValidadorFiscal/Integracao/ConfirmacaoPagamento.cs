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
		private string codigoSituacaoPagamento;
		private string situacaoPagamento;
		private string dataFechamentoHoraFechamento;
		private string dataPeriodo;
		private int codigoPeriodo;
		private string situacaoPeriodo;
		private string retencaoISSQNCalculada;
		private string retencaoISSQNPositiva;
		private string dataCalculoRetencao;
		private decimal retencaoISSQN;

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

		public string CodigoSituacaoPagamento
		{
			get
			{
				return this.codigoSituacaoPagamento;
			}
			set
			{
				this.codigoSituacaoPagamento = value;
			}
		}

		public string SituacaoPagamento
		{
			get
			{
				return this.situacaoPagamento;
			}
			set
			{
				this.situacaoPagamento = value;
			}
		}

		public string DataFechamentoHoraFechamento
		{
			get
			{
				return this.dataFechamentoHoraFechamento;
			}
			set
			{
				this.dataFechamentoHoraFechamento = value;
			}
		}

		public string DataPeriodo
		{
			get
			{
				return this.dataPeriodo;
			}
			set
			{
				this.dataPeriodo = value;
			}
		}

		public int CodigoPeriodo
		{
			get
			{
				return this.codigoPeriodo;
			}
			set
			{
				this.codigoPeriodo = value;
			}
		}

		public string SituacaoPeriodo
		{
			get
			{
				return this.situacaoPeriodo;
			}
			set
			{
				this.situacaoPeriodo = value;
			}
		}

		public string RetencaoISSQNCalculada
		{
			get
			{
				return this.retencaoISSQNCalculada;
			}
			set
			{
				this.retencaoISSQNCalculada = value;
			}
		}

		public string RetencaoISSQNPositiva
		{
			get
			{
				return this.retencaoISSQNPositiva;
			}
			set
			{
				this.retencaoISSQNPositiva = value;
			}
		}

		public string DataCalculoRetencao
		{
			get
			{
				return this.dataCalculoRetencao;
			}
			set
			{
				this.dataCalculoRetencao = value;
			}
		}

		public decimal RetencaoISSQN
		{
			get
			{
				return this.retencaoISSQN;
			}
			set
			{
				this.retencaoISSQN = value;
			}
		}
	}
}
