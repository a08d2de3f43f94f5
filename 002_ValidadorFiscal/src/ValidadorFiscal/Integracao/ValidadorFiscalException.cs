using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace ValidadorFiscal.Integracao
{
    /// <summary>
    /// Thrown by CheckModel: the message joins the ErrorMessage of each failed validation.
    /// </summary>
    public class ValidadorFiscalException : Exception
    {
        public ValidadorFiscalException(List<ValidationResult> validationResults)
            : base(string.Join("; ", validationResults.Select(resultado => resultado.ErrorMessage)))
        {
        }
    }
}
