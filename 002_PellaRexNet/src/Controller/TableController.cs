/*
 * Builds a MySQL-style temporary table, fills it one row at a time and inserts each row, all
 * through SQL strings run by PellaRexNet.Me.Helper. CreateAdd collects column definitions in
 * ListaCamposCreate, and CreateFinaliza turns them into a create table statement and fixes the
 * table name. Add converts each value into an SQL literal checked against the live schema and
 * queues it in ListaCampos, and Salvar validates both lists before Incluir writes one insert. The
 * table name, both lists and the error flag are instance state shared by every method, so calls
 * must follow that order, and Clear resets them for a new table.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Linq;
using System.Reflection;
using PellaRex.Net;

namespace PellaRex.Net.Controller
{
    public class TableController : Interface.ITableController
    {
        /// <summary>
        /// Shared message raised by ValidaListas, CreateFinaliza and Add whenever a step runs
        /// before any column or value exists; it names the required call order.
        /// </summary>
        const string msgFluxo = "PROGRAMADOR ATENÇÃO!!!\nNão foi adicionado nenhum campo ou nenhum dado persistido na tabela temporária, ordem de função:\n1)CreateAdd() => 2)CreateFinaliza() => 3)Add() => 4)Salvar().";
        List<CamposMapTmp> _lstCamposCreate = null;
        /// <summary>
        /// Column definitions collected by CreateAdd, one per lowercased name. The getter creates
        /// an empty list on demand, so setting it to null, as Clear does, leaves an empty list for
        /// the next read rather than null.
        /// </summary>
        List<CamposMapTmp> ListaCamposCreate
        {
            get
            {
                if (_lstCamposCreate == null)
                    _lstCamposCreate = new List<CamposMapTmp>();
                return _lstCamposCreate;
            }
            set { _lstCamposCreate = value; }
        }
        List<CamposMapTmp> _lstCampos = null;
        /// <summary>
        /// Values for the row being built. Each Add appends one entry with an SQL-ready Valor, and
        /// Incluir empties the list after building the insert, so each Salvar writes exactly the
        /// fields added since the previous one.
        /// </summary>
        List<CamposMapTmp> ListaCampos
        {
            get
            {
                if (_lstCampos == null)
                    _lstCampos = new List<CamposMapTmp>();
                return _lstCampos;
            }
            set { _lstCampos = value; }
        }
        List<Modelos.mShema> _lstShema = null;
        List<Modelos.mShema> ListaShema
        {
            get
            {
                // Every read runs the schema query again for the current table name, so the result
                // reflects whatever tabela holds at that moment. CreateFinaliza or CreateAddIndex
                // must have set it before Add relies on it.
                _lstShema = PellaRexNet.Me.Helper.RecuperaShemaTabela(tabela, Enums.BancoConexao.velrivel);
                return _lstShema;
            }
            set { _lstShema = value; }
        }
        /// <summary>
        /// Target table name, set by CreateFinaliza, by CreateAddIndex's nomeTabela_ or by the
        /// helper's generated name, and kept until Clear.
        /// </summary>
        string tabela;
        /// <summary>
        /// Latches to true once ValidaListas finds a mismatch; from then on every validation fails
        /// at once until Clear resets it.
        /// </summary>
        bool erroAddRegistros = false;
        public TableController() { }
        //Método para validar as listas de campos utilizadas para montar a instrução de insert, exemplo:
        //table.CreateAdd(("nomecampo", enum.Tipodado.varchar ou enum.Tipodado.int ou enum.Tipodado.datetime etc...
        //table.CreateFinaliza()
        //table.Add("nomecampo", "2020-01-01")
        //table.Add("nomecampo", 9999)
        //Salvar()
        //CreateAdd cria lista ListaCamposCreate com os nomes dos campos que será inserido na tabela temporária
        //Add insere os campos na tabela temporária e por sua vez insere os campos na lista ListaCampos
        private bool ValidaListas()
        {
            // Outside the development environment no check is made, and saving always proceeds.
            if (!Repositorio.AmbienteDesenvolvimento)
                return true;
            if (erroAddRegistros)
                return false;
            try
            {
                //Rotina que valida as duas listas de campos
                //Primeiramente é verificado se foram carregadas as duas listas com os campos Ex ListaCamposCreate => CreateAdd e CreateAdd => ListaCampos
                //Após encontrados os campos das duas listas inicia-se a rotina de validação que é através de diferença de campos, ou seja
                //as duas listas inicialmente devem ter a mesma quantidade de registros e os campos extraídos da lista ListaCampos devem existir na lista ListaCamposCreate
                if (!ListaCamposCreate.Any() || !ListaCampos.Any())
                    throw new Exception(msgFluxo);
                // One builder collects missing names for both checks. The second loop only runs
                // when the first found nothing, so it starts empty.
                StringBuilder str = new StringBuilder();
                // The comparison is exact, but CreateAdd and Add both lowercase names. Example:
                // columns id and nome created but only nome added yields "Campo(s): id".
                foreach (var item in ListaCamposCreate)
                {
                    bool encontrou = false;
                    foreach (var item2 in ListaCampos)
                    {
                        if (item.Nome.Equals(item2.Nome))
                            encontrou = true;
                    }
                    //Encontrou algum campo da tabela de campos a serem incluidos que estão faltando na tabela temporária
                    if (!encontrou)
                        str.Append(item.Nome + ",");
                }
                // The trailing comma is removed before the collected names go into the message.
                if (!string.IsNullOrEmpty(str.ToString()))
                {
                    erroAddRegistros = true;
                    //Encontrou algum campo que está faltando na tabela temporária e está na tabela de campos a serem incluidos, mesmo que for um campo apenas dispara exceção
                    throw new Exception("PROGRAMADOR ATENÇÃO!!!\nExiste(m) campo(s) na tabela temporária que não foram mapeados, verifique.\nCampo(s): " + str.ToString().Remove(str.ToString().Length - 1));
                }
                // Entries with CampoExiste false come from Add in the development environment,
                // where a name absent from the table schema is still queued so it can be reported
                // here.
                foreach (var item in ListaCampos)
                {
                    if (!item.CampoExiste)
                        str.Append(item.Nome + ",");
                }
                if (!string.IsNullOrEmpty(str.ToString()))
                {
                    erroAddRegistros = true;
                    //Encontrou algum campo na lista de campos a seren incluidos na tabela que não existe na tabela temporária
                    throw new Exception("PROGRAMADOR ATENÇÃO!!!\nExiste(m) campo(s) que estão sendo adicionados, mas não estão na tabela temporária, verifique.\nCampo(s): " + str.ToString().Remove(str.ToString().Length - 1));
                }
            }
            catch (Exception ex)
            {
                // If TrataErro returns, the failure reaches Salvar as false and nothing is
                // inserted.
                PellaRexNet.Me.Library.TrataErro(ex, MethodBase.GetCurrentMethod(), "", true, true);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns null when validation fails; otherwise it returns the execution result of the
        /// single insert built from the queued values.
        /// </summary>
        public Modelos.hExecucao Salvar()
        {
            try
            {
                //Valida as duas listas
                if (!ValidaListas())
                    return null;
                return Incluir();
            }
            catch
            {
                throw;
            }
            finally
            {
            }
        }
        /// <summary>
        /// Usar para recuperar o nome da tabela e usar em SQLs como update/select para exemplo insert into select * from table
        /// </summary>
        /// <returns>Nome da tabela temporária</returns>
        public string RecuperaNomeTabela()
        {
            return tabela;
        }
        /// <summary>
        /// Falls back to the current table and does nothing when neither name is set. The tabela
        /// field is not cleared here, so Clear is still needed before reusing the object.
        /// </summary>
        public void DroparTabela(string tabela_ = null)
        {
            if (string.IsNullOrWhiteSpace(tabela_))
                tabela_ = this.tabela;
            if (string.IsNullOrWhiteSpace(tabela_))
                return;
            PellaRexNet.Me.Helper.ExecutaInstrucaoSQL("drop table if exists " + tabela_);
        }
        /// <summary>
        /// Após inserir dados na tabela temporária através de referencia de select você poderá criar um index para melhorar a performance.
        /// </summary>
        /// <param name="nomeCampo_">Campo para index</param>
        /// <param name="tipoIndice_">Tipo de index com base em Tipos da lib Enums.TipoIndice</param>
        /// <param name="nomeIndex_">Nome do index em caso de alterar o padrão do mesmo (padrão = nomeCampo)</param>
        /// <param name="nomeTabela_">Informe o nome da tabela caso deseja criar via select antes do insert e index</param>
        public void CreateAddIndex(string nomeCampo_, Enums.TipoIndice tipoIndice_ = Enums.TipoIndice.index_, string nomeIndex_ = null, string nomeTabela_ = null)
        {
            // nenhum_ exits before the table name can change, so nomeTabela_ is ignored in that
            // case.
            if (tipoIndice_.Equals(Enums.TipoIndice.nenhum_))
                //nada para ser feito
                return;
            try
            {
                // A given nomeTabela_ replaces the stored name for this call and for all later
                // ones, including Add and Salvar.
                if (!string.IsNullOrEmpty(nomeTabela_))
                    tabela = nomeTabela_;
                // Without a table, the call fails loudly in development and silently everywhere
                // else.
                if (string.IsNullOrEmpty(tabela))
                {
                    if (Repositorio.AmbienteDesenvolvimento)
                        throw new Exception("PROGRAMADOR ATENÇÃO!!!\nPara a criação de índices a tabela já deve estar criada através das funções: 1)CreateAdd => 2)CreateFinaliza ");
                    return;
                }
                //Verifica nome do index
                string nomeIndex = nomeIndex_;
                // The index name defaults to the column name.
                if (string.IsNullOrEmpty(nomeIndex))
                    nomeIndex = nomeCampo_;
                StringBuilder str = new StringBuilder("alter table " + tabela + " ");
                switch (tipoIndice_)
                {
                    case Enums.TipoIndice.nenhum_:
                        return;
                    // Redefines the column as int(10) auto_increment and makes it the primary key,
                    // both in one alter statement.
                    case Enums.TipoIndice.autoIncrement_:
                        str.Append(" change column " + nomeCampo_ + " " + nomeCampo_ + " int(10) not null auto_increment ");
                        str.Append(",add primary key(" + nomeCampo_ + ")");
                        break;
                    case Enums.TipoIndice.index_:
                        str.Append(" add index " + nomeIndex + "(" + nomeCampo_ + ") ");
                        break;
                    case Enums.TipoIndice.unique_:
                        str.Append(" add unique index " + nomeIndex + "(" + nomeCampo_ + ") ");
                        break;
                    default:
                        break;
                }
                // Example: CreateAddIndex("cod") on table T runs "alter table T  add index
                // cod(cod) ".
                PellaRexNet.Me.Helper.ExecutaInstrucaoSQL(str.ToString());
            }
            catch (Exception ex)
            {
                // Failures are only passed to TrataErro; no result tells the caller whether the
                // index was created.
                PellaRexNet.Me.Library.TrataErro(ex, MethodBase.GetCurrentMethod(), "", true, true);
            }
        }
        /// <summary>
        /// Add fields in collection for created table.
        /// </summary>
        /// <param name="nomeCampo_">Name object collection</param>
        /// <param name="tipoCampo_">Type object collection</param>
        /// <param name="tamanhoCampo_">Size object collection, example varchar => 255, decimal => 16.1 etc...</param>
        /// <param name="tipoIndice_">Index object collection</param>
        public void CreateAdd(string nomeCampo_, Enums.TipoDadoTemp tipoCampo_, decimal tamanhoCampo_ = -1, Enums.TipoIndice tipoIndice_ = Enums.TipoIndice.nenhum_)
        {
            // Names are compared lowercased, so adding "Nome" after "nome" is ignored and the
            // first definition wins.
            if (ListaCamposCreate.Where(p => p.Nome.Equals(nomeCampo_.ToLower())).Any()) return;
            string dimensao = string.Empty;
            CamposMapTmp map = new CamposMapTmp
            {
                //SQL é case insensitive
                Nome = nomeCampo_.ToLower()
            };
            // autoIncrement_ overrides tipoCampo_ and tamanhoCampo_ entirely.
            if (tipoIndice_.Equals(Enums.TipoIndice.autoIncrement_))
            {
                map.TipoDado = "int(10) not null auto_increment";
            }
            else
            {
                switch (tipoCampo_)
                {
                    case Enums.TipoDadoTemp.varchar_:
                        // -1 means no size was given. Example: CreateAdd("nome", varchar_) yields
                        // "varchar(255) null default '' collate 'latin1_swedish_ci'".
                        if (tamanhoCampo_.Equals(-1))
                            tamanhoCampo_ = 255;
                        map.TipoDado = string.Format("varchar({0}) null default '' collate 'latin1_swedish_ci'", tamanhoCampo_);
                        break;
                    case Enums.TipoDadoTemp.bool_:
                        map.TipoDado = "smallint(1) null default 0";
                        break;
                    case Enums.TipoDadoTemp.decimal_:
                        if (tamanhoCampo_.Equals(-1))
                            tamanhoCampo_ = 16.2M;
                        // The size encodes precision and scale as one decimal. With the default,
                        // 16.2 becomes "decimal(16,2)" once the point is swapped for a comma; a
                        // comma already produced by the current culture is left as it is.
                        dimensao = Convert.ToString(tamanhoCampo_).Replace(".", ",");
                        map.TipoDado = "decimal(" + dimensao + ") null default 0";
                        break;
                    case Enums.TipoDadoTemp.int_:
                        if (tamanhoCampo_.Equals(-1))
                            tamanhoCampo_ = 10;
                        map.TipoDado = string.Format("int({0})", tamanhoCampo_);
                        break;
                    case Enums.TipoDadoTemp.datetime_:
                        map.TipoDado = "datetime";
                        break;
                    case Enums.TipoDadoTemp.date_:
                        map.TipoDado = "date";
                        break;
                    case Enums.TipoDadoTemp.time_:
                        map.TipoDado = "time";
                        break;
                    case Enums.TipoDadoTemp.text_:
                        map.TipoDado = "longtext null default null collate 'latin1_swedish_ci'";
                        break;
                    default:
                        break;
                }
            }
            // TipoIndice holds the index clause that CreateFinaliza appends after the columns. It
            // keeps nomeCampo_'s original casing, while Nome is lowercased.
            switch (tipoIndice_)
            {
                case Enums.TipoIndice.nenhum_:
                    map.TipoIndice = string.Empty;
                    break;
                case Enums.TipoIndice.autoIncrement_:
                    map.TipoIndice = " primary key(" + nomeCampo_ + ")using btree ";
                    break;
                case Enums.TipoIndice.index_:
                    map.TipoIndice = " index " + nomeCampo_ + "(" + nomeCampo_ + ") using btree ";
                    break;
                case Enums.TipoIndice.unique_:
                    map.TipoIndice = " unique index " + nomeCampo_ + "(" + nomeCampo_ + ") using btree ";
                    break;
                default:
                    break;
            }
            ListaCamposCreate.Add(map);
        }
        /// <summary>
        /// Create table temporary.
        /// </summary>
        public string CreateFinaliza(string tabela_ = null)
        {
            try
            {
                // Without columns, development raises the call-order message; elsewhere an empty
                // name is returned and no table is created.
                if (!ListaCamposCreate.Any())
                {
                    if (Repositorio.AmbienteDesenvolvimento)
                        throw new Exception(msgFluxo);
                    else
                        //Retorno vazio porque provavelmente foi utilizado os campos de um select.
                        return string.Empty;
                }
                //Caso for passado o nome da tabela por parâmetro atribui à variável tabela independente
                //se foi gerado um nome fixo automatico do Helper.TabelaTemporaria
                if (!string.IsNullOrEmpty(tabela_))
                    tabela = tabela_;
                //Se mesmo assim a variável tabela não foi instanciada faz a chamada do método Helper.TabelaTemporaria e instancia.
                if (string.IsNullOrEmpty(tabela))
                    tabela = PellaRexNet.Me.Helper.TabelaTemporaria();
                // Because of "if not exists", a table already present under this name is kept as
                // it is and reused. Example: id as autoIncrement_ plus nome as varchar_ gives
                // "create table if not exists T(id int(10) not null auto_increment,nome
                // varchar(255) ..., primary key(id)using btree )collate = ..." followed by the
                // engine.
                StringBuilder sql = new StringBuilder("create table if not exists " + tabela + "(");
                foreach (var item in ListaCamposCreate)
                {
                    sql.Append(string.Format("{0} {1},", item.Nome, item.TipoDado));
                }
                //Mapeia campos com indice
                var camposIndice = ListaCamposCreate.Where(p => p.TipoIndice != string.Empty).OrderBy(o => o.TipoIndice).ToList();
                // Each column ends with a comma, so index clauses can follow directly. They are
                // sorted by their text, with a comma after every clause except the last.
                if (camposIndice.Count > 0)
                {
                    foreach (var item in camposIndice)
                    {
                        bool ultimo = camposIndice.IndexOf(item).Equals(camposIndice.Count - 1);
                        sql.Append(string.Format("{0}{1}", item.TipoIndice, (ultimo ? "" : ",")));
                    }
                }
                else
                    //Remove ultimo caractere ',' que foi concatenado acima, pois como não existe index não tem mais este campos para ser instanciado no SQL
                    sql = new StringBuilder(sql.ToString().Substring(0, sql.Length - 1));
                // Table collation matches the latin1_swedish_ci used for the text columns in
                // CreateAdd.
                sql.Append(")collate = 'latin1_swedish_ci' ");
                //Engine de armazenamento é definida na classe Repositorio.cs
                sql.Append(" engine = " + Repositorio.Engine + " ");
                PellaRexNet.Me.Helper.ExecutaInstrucaoSQL(sql.ToString());
            }
            catch (Exception ex)
            {
                // After a handled failure the name is still returned, even though the table may
                // not exist.
                PellaRexNet.Me.Library.TrataErro(ex, MethodBase.GetCurrentMethod(), "", true, true);
            }
            return tabela;
        }
        /// <summary>
        /// Clear all  variables.
        /// </summary>
        public void Clear()
        {
            // Nulling the lists lets their getters recreate them empty on the next read.
            ListaCamposCreate = null;
            ListaCampos = null;
            tabela = null;
            erroAddRegistros = false;
        }
        Modelos.hExecucao Incluir()
        {
            StringBuilder sColumn = new StringBuilder();
            StringBuilder sValues = new StringBuilder();
            // Columns and values are written in the order Add was called, so both parts stay
            // aligned. Example: nome 'abc' and qtd 10 give "insert into T (nome,qtd) values
            // ('abc',10)".
            foreach (var item in ListaCampos)
            {
                bool ultimo = ListaCampos.IndexOf(item).Equals(ListaCampos.Count - 1);
                sColumn.Append(string.Format("{0}{1}", item.Nome, (ultimo ? "" : ",")));
                sValues.Append(string.Format("{0}{1}", item.Valor, (ultimo ? "" : ",")));
            }
            StringBuilder instrucaoSQL = new StringBuilder(string.Format("insert into {0} (", tabela));
            instrucaoSQL.Append(string.Format("{0}) values ({1})", sColumn, sValues));
            // The queued values are dropped before execution, so even a failed insert leaves an
            // empty row for the next Add. Column definitions and the table name are kept, so more
            // rows can be added.
            ListaCampos = null;
            // A dedicated connection from InstanciaConexao is disposed as soon as the insert
            // returns.
            using (var con = PellaRexNet.Me.Helper.InstanciaConexao())
            {
                return PellaRexNet.Me.Helper.ExecutaInstrucaoSQL(instrucaoSQL.ToString(), con, false, true);
            }
        }
        public void Add(string nomeCampo_, object valor_)
        {
            try
            {
                // Add requires CreateAdd to have run, even though values are checked against the
                // live table schema rather than that list.
                if (!ListaCamposCreate.Any())
                    throw new Exception(msgFluxo);
                CamposMapTmp campo = new CamposMapTmp() { Nome = nomeCampo_.ToLower(), CampoExiste = true };
                // The column lookup is case-insensitive against the schema of the current table.
                var shemaCampo = ListaShema.Where(p => p.Column_Name.ToLower().Equals(nomeCampo_.ToLower())).FirstOrDefault();
                // Outside development, a value for an unknown column is dropped silently.
                if (!Repositorio.AmbienteDesenvolvimento)
                    //Se shemaCampo for null o campo não existe no banco temporário
                    if (shemaCampo == null) return; //nada a inserir nessa chamada de campos
                string valorTmp = string.Empty;
                // In development, an unknown column is still queued, quoted as an empty string, so
                // ValidaListas can name it.
                campo.CampoExiste = shemaCampo != null;
                bool entreAspas = true;
                // The column's data type decides both the cast applied to valor_ and whether the
                // literal is quoted. A value of the wrong runtime type throws
                // InvalidCastException, which reaches the handler below, and the field is not
                // queued.
                if (shemaCampo != null)
                {
                    //Check Data type e transform them 
                    switch (shemaCampo.Data_Type)
                    {
                        // smallint columns come from bool_ in CreateAdd, so valor_ must be a bool
                        // and is written as an unquoted 1 or 0.
                        case "smallint":
                            valorTmp = ((bool)valor_) ? "1" : "0";
                            entreAspas = false;
                            break;
                        case "datetime":
                            // Example: 1 January 2020 at 14:05 becomes '2020-01-01 14:05:00'.
                            valorTmp = ((DateTime)valor_).ToString("yyyy-MM-dd HH:mm:ss");
                            break;
                        case "date":
                            valorTmp = ((DateTime)valor_).ToString("yyyy-MM-dd");
                            break;
                        case "time":
                            // The first eight characters keep hh:mm:ss; for example, 9 h 30 min
                            // becomes '09:30:00'.
                            valorTmp = ((TimeSpan)valor_).ToString().Substring(0, 8);
                            break;
                        case "decimal":
                            // Both numeric types go through FormataNumero and stay unquoted.
                            valorTmp = FormataNumero(valor_);
                            entreAspas = false;
                            break;
                        case "int":
                            valorTmp = FormataNumero(valor_);
                            entreAspas = false;
                            break;
                        default:
                            // Other types are treated as text. Single quotes are removed, the
                            // value is cut to the column's maximum length when one is known, and
                            // then backslashes are doubled. Example: O'Brien becomes 'OBrien'.
                            valorTmp = ((string)valor_).Replace("'", "");
                            if (shemaCampo.Character_Maximum_Length != 0 && valorTmp.Length > shemaCampo.Character_Maximum_Length)
                                valorTmp = valorTmp.Substring(0, (int)shemaCampo.Character_Maximum_Length);
                            valorTmp = valorTmp.Replace("\\", "\\\\");
                            break;
                    }
                }
                // Example: an int 10 stays 10, while the text abc becomes 'abc'.
                campo.Valor = entreAspas ? string.Format("{0}{1}{2}", "'", valorTmp, "'") : valorTmp;
                ListaCampos.Add(campo);
            }
            catch (Exception ex)
            {
                // On failure nothing is queued, so a later Salvar in development reports the field
                // as not mapped.
                PellaRexNet.Me.Library.TrataErro(ex, MethodBase.GetCurrentMethod(), "", true, true);
            }
        }
        //Converte o valor para um literal numérico do SQL (ponto como separador decimal)
        private static string FormataNumero(object valor_)
        {
            // A bool is accepted so that a bool passed for a numeric column still becomes 1 or 0.
            if (valor_ is bool)
                return ((bool)valor_) ? "1" : "0";
            // Invariant formatting gives a point separator, and any comma is turned into a point.
            // Example: 12.5m gives "12.5", and the string "3,75" gives "3.75". A text holding both
            // separators, such as "1,234.5", fails to parse, and the exception reaches Add's
            // handler.
            string texto = Convert.ToString(valor_, CultureInfo.InvariantCulture).Replace(",", ".");
            return decimal.Parse(texto, NumberStyles.Float, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }
    }
}
