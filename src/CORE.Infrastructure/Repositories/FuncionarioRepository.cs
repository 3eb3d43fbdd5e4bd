/*
 * Handles Funcionario records through one injected DBCore Entity Framework context. It looks up a
 * record with its Documentos, lists and filters records, creates and updates with validation
 * errors turned into a readable message, deletes, and checks for duplicates on CPF, Matricula or
 * RG. It also lists the active employees of one store whose admission date is about 35 to 45 or 80
 * to 90 days back and who have no acknowledgment recorded for today. Every write is committed by
 * its own SaveChanges call.
 */
using CORE.Domain.Entities;
using CORE.Domain.Interfaces.Repositories;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace CORE.Infrastructure.Repositories
{
    public class FuncionarioRepository : IFuncionarioRepository
    {
        private readonly DBCore _context;

        public FuncionarioRepository(DBCore context)
        {
            _context = context;
        }

        public Funcionario GetById(int idFuncionario)
        {
            // This turns lazy loading on for the shared context, so the setting stays in effect
            // for every later query made through the same DBCore instance. Include loads
            // Documentos together with the employee in one query.
            _context.Configuration.LazyLoadingEnabled = true;
            return _context.Funcionario.Include(x=> x.Documentos).FirstOrDefault(x => x.IdFuncionario == idFuncionario);
        }

        public List<Funcionario> Get()
        {
            return _context.Funcionario.Where(x => x.FlActive == true).ToList();
        }

        /// <summary>
        /// The filter is built by example, and each criterion applies only when set. A null
        /// FlActive, an IdFuncionario of 0, null or empty strings, and dates equal to
        /// DateTime.MinValue add nothing. NrCPF, Email, Nome, NrRG and Matricula match as
        /// substrings, while the dates must match exactly.
        /// </summary>
        public List<Funcionario> Get(Funcionario funcionario)
        {
            var query = _context.Funcionario.AsQueryable();

            if (funcionario.FlActive != null)
            {
                query = query.Where(x => x.FlActive == funcionario.FlActive);
            }

            if (funcionario.IdFuncionario > 0)
            {
                query = query.Where(x => x.IdFuncionario == funcionario.IdFuncionario);
            }

            if (!String.IsNullOrEmpty(funcionario.NrCPF))
            {
                query = query.Where(x => x.NrCPF.Contains(funcionario.NrCPF));
            }

            if (!String.IsNullOrEmpty(funcionario.Email))
            {
                query = query.Where(x => x.Email.Contains(funcionario.Email));
            }

            if (!String.IsNullOrEmpty(funcionario.Nome))
            {
                query = query.Where(x => x.Nome.Contains(funcionario.Nome));
            }

            if (!String.IsNullOrEmpty(funcionario.NrRG))
            {
                query = query.Where(x => x.NrRG.Contains(funcionario.NrRG));
            }

            if (!String.IsNullOrEmpty(funcionario.Matricula))
            {
                query = query.Where(x => x.Matricula.Contains(funcionario.Matricula));
            }

            // DtAdmissao is compared with DateTime.MinValue, the default of an unset DateTime, so
            // an object without an admission date skips this filter.
            if (funcionario.DtAdmissao != DateTime.MinValue)
            {
                query = query.Where(x => x.DtAdmissao == funcionario.DtAdmissao);
            }

            // DtDemissao is skipped both when it is null and when it is MinValue.
            if (funcionario.DtDemissao != null && funcionario.DtDemissao != DateTime.MinValue)
            {
                query = query.Where(x => x.DtDemissao == funcionario.DtDemissao);
            }

            return query.ToList();
        }

        public int Create(Funcionario funcionario)
        {
            try
            {
                _context.Funcionario.Add(funcionario);
                _context.SaveChanges();
                return funcionario.IdFuncionario;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException e)
            {
                // Every failing entity gets a header line with the current time, its type name and
                // its state, followed by one line for each property error.
                List<string> list = new List<string>();
                foreach (var eve in e.EntityValidationErrors)
                {
                    list.Add(string.Format("{0}: Entity of type \"{1}\" in state \"{2}\" has the following validation errors:",
                                           DateTime.Now,
                                           eve.Entry.Entity.GetType().Name, eve.Entry.State));
                    foreach (var ve in eve.ValidationErrors)
                    {
                        list.Add(string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                                ve.PropertyName, ve.ErrorMessage));
                    }
                }
                // The lines are joined with commas into a plain Exception. Callers therefore get
                // the text but not the DbEntityValidationException type or its error collections.
                throw new Exception(string.Join(",", list.ToArray()));
            }

            
        }

        public void Edit(Funcionario funcionario)
        {
            try
            {
                // A row with this id must exist, because the loaded entity is not checked for
                // null. The fields below are copied onto the tracked entity one by one, and
                // SaveChanges then writes every changed column.
                var funcionarioModificado = _context.Funcionario.FirstOrDefault(x => x.IdFuncionario == funcionario.IdFuncionario);
                funcionarioModificado.Banco = funcionario.Banco;
                funcionarioModificado.Agencia = funcionario.Agencia;
                funcionarioModificado.Conta = funcionario.Conta;
                funcionarioModificado.IdTipoConta = funcionario.IdTipoConta;
                funcionarioModificado.Cep = funcionario.Cep;
                funcionarioModificado.Logradouro = funcionario.Logradouro;
                funcionarioModificado.Numero = funcionario.Numero;
                funcionarioModificado.Bairro = funcionario.Bairro;
                funcionarioModificado.Cidade = funcionario.Cidade;
                funcionarioModificado.IdEstado = funcionario.IdEstado;
                funcionarioModificado.IdSexo = funcionario.IdSexo;
                funcionarioModificado.IdEstadoCivil = funcionario.IdEstadoCivil;
                funcionarioModificado.NrCPF = funcionario.NrCPF;
                funcionarioModificado.DtEmissaoCPF = funcionario.DtEmissaoCPF;
                funcionarioModificado.NrRG = funcionario.NrRG;
                funcionarioModificado.NrPisNrPasep = funcionario.NrPisNrPasep;
                funcionarioModificado.NrCTPS = funcionario.NrCTPS;
                funcionarioModificado.SerieCTPS = funcionario.SerieCTPS;
                funcionarioModificado.UfCTPS = funcionario.UfCTPS;
                funcionarioModificado.DtEmissaoCTPS = funcionario.DtEmissaoCTPS;
                funcionarioModificado.NrTituloEleitoral = funcionario.NrTituloEleitoral;
                funcionarioModificado.NrCertificadoReservista = funcionario.NrCertificadoReservista;
                funcionarioModificado.NrCNH = funcionario.NrCNH;
                funcionarioModificado.DtPrimeiraCNH = funcionario.DtPrimeiraCNH;
                funcionarioModificado.DtVencimentoCNH = funcionario.DtVencimentoCNH;
                funcionarioModificado.NrTelefone = funcionario.NrTelefone;
                funcionarioModificado.NrCelular = funcionario.NrCelular;
                funcionarioModificado.Email = funcionario.Email;
                funcionarioModificado.IdFuncionario = funcionario.IdFuncionario;
                funcionarioModificado.Nome = funcionario.Nome;
                funcionarioModificado.Matricula = funcionario.Matricula;
                funcionarioModificado.NomePai = funcionario.NomePai;
                funcionarioModificado.NomeMae = funcionario.NomeMae;
                funcionarioModificado.DtNascimento = funcionario.DtNascimento;
                funcionarioModificado.Nacionalidade = funcionario.Nacionalidade;
                funcionarioModificado.Naturalidade = funcionario.Naturalidade;
                funcionarioModificado.DtAdmissao = funcionario.DtAdmissao;
                // Any dismissal date forces the record to inactive, whatever FlActive the caller
                // sent. For example, DtDemissao set together with FlActive true is saved as
                // inactive.
                if (funcionario.DtDemissao != null)
                {
                    funcionarioModificado.FlActive = false;
                }
                else
                {
                    funcionarioModificado.FlActive = funcionario.FlActive;
                }

                funcionarioModificado.DtDemissao = funcionario.DtDemissao;
                funcionarioModificado.SalarioBase = funcionario.SalarioBase;
                funcionarioModificado.IdCargo = funcionario.IdCargo;
                funcionarioModificado.IdLoja = funcionario.IdLoja;
                funcionarioModificado.DateModified = funcionario.DateModified;
                funcionarioModificado.UserModified = funcionario.UserModified;
                // The experience-period acknowledgment (its date and user) is copied only when a
                // positive user id comes in. A null or 0 keeps the values already stored, so an
                // edit cannot clear them.
                if (funcionario.UserCienteVencExperiencia != null && funcionario.UserCienteVencExperiencia > 0)
                {
                    funcionarioModificado.DtCienteVencExperiencia = funcionario.DtCienteVencExperiencia;
                    funcionarioModificado.UserCienteVencExperiencia = funcionario.UserCienteVencExperiencia;
                }
                _context.SaveChanges();
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException e)
            {
                // The error message is built the same way as in Create.
                List<string> list = new List<string>();
                foreach (var eve in e.EntityValidationErrors)
                {
                    list.Add(string.Format("{0}: Entity of type \"{1}\" in state \"{2}\" has the following validation errors:",
                                           DateTime.Now,
                                           eve.Entry.Entity.GetType().Name, eve.Entry.State));
                    foreach (var ve in eve.ValidationErrors)
                    {
                        list.Add(string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                                ve.PropertyName, ve.ErrorMessage));
                    }
                }
                throw new Exception(string.Join(",", list.ToArray()));
            }
           
        }

        public Funcionario ValidateEdit(Funcionario funcionario)
        {
            // Only active records other than the one being edited count. The first one sharing the
            // CPF, the Matricula or the RG is returned, and null means there is no clash.
            return _context.Funcionario.Where(x => x.FlActive == true && x.IdFuncionario != funcionario.IdFuncionario).AsQueryable()
                                 .Where(x => x.NrCPF == funcionario.NrCPF || x.Matricula == funcionario.Matricula || x.NrRG == funcionario.NrRG).FirstOrDefault();
        }

        public Funcionario ValidateCreate(Funcionario funcionario)
        {
            // Unlike ValidateEdit, this compares against records with the caller's FlActive value
            // instead of only active ones. A match on any one of CPF, Matricula or RG is returned.
            return _context.Funcionario.Where(x => x.FlActive == funcionario.FlActive).AsQueryable().
                Where(x => x.NrCPF == funcionario.NrCPF || x.Matricula == funcionario.Matricula || x.NrRG == funcionario.NrRG).FirstOrDefault();
        }

        public void Delete(Funcionario funcionario)
        {
            // Setting the entry state to Deleted makes SaveChanges issue the delete without
            // loading the row first. The passed object's key must identify the row.
            _context.Entry(funcionario).State = System.Data.Entity.EntityState.Deleted;
            _context.SaveChanges();
        }

        public List<Funcionario> PrazoDeExperienciaProximoDoVencimento(int idCompany)
        {
            // The first window covers admissions from 45 down to 35 days before today, both bounds
            // at midnight. For example, an employee admitted 40 days ago falls inside it.
            DateTime primeiraDtInicio = DateTime.Now.AddDays(-45).Date;
            DateTime primeiraDtFim = DateTime.Now.AddDays(-35).Date;

            // The second window covers admissions from 90 down to 80 days before today, with the
            // same midnight bounds.
            DateTime segundoDtInicio = DateTime.Now.AddDays(-90).Date;
            DateTime segundoDtFim = DateTime.Now.AddDays(-80).Date;

            DateTime dtCorrenteInicio = DateTime.Now.Date;
            // The range runs from today's midnight to 23:59 today and is used to test whether the
            // acknowledgment was recorded today.
            DateTime dtCorrenteFim = DateTime.Now.AddDays(1).Date.AddMinutes(-1);
            // A record must belong to the store idCompany, be active and have its admission in
            // either window. It is excluded only when DtCienteVencExperiencia falls inside today's
            // range. A null acknowledgment is included explicitly, and so is one dated on any
            // other day.
            return _context.Funcionario.Where(x => x.IdLoja == idCompany && (x.DtAdmissao <= primeiraDtFim && x.DtAdmissao >= primeiraDtInicio || x.DtAdmissao <= segundoDtFim && x.DtAdmissao >= segundoDtInicio )&& x.FlActive == true && (!(x.DtCienteVencExperiencia <= dtCorrenteFim && x.DtCienteVencExperiencia >= dtCorrenteInicio) || x.DtCienteVencExperiencia == null)).ToList();

        }
    }
}
