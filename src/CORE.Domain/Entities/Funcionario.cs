/*
 * Holds an employee record: personal data, document numbers, contact, address and bank details,
 * and employment data. The employment data covers admission, dismissal, base salary, role
 * (IdCargo) and store (IdLoja), together with the attached documents. The non-nullable DateTime
 * fields are left at DateTime.MinValue when callers such as the example and the tests do not set
 * them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace CORE.Domain.Entities
{
    public class Funcionario
    {
        [Key]
        public int IdFuncionario { get; set; }
        public string Nome { get; set; }
        public string Matricula { get; set; }
        public string NomePai { get; set; }
        public string NomeMae { get; set; }
        public DateTime DtNascimento { get; set; }
        public string Nacionalidade { get; set; }
        public string Naturalidade { get; set; }
        public int IdSexo { get; set; }
        public int IdEstadoCivil { get; set; }
        public string NrCPF { get; set; }
        public DateTime DtEmissaoCPF { get; set; }
        public string NrRG { get; set; }
        public string NrPisNrPasep { get; set; }
        public string NrCTPS { get; set; }
        public string SerieCTPS { get; set; }
        public string UfCTPS { get; set; }
        public DateTime DtEmissaoCTPS { get; set; }
        public string NrTituloEleitoral { get; set; }
        public string NrCertificadoReservista { get; set; }
        public string NrCNH { get; set; }
        public DateTime DtPrimeiraCNH { get; set; }
        public DateTime DtVencimentoCNH { get; set; }
        public string NrTelefone { get; set; }
        public string NrCelular { get; set; }
        public string Email { get; set; }
        public string Cep { get; set; }
        public string Logradouro { get; set; }
        public string Numero { get; set; }
        public string Bairro { get; set; }
        public string Cidade { get; set; }
        public int IdEstado { get; set; }
        public string Banco { get; set; }
        public string Agencia { get; set; }
        public string Conta { get; set; }
        public int IdTipoConta { get; set; }
        public DateTime DtAdmissao { get; set; }
        /// <summary>
        /// Nullable because most employees are not dismissed; EmployeeTests shows that an Edit
        /// carrying a value also turns FlActive off.
        /// </summary>
        public DateTime? DtDemissao { get; set; }
        public decimal SalarioBase { get; set; }
        public int IdCargo { get; set; }
        public int IdLoja { get; set; }
        public bool? FlActive { get; set; }
        /// <summary>
        /// This date and UserCienteVencExperiencia record who acknowledged the trial-period alert
        /// and when. An acknowledgement made today keeps the employee out of
        /// PrazoDeExperienciaProximoDoVencimento. A later Edit that passes a different date with no
        /// user leaves the stored pair unchanged.
        /// </summary>
        public DateTime? DtCienteVencExperiencia { get; set; }
        public int? UserCienteVencExperiencia { get; set; }
        public DateTime? DateModified { get; set; }
        public int? UserModified { get; set; }

        /// <summary>
        /// Virtual so Entity Framework can lazy-load the documents; GetById in the tests returns it
        /// filled in.
        /// </summary>
        public virtual ICollection<Documento> Documentos { get; set; }
    }
}
