/*
 * Builds and runs INSERT or UPDATE statements for the table tied to TEntidade. The caller adds
 * fields one at a time with Add or maps them from an object's properties through reflection. Add
 * checks each field against the table schema, turns its value into SQL text and stores it in
 * ListaCampos, while byte values wait in ListaCamposBlob for a second, parameterized update.
 * Salvar validates the mapping, decides between insert and update from the key value and a row
 * count, fills required columns, runs the statement, writes blobs, the optional audit record and
 * the buffered log_orm messages, and finally resets the instance through Dispose. The hExecucao
 * result is static, so every instance with the same TEntidade shares it, and its getter keeps it
 * mirrored in Repositorio.HExecucaoMap. The key criterion is cached when first built, so key
 * values must be in place before anything requests it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using PellaRex.Net.ClassesInternas;
using PellaRex.Net.Interface;
using PellaRex.Net.Modelos;
using static PellaRex.Net.Modelos.Auditoria;
using MySql.Data.MySqlClient;
using static PellaRex.Net.PellaRexNet;

namespace PellaRex.Net.Controller
{
    public class MapController<TEntidade> : IMapController<TEntidade>
    {
        #region Propriedades da Classe
        /// <summary>
        /// Marker stored in _nomeTabela when the resolved table is not found; ConsisteAdd and
        /// ConsisteSalvar compare against it and then report the missing table using
        /// _nomeTabelaOriginal.
        /// </summary>
        private const string _tabelaNaoExiste = "*TABELANAOEXISTE*";

        /// <summary>
        /// Holds the name as first resolved from the entity, so error messages can still show it
        /// after _nomeTabela has been replaced by the marker; it is set only while empty, and
        /// Dispose clears it.
        /// </summary>
        private string _nomeTabelaOriginal = null;

        /// <summary>
        /// When true, Salvar skips its own Dispose in the finally block, so SalvaRecuperaObjeto can
        /// still use the key fields and cached criterion to reload the saved row.
        /// </summary>
        private bool _recuperaObjetoSalvo = false;

        /// <summary>
        /// WHERE criterion built from the key fields; once non-empty, RecuperaCriterioUpdate
        /// returns it unchanged until Dispose clears it, so it reflects the key values at the first
        /// request, e.g. an insert with id 0 never builds it in IsInclusao, and AdicionarAnexo
        /// later builds it with the id taken from LastId.
        /// </summary>
        private string _criterioUpdate = string.Empty;

        /// <summary>
        /// Variável para controlar se mostra ou não as mensagens de erro
        /// </summary>
        bool consisteAddShow = false;

        /// <summary>
        /// Quando a propriedade ModuloAuditoria não está preenchida, não é gravado o log na auditoria.
        /// </summary>
        public string ModuloAuditoria = string.Empty;

        /// <summary>
        /// Quando a propriedade HistoricoAuditoria não está preenchida não é possível gravar log na auditoria.
        /// </summary>
        public string HistoricoAuditoria = string.Empty;

        /// <summary>
        /// Logs do mapeamento a serem gravados na tabela log_orm
        /// </summary>

        private List<LogORM> ListaLogORM
        {
            // Created on first read, so the list exists again after Dispose sets it to null, and
            // AddLogORM and SalvarLogORM need no null check; ListaCamposBlob and ListaCampos
            // follow the same pattern.
            get
            {
                if (_listaLogORM == null)
                    _listaLogORM = new List<LogORM>();

                return _listaLogORM;
            }
            set { _listaLogORM = value; }
        }
        /// <summary>
        /// Messages gathered during mapping and saving; they reach the log_orm table only through
        /// SalvarLogORM at the end of Salvar, and only if Repositorio.LogORM let AddLogORM store
        /// them.
        /// </summary>
        private List<LogORM> _listaLogORM = null;


        /// <summary>
        /// Lista campos em Array de Bytes para ser salvo em blob
        /// </summary>  
        private List<CamposMap> ListaCamposBlob
        {
            get
            {
                if (_listaCamposBlob == null)
                    _listaCamposBlob = new List<CamposMap>();

                return _listaCamposBlob;
            }
            set { _listaCamposBlob = value; }
        }
        //Lista Campos ListaCamposBlob Array de Bytes para ser salvo em blob
        private List<CamposMap> _listaCamposBlob = null;


        /// <summary>
        /// Campos criados e adicionados para persistência no banco
        /// </summary>
        private List<CamposMap> ListaCampos
        {
            // RecuperaObjetoAlteracao replaces the whole list through this setter and Dispose sets
            // it to null, after which the next read starts an empty list.
            get
            {
                if (_lstCampos == null)
                    _lstCampos = new List<CamposMap>();

                return _lstCampos;
            }
            set { _lstCampos = value; }
        }
        //Campos criados e adicionados para persistência no banco
        private List<CamposMap> _lstCampos = null;

        /// <summary>
        /// Campos mapeados do shema do banco de dados
        /// </summary>
        private List<mShema> ListaCamposShema
        {
            // Every read asks Me.Helper.RecuperaShemaTabela again with the resolved table name,
            // and the backing field is written but never read back, so each Add and each loop
            // iteration that touches ListaCamposShema repeats the schema lookup.
            get { _lstShema = Me.Helper.RecuperaShemaTabela(RecuperaNomeTabela, Enums.BancoConexao.velrivel); return _lstShema; }
            set { _lstShema = value; }
        }
        //Campos mapeados do shema do banco de dados
        private List<mShema> _lstShema = null;


        /// <summary>
        /// O nome da tabela será recuperado do nome da entidade que a view está instanciando
        /// </summary>        
        private string _nomeTabela = string.Empty;

        /// <summary>
        /// Static in a generic class, so one hExecucao is shared by all instances with the same
        /// TEntidade, and a Dispose on any of them sets it to null for all.
        /// </summary>
        private static hExecucao _hExecucao;


        /// <summary>
        /// Every read points Repositorio.HExecucaoMap back at the shared instance, so a null
        /// written there by SalvarLogORM or AdicionarAnexo is replaced at the next read of
        /// HExecucao; after Dispose, the next read creates a fresh instance.
        /// </summary>
        private static hExecucao HExecucao
        {
            get
            {
                if (_hExecucao == null)
                    _hExecucao = new hExecucao();

                Repositorio.HExecucaoMap = _hExecucao;

                return Repositorio.HExecucaoMap;
            }
            set
            {
                _hExecucao = value;
                Repositorio.HExecucaoMap = _hExecucao;
            }
        }
        #endregion

        /// <summary>
        /// Mapeamento automático das Entidades - ORM (Object-relational mapping) Mapeamento objeto-relacional
        /// </summary>    
        public MapController()
        {
        }

        /// <summary>
        /// Adiciona Logs para atualização da tabela LogOrm
        /// </summary>
        private void AddLogORM(string log_, MethodBase metodo_)
        {
            // With Repositorio.LogORM off nothing is buffered, so SalvarLogORM returns early and
            // no log_orm table is created.
            if (!Repositorio.LogORM)
                return;

            ListaLogORM.Add(new LogORM() { Msg = log_, Metodo = metodo_ });
        }

        /// <summary>
        /// Valida se o objeto a ser cadastro tem campos não preenchidos, se tiver e o campo na tabela não aceita nulo,
        /// pegaremos o valor das propriedades do objeto e passamos para a nossa lista de campos a ser persistida no banco.
        /// </summary>
        private void ValidaObjetoPersistenciaInclusao()
        {
            // Only meaningful after Salvar has set isInclusao from IsInclusao; on updates the
            // mapped fields stay exactly as the caller gave them.
            if (!HExecucao.isInclusao)
                return;

            // Makes the INSERT carry a value for every schema column: mapped fields whose value is
            // the SQL null text but whose column rejects null get a default, and columns never
            // mapped are added through Add.
            foreach (var itemShema in this.ListaCamposShema)
            {
                //Quando inclusão consistimos se existem campos passados que 
                //o shema não aceita campo ou não está mapeado, se não, adicionamos de acordo com o padrão da tabela
                bool existeCampo = false;
                foreach (var item in ListaCampos.Where(p => string.Equals(p.Nome, itemShema.Column_Name, StringComparison.OrdinalIgnoreCase)))
                {
                    existeCampo = true;

                    // Compares with the text "null" that Add stores in Valor for null_ fields, not
                    // with a .NET null; the replacement default is stored as is, without Add's
                    // quoting.
                    if (!itemShema.Is_Nullable && item.Valor.Equals(("null")))
                    {
                        item.Valor = Me.Library.AjustaValorDefaultCampo(itemShema);
                        AddLogORM("Campo:(" + itemShema.Column_Name + ") no banco não aceita nulo e está nulo.", MethodBase.GetCurrentMethod());
                    }
                }

                // Columns nobody mapped: non-nullable ones get AjustaValorDefaultCampo's value,
                // nullable ones with an empty or "NULL" Column_Default get SQL null, and other
                // nullable ones get their Column_Default passed through Add's auto_ conversion,
                // which for a string quotes it, e.g. default A becomes 'A'.
                if (!existeCampo)
                {
                    if (!itemShema.Is_Nullable)
                        Add(itemShema.Column_Name, Me.Library.AjustaValorDefaultCampo(itemShema), Enums.TipoKey.isNormal, Enums.TipoDado.auto_, false);
                    else
                    {
                        if (string.IsNullOrEmpty(itemShema.Column_Default) || itemShema.Column_Default == "NULL")
                            Add(itemShema.Column_Name, "null", Enums.TipoKey.isNormal, Enums.TipoDado.null_, false);
                        else
                            Add(itemShema.Column_Name, itemShema.Column_Default, Enums.TipoKey.isNormal, Enums.TipoDado.auto_, false);
                    }

                }
            }
        }

        /// <summary>
        /// Exclui campo de uma lista para preencher os campos de uma coleção
        /// </summary>      
        public void AutoMapRemove(string nomeCampo)
        {
            // The getter never returns null, so in practice only the empty list returns early.
            if (ListaCampos == null || ListaCampos.Count == 0)
                return;

            try
            {
                // Names match without case, and only the first match is removed, so a field added
                // twice keeps one copy.
                var retEdit = ListaCampos.FirstOrDefault(p => string.Equals(p.Nome, nomeCampo, StringComparison.OrdinalIgnoreCase));
                if (retEdit != null)
                    ListaCampos.Remove(retEdit);
            }
            catch (Exception ex)
            {
                Me.Library.TrataErro(ex, MethodBase.GetCurrentMethod());
            }
        }


        /// <summary>
        /// Edita campo de uma lista para preencher os campos de uma coleção
        /// </summary>       
        public void AutoMapEdit(string nomeCampo, object valor, Enums.TipoDado tipodado = Enums.TipoDado.auto_, Enums.TipoKey tipoKey = Enums.TipoKey.isNormal, bool removeCaracteresEspeciais = false)
        {
            // Editing needs an existing mapping; with an empty list the message is shown and
            // nothing is added.
            if (ListaCampos == null || ListaCampos.Count == 0)
            {
                Me.Library.Mensagem("Programador Atenção!!!\nNão existe mapeamento das entidades, não é possível editar uma coleção inexistente.", Enums.TipoExibicaoMensagem.Exclamation);
                return;
            }

            try
            {
                // Remove then Add moves the field to the end of the list, changing only the column
                // order in the generated SQL; if Add rejects the name because the schema lacks the
                // column, the field stays removed.
                AutoMapRemove(nomeCampo);
                Add(nomeCampo, valor, tipoKey, tipodado, removeCaracteresEspeciais);
            }
            catch (Exception ex)
            {
                Me.Library.TrataErro(ex, MethodBase.GetCurrentMethod());
            }
        }

        /// <summary>
        /// Verifica em quais propriedades do objeto passado existe correspondência no campo passado e adiciona em um tipo da classe AdicionaItem para serem adicionados em uma coleção
        /// </summary>
        public void AutoMapAdd(object objeto, string nomeCampoId = "id", Enums.TipoKey tipoChave = Enums.TipoKey.isAutoIncrement, Enums.TipoDado tipoDado = Enums.TipoDado.int_)
        {
            try
            {
                // Properties named after these BaseModel.EnuProperty values are left out of the
                // mapping; every other public property goes to Add, which drops names missing from
                // the schema with a log message.
                var retPropertys = objeto.GetType().GetProperties()
                .Where(p => p.Name != BaseModel.EnuProperty.NomeEntidade.ToString()
                  && p.Name != BaseModel.EnuProperty.DescricaoEntidade.ToString()
                  && p.Name != BaseModel.EnuProperty.BancoConexao.ToString()
                  && p.Name != BaseModel.EnuProperty.xModuloAuditoria.ToString()
                  && p.Name != BaseModel.EnuProperty.xHistoricoAuditoria.ToString());

                foreach (PropertyInfo item in retPropertys)
                {
                    var itemKEY = new CamposAutoMapKey();
                    // Only the property whose name equals nomeCampoId, ignoring case, gets the key
                    // settings; with the defaults, property Id becomes an isAutoIncrement int_
                    // field and all others become isNormal auto_ fields.
                    if (string.Equals(item.Name, nomeCampoId, StringComparison.OrdinalIgnoreCase))
                    {
                        itemKEY.Nome = nomeCampoId;
                        itemKEY.TipoKey = tipoChave;
                        itemKEY.TipoDado = tipoDado;
                    }
                    else
                    {
                        itemKEY.Nome = item.Name;
                        itemKEY.TipoKey = Enums.TipoKey.isNormal;
                        itemKEY.TipoDado = Enums.TipoDado.auto_;
                    }

                    // The field is added under the property's own spelling; itemKEY.Nome is not
                    // passed on.
                    Add(item.Name, Me.Library.RecuperaValorProperty(objeto, item.Name), itemKEY.TipoKey, itemKEY.TipoDado, false);
                }
            }
            catch (Exception ex)
            {
                // Add rethrows after logging, so a property that fails conversion ends the loop
                // here and the later properties stay unmapped.
                Me.Library.TrataErro(ex, MethodBase.GetCurrentMethod());
            }
        }

        /// <summary>
        /// Verifica em quais propriedades do objeto passado existe correspondência no campo passado e adiciona em um tipo da classe AdicionaItem para serem adicionados em uma coleção
        /// </summary>
        public void AutoMapAdd(object objeto, List<CamposAutoMapKey> listaKeys)
        {
            try
            {
                var retPropertys = objeto.GetType().GetProperties()
                .Where(p => p.Name != BaseModel.EnuProperty.NomeEntidade.ToString()
                  && p.Name != BaseModel.EnuProperty.DescricaoEntidade.ToString()
                  && p.Name != BaseModel.EnuProperty.BancoConexao.ToString()
                  && p.Name != BaseModel.EnuProperty.xModuloAuditoria.ToString()
                  && p.Name != BaseModel.EnuProperty.xHistoricoAuditoria.ToString());

                foreach (PropertyInfo item in retPropertys)
                {
                    // Properties with no entry in listaKeys are mapped as isNormal with auto_
                    // conversion; a null listaKeys throws and is handled by TrataErro below.
                    var itemKeys = listaKeys.Where(p => string.Equals(p.Nome, item.Name, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                    if (itemKeys == null)
                        itemKeys = new CamposAutoMapKey() { TipoDado = Enums.TipoDado.auto_, TipoKey = Enums.TipoKey.isNormal };

                    Add(item.Name, Me.Library.RecuperaValorProperty(objeto, item.Name), itemKeys.TipoKey, itemKeys.TipoDado, false);
                }
            }
            catch (Exception ex)
            {
                Me.Library.TrataErro(ex, MethodBase.GetCurrentMethod());
            }
        }


        /// <summary>
        /// Consiste se a rotina pode ser salva sem problemas
        /// </summary>
        private bool ConsisteSalvar()
        {
            try
            {
                #region :: Valida se existe erros no Mapeamento ::
                //ja exibimos a mensagem antes, por isso true tmb
                if (consisteAddShow)
                    throw new Exception("Existe(m) erros no mapeamento da entidade, verifique a tabela log_orm.");

                //Se algum erro retorna TABELANAOEXISTE 
                if (string.IsNullOrEmpty(RecuperaNomeTabela))
                    throw new Exception("A entidade não foi mapeada com a propriedade *NomeEntidade* faça a herança da classe BaseModels e informe o nome da entidade.");

                // RecuperaNomeTabela returns the marker when the table lookup failed, so the
                // message names the table through _nomeTabelaOriginal.
                if (RecuperaNomeTabela.Equals(_tabelaNaoExiste))
                    throw new Exception("Não existe a tabela: " + _nomeTabelaOriginal + " no banco de dados, verifique.");

                // At least one non-normal key is required because RecuperaCriterioUpdate builds
                // the WHERE clause of IsInclusao, Atualizar, AdicionarAnexo and
                // RecuperaObjetoSalvo only from those fields.
                if (ListaCampos.Count == 0)
                    throw new Exception("Nenhum campo foi mapeado para persistência, verifique.");

                if (ListaCampos.Where(p => !p.TipoKey.Equals(Enums.TipoKey.isNormal)).Count() == 0)
                    throw new Exception("Não encontrado nenhum campo tipo Key(isAutoIncrement / isKey - isKeyProxCod(chave composta)), verifique o mapeamento.");

                #region :: Valida se campo está mapeado como auto_increment conforme o banco de dados ::
                // Only the first auto-increment field is checked, against a Column_Key of exactly
                // "pri"; if the schema has no such column, the check is skipped.
                if (IsAutoIncrement())
                {
                    string nomeCampoAutoIncrement = ListaCampos.Where(p => p.TipoKey.Equals(Enums.TipoKey.isAutoIncrement)).FirstOrDefault().Nome;
                    var retShema = ListaCamposShema.Where(p => string.Equals(p.Column_Name, nomeCampoAutoIncrement, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                    if (retShema != null)
                    {
                        if (retShema.Column_Key != "pri")
                            throw new Exception("O campo: " + nomeCampoAutoIncrement + " está marcado como auto_increment, porém no banco não está com chave primária, verifique a tabela: " + RecuperaNomeTabela);
                    }
                }
                #endregion

                // When a name repeats, the loop below lists every extra occurrence; e.g. fields
                // nome, id, nome, nome give the text "nome,nome," and Substring drops the trailing
                // comma, so the message names "nome,nome".
                var retDuplicidade = ListaCampos.GroupBy(x => x.Nome).Any(g => g.Count() > 1);
                if (retDuplicidade)
                {
                    var contemCampo = new Dictionary<string, bool>();
                    var msg = new StringBuilder();
                    foreach (var item in ListaCampos)
                    {
                        bool existeItem = false;
                        foreach (KeyValuePair<string, bool> item2 in contemCampo)
                        {
                            if (string.Equals(item.Nome, item2.Key, StringComparison.OrdinalIgnoreCase))
                            {
                                existeItem = true;
                                msg.Append(string.Format("{0},", item2.Key));
                                break;
                            }
                        }

                        if (!existeItem)
                            contemCampo.Add(item.Nome, false);
                    }
                    contemCampo = null;
                    throw new Exception("O(s) campo(s): " + msg.ToString().Substring(0, msg.Length - 1) + " estão em duplicidade no mapeamento onde será gerado erro no banco.");
                }

                #endregion
            }
            catch (Exception ex)
            {
                // Every validation failure passes the table name to
                // InternalUtil.RemoverEntidadeMapeadaShema before logging, and then returns false
                // so Salvar skips the whole save.
                InternalUtil.RemoverEntidadeMapeadaShema(RecuperaNomeTabela);

                //Somente se não foi exibido mensagem no evento AddMsgInconsistencia
                if (!consisteAddShow)
                    AddLogORM(ex.Message, MethodBase.GetCurrentMethod());

                Me.Library.TrataErro(ex, MethodBase.GetCurrentMethod());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Verifica se é uma inclusão, de acordo com a chave auto incremento se for igual a zero e não existir o count na tabela
        /// </summary>      
        public bool IsInclusao()
        {
            // An auto-increment key of 0 means insert without a query; otherwise rows matching the
            // key criterion are counted, e.g. id 15 with no row gives an insert carrying id 15.
            // Without an auto-increment key, the count uses the composite keys after
            // RecuperaCriterioUpdate has replaced isKeyProxCod zeros.
            bool resp = false;
            var campos = ListaCampos.FirstOrDefault(p => p.TipoKey.Equals(Enums.TipoKey.isAutoIncrement));
            if (campos == null)
                resp = Me.Helper.RecuperaQuantidadeRegistroTabela(RecuperaNomeTabela, RecuperaCriterioUpdate()) == 0;
            else
            {
                // Valor holds Add's SQL text, e.g. "15", which Convert.ToInt64 parses.
                var retId = Convert.ToInt64(campos.Valor);
                if (retId == 0)
                    resp = true;
                else
                    resp = Me.Helper.RecuperaQuantidadeRegistroTabela(RecuperaNomeTabela, RecuperaCriterioUpdate()) == 0;
            }

            campos = null;
            return resp;
        }

        /// <summary>
        /// Verifica se a chave é auto incremento. Isso é importante, pois após a gravação, temos que atualizar a chave com o último ID inserido no banco
        /// </summary>       
        public bool IsAutoIncrement()
        {
            // Read by ConsisteSalvar, by Incluir to decide whether to copy LastId, and by
            // Atualizar to set LastId from the existing key.
            return ListaCampos.Where(p => p.TipoKey.Equals(Enums.TipoKey.isAutoIncrement)).Count() > 0;
        }


        /// <summary>
        /// Salva o objeto de acordo com o mapeamento da entidade na tabela correspondente ao nome da entidade.
        /// </summary>       
        public hExecucao Salvar(string moduloAuditoria_ = null, string historicoAuditoria_ = null, bool recuperaObjetoSalvo = false)
        {
            // Stays null when ConsisteSalvar fails, so the caller gets null instead of an
            // hExecucao in that case.
            hExecucao retorno = null;

            try
            {
                if (ConsisteSalvar())
                {
                    // The order matters: ValidaObjetoPersistenciaInclusao reads isInclusao, and
                    // Incluir must run before AdicionarAnexo because the blob update finds the row
                    // by key, which for auto-increment tables is known only after the insert.
                    HExecucao.isInclusao = IsInclusao();


                    ValidaObjetoPersistenciaInclusao();


                    if (HExecucao.isInclusao)
                        Incluir();
                    else
                        Atualizar();

                    retorno = HExecucao;

                    if (HExecucao.Exception != null)
                        AddLogORM(string.Format("ErroQuery: {0}|{1}", HExecucao.Exception.Message, HExecucao.Query), MethodBase.GetCurrentMethod());


                    // Runs whatever the main statement's outcome; a blob failure marks the shared
                    // HExecucao as failed, which also suppresses the audit check below.
                    AdicionarAnexo();

                    // Arguments replace the public fields only when they are not blank; the audit
                    // record is written only with a non-empty ModuloAuditoria and a successful
                    // execution, and HistoricoAuditoria may still be empty then.
                    if (!string.IsNullOrWhiteSpace(moduloAuditoria_))
                        ModuloAuditoria = moduloAuditoria_;

                    if (!string.IsNullOrWhiteSpace(historicoAuditoria_))
                        HistoricoAuditoria = historicoAuditoria_;

                    if (!string.IsNullOrEmpty(ModuloAuditoria) && HExecucao.ExecutadocomExito)
                        AuditoriaMap.GeraAuditoria(ModuloAuditoria, (HExecucao.isInclusao ? "Inclusão" : "Alteração"), HistoricoAuditoria, HExecucao.Query.ToString(), -1, -1);
                }

                // Runs also when ConsisteSalvar failed, so validation messages still reach
                // log_orm.
                SalvarLogORM();
            }
            catch (Exception ex)
            {
                Me.Library.TrataErro(ex, MethodBase.GetCurrentMethod(), "Query: " + HExecucao.Query);
            }
            finally
            {
                // Reloading happens before Dispose because it needs the key fields and the cached
                // criterion; from SalvaRecuperaObjeto, _recuperaObjetoSalvo is true, so Dispose is
                // skipped and the caller reloads and disposes itself.
                if (recuperaObjetoSalvo && retorno != null)
                    retorno.ObjetoSalvo = RecuperaObjetoSalvo();

                if (!this._recuperaObjetoSalvo)
                    this.Dispose();
            }

            // retorno keeps its reference to the hExecucao object even though Dispose has set the
            // static property to null.
            return retorno;
        }

        /// <summary>
        /// Strips single quotes, truncates to tamanho_ when it is not -1, and only then doubles
        /// backslashes, so the result can exceed tamanho_; e.g. a\b with limit 250 becomes a\\b.
        /// Null or empty input gives an empty string.
        /// </summary>
        private string PadraoOrm(string texto_, int tamanho_ = -1)
        {
            string retVar = string.Empty;

            if (string.IsNullOrEmpty(texto_))
                return "";

            retVar = texto_.Replace("'", "");

            if (tamanho_ != -1)
            {
                if (retVar.Length > tamanho_)
                    retVar = retVar.Substring(0, tamanho_);
            }

            retVar = retVar.Replace("\\", "\\\\");

            return retVar;
        }

        /// <summary>
        /// Creates log_orm when it is missing and inserts one row per buffered message; the empty
        /// catch swallows every failure, so logging cannot change Salvar's result.
        /// </summary>
        private void SalvarLogORM()
        {
            if (ListaLogORM.Count == 0)
                return;

            try
            {
                //As instruções do log gravam seu resultado à parte, sem sobrescrever o do Salvar em HExecucao
                Repositorio.HExecucaoMap = null;
                if (!Me.Helper.ExisteTabela("log_orm", Enums.BancoConexao.velrivel))
                {
                    // The column definitions on Me.Tables are cleared first, then declared in
                    // order and finished under the name log_orm.
                    var retTableController = Me.Tables;
                    retTableController.Clear();

                    retTableController.CreateAdd("id", Enums.TipoDadoTemp.int_, 10, Enums.TipoIndice.autoIncrement_);
                    retTableController.CreateAdd("msg", Enums.TipoDadoTemp.text_, 5000, Enums.TipoIndice.nenhum_);
                    retTableController.CreateAdd("metodo", Enums.TipoDadoTemp.varchar_, 250, Enums.TipoIndice.nenhum_);
                    retTableController.CreateAdd("datahoralog", Enums.TipoDadoTemp.datetime_, -1, Enums.TipoIndice.nenhum_);
                    retTableController.CreateAdd("tabela", Enums.TipoDadoTemp.varchar_, 50, Enums.TipoIndice.nenhum_);
                    retTableController.CreateFinaliza("log_orm");
                }

                foreach (LogORM item in ListaLogORM)
                {
                    var insertSQL = new StringBuilder("insert into log_orm(id,msg,metodo,datahoralog,tabela) ");
                    insertSQL.Append(" values ");
                    // The id is written as null and each row stores the current local time; when
                    // the table lookup failed, RecuperaNomeTabela returns the marker text, and
                    // that text is what the tabela column records.
                    insertSQL.Append(string.Format("(null,'{0}','{1}','{2:yyyy-MM-dd HH:mm:ss}','{3}')", PadraoOrm(item.Msg), PadraoOrm(item.Metodo.Name, 250), DateTime.Now, RecuperaNomeTabela));
                    Me.Helper.ExecutaInstrucaoSQL(insertSQL.ToString(), null, true, false, false, -1);
                }
            }
            catch { }
        }

        /// <summary>
        /// Recupera o critério do update: (where campochave1=1 and campochave2=2)
        /// </summary>
        private string RecuperaCriterioUpdate()
        {
            //Se já montou o critério não monta novamente
            if (!string.IsNullOrEmpty(_criterioUpdate))
                return _criterioUpdate;

            // nomeCampo tracks the isKeyProxCod field being converted, so a failed conversion can
            // name it; it is cleared after the loop so later errors log the exception text
            // instead.
            string nomeCampo = string.Empty;

            try
            {
                foreach (CamposMap item in ListaCampos.Where(p => p.TipoKey.Equals(Enums.TipoKey.isKeyProxCod)))
                {
                    nomeCampo = item.Nome;
                    // A composite key still at 0 takes Me.Helper.ProximoCodigo's result directly
                    // in Valor, so both IsInclusao's count and the INSERT use the generated code.
                    if (Convert.ToInt64(item.Valor).Equals(0))
                        item.Valor = Me.Helper.ProximoCodigo(RecuperaNomeTabela, item.Nome, null, Enums.BancoConexao.velrivel);
                }

                nomeCampo = null;

                var criterio = new StringBuilder();

                var campos = ListaCampos.Where(p => p.TipoKey != Enums.TipoKey.isNormal).ToList();

                foreach (CamposMap item in campos)
                {
                    // Values are Add's SQL text, so strings already carry quotes; e.g. keys id 15
                    // and empresa 2 give " id=15  and  empresa=2 ".
                    criterio.Append(string.Format(" {0}={1} ", item.Nome, item.Valor));
                    if (campos.IndexOf(item) != campos.Count - 1)
                        criterio.Append(" and ");
                }

                _criterioUpdate = criterio.ToString();
            }
            catch (Exception ex)
            {
                // After an error _criterioUpdate stays empty and an empty string is returned, so
                // the next call tries to build it again.
                if (!string.IsNullOrEmpty(nomeCampo))
                    AddLogORM("Campo:(" + nomeCampo + ") não aceitou a conversão especificada, verifique o mapeamento.", MethodBase.GetCurrentMethod());
                else
                    AddLogORM(ex.Message, MethodBase.GetCurrentMethod());
            }

            return _criterioUpdate;
        }

        /// <summary>
        /// Inclui/Insere um novo registro na tabela
        /// </summary>
        private void Incluir()
        {
            // Columns and values are joined in ListaCampos order; e.g. id "0" and nome "'Ana'"
            // give insert into cliente (id,nome) values (0,'Ana'). Blob fields contribute the
            // empty placeholder '' until AdicionarAnexo writes their bytes.
            StringBuilder campos = new StringBuilder();
            StringBuilder valores = new StringBuilder();

            foreach (CamposMap item in ListaCampos)
            {
                // Marks the last field so no trailing comma is written after it.
                bool isUltimoCampo = ListaCampos.IndexOf(item).Equals(ListaCampos.Count - 1);

                campos.Append(string.Format("{0}{1}", item.Nome, (isUltimoCampo ? "" : ",")));
                valores.Append(string.Format("{0}{1}", item.Valor, (isUltimoCampo ? "" : ",")));
            }

            StringBuilder instrucaoSQL = new StringBuilder(string.Format("insert into {0} (", RecuperaNomeTabela));
            instrucaoSQL.Append(string.Format("{0}) values ({1})", campos, valores));

            Me.Helper.ExecutaInstrucaoSQL(instrucaoSQL.ToString(), null, false, true, IsAutoIncrement(), -1);

            // After success, the first auto-increment field takes HExecucao.LastId, so
            // AdicionarAnexo and RecuperaObjetoSalvo build their WHERE clause from the new id,
            // provided the criterion was not cached earlier.
            if (HExecucao.ExecutadocomExito && IsAutoIncrement())
            {
                foreach (var item in ListaCampos.Where(p => p.TipoKey.Equals(Enums.TipoKey.isAutoIncrement)))
                {
                    item.Valor = HExecucao.LastId;
                    break;
                }
            }
        }

        /// <summary>
        /// Atualiza um registro na tabela
        /// </summary>
        private void Atualizar()
        {
            // Trims ListaCampos to the columns that differ from the stored row, plus the keys;
            // when nothing differs the list is empty, and the update counts as successful without
            // running a statement.
            RecuperaObjetoAlteracao();

            if (ListaCampos == null || !ListaCampos.Any())
            {
                HExecucao.ExecutadocomExito = true;
                return;
            }

            StringBuilder instrucaoSQL = new StringBuilder(string.Format("update {0} set ", RecuperaNomeTabela));

            // Only isNormal fields go into SET; key fields appear only in the WHERE clause.
            var listaCampos = ListaCampos.Where(p => p.TipoKey.Equals(Enums.TipoKey.isNormal)).ToList();

            foreach (var item in listaCampos)
            {
                // Primary-key auto-increment columns are left out of SET even when they were
                // mapped as normal fields.
                var shema = this.ListaCamposShema.Where(p => string.Equals(p.Column_Name, item.Nome, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                if (shema != null)
                    if (string.Equals(shema.Column_Key, "pri", StringComparison.OrdinalIgnoreCase) && string.Equals(shema.Extra, "auto_increment", StringComparison.OrdinalIgnoreCase))
                        continue;

                bool isUltimoCampo = listaCampos.IndexOf(item).Equals(listaCampos.Count - 1);
                // E.g. nome "'Ana'" and ativo "1" give update cliente set nome='Ana',ativo=1
                // followed by the cached criterion.
                instrucaoSQL.Append(string.Format("{0}={1}{2}", item.Nome, item.Valor, (isUltimoCampo ? "" : ",")));
            }

            instrucaoSQL.Append(string.Format(" where {0} ", RecuperaCriterioUpdate()));

            Me.Helper.ExecutaInstrucaoSQL(instrucaoSQL.ToString(), null, false, false, false, -1);

            // Copies the existing key into LastId, so HExecucao.LastId holds the record's key
            // after updates as well as after inserts.
            if (IsAutoIncrement())
            {
                var retCampo = ListaCampos.Where(p => p.TipoKey.Equals(Enums.TipoKey.isAutoIncrement)).First();
                if (retCampo != null)
                    HExecucao.LastId = Convert.ToInt64(retCampo.Valor);
            }
        }




        #region Métodos para CRUD da entidade Map

        /// <summary>
        /// Consiste antes de executar o Método Add
        /// </summary>
        private bool ConsisteAdd()
        {
            try
            {
                // Once a check has failed, every later Add returns at once without another
                // message, and ConsisteSalvar refuses to save.
                if (consisteAddShow)
                    return false;

                if (string.IsNullOrEmpty(RecuperaNomeTabela))
                    throw new Exception("A entidade não foi mapeada com a propriedade *NomeEntidade* faça a herança da classe BaseModels e informe o nome da entidade.");

                if (RecuperaNomeTabela.Equals(_tabelaNaoExiste))
                    throw new Exception("Não existe a tabela: " + _nomeTabelaOriginal + " no banco de dados, verifique.");
            }
            catch (Exception ex)
            {
                consisteAddShow = true;
                AddLogORM(ex.Message, MethodBase.GetCurrentMethod());
                Me.Library.TrataErro(ex, MethodBase.GetCurrentMethod());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Adiciona um novo campo na lista de campos que será usada na sql a ser persistida no banco de dados.
        /// nomeCampo_: Nome do campo
        /// valor_: O valor a ser adicionado no campo
        /// tipoKey_: É a chave? E se É, como é a chave? É auto incremento? é composta?
        /// </summary>     
        public void Add(string nomeCampo_, object valor_, Enums.TipoKey tipoKey_ = Enums.TipoKey.isNormal, Enums.TipoDado tipodado_ = Enums.TipoDado.auto_, bool removeCaracteresEspeciais = false)
        {
            string nomeCampo = string.Empty;
            try
            {
                if (ConsisteAdd() == false)
                    return;

                // Names match the schema without case; a column missing from the table is only
                // logged and skipped, without an exception.
                var retCampo = ListaCamposShema.Where(p => string.Equals(p.Column_Name, nomeCampo_, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                if (retCampo == null)
                {
                    AddLogORM("Campo:(" + nomeCampo_ + ") não existe na tabela do banco de dados, não será incluido na query.", MethodBase.GetCurrentMethod());
                    return;
                }


                // A null value becomes SQL null for nullable columns; otherwise it takes
                // AjustaValorDefaultCampo's default and goes through auto_ conversion.
                if (valor_ == null)
                {
                    if (retCampo.Is_Nullable)
                        tipodado_ = Enums.TipoDado.null_;
                    else
                    {
                        tipodado_ = Enums.TipoDado.auto_;
                        valor_ = Me.Library.AjustaValorDefaultCampo(retCampo);
                    }
                }

                // Set here so the catch below can name the failing field; the stored CamposMap
                // keeps the caller's spelling nomeCampo_, not the schema's.
                nomeCampo = retCampo.Column_Name;

                // ValorBruto keeps the .NET value for RecuperaObjetoAlteracao's comparison, while
                // Valor later receives the SQL text.
                var campoMap = new CamposMap { Nome = nomeCampo_, TipoKey = tipoKey_, TipoDado = tipodado_, RemoveCaracteresEspeciais = removeCaracteresEspeciais, ValorBruto = valor_ };

                var resultado = string.Empty;
                bool converteTipoDado = false;
                bool usaAspas = false;
                switch (tipodado_)
                {
                    // Database functions are written unquoted, and ValorBruto takes the function
                    // text, so RecuperaObjetoAlteracao always treats these fields as changed for
                    // DateTime columns.
                    case Enums.TipoDado.timeStamp_:
                        resultado = " current_timestamp ";
                        campoMap.ValorBruto = "current_timestamp";
                        break;

                    case Enums.TipoDado.dateAuto_:
                        resultado = " curdate() ";
                        campoMap.ValorBruto = "curdate()";
                        break;

                    case Enums.TipoDado.timeAuto_:
                        resultado = " curtime() ";
                        campoMap.ValorBruto = "curtime()";
                        break;

                    case Enums.TipoDado.blobLoadFile_:
                        // The value must be a string path; it is escaped with
                        // MySqlHelper.EscapeString and placed inside load_file.
                        resultado = @" load_file('" + MySqlHelper.EscapeString((string)valor_) + "') ";
                        break;

                    case Enums.TipoDado.blobArrayBytes_:
                        // The bytes are held for AdicionarAnexo; resultado stays empty and
                        // usaAspas makes Valor the placeholder '' in the main statement.
                        ListaCamposBlob.Add(new CamposMap { Valor = valor_, Nome = nomeCampo_, TipoKey = tipoKey_ });
                        usaAspas = true;
                        break;

                    case Enums.TipoDado.blobArrayBytesPath_:
                        byte[] dbnArquivo;
                        // The file is read entirely when Add is called, not at Salvar, and a
                        // missing file throws into the catch below.
                        using (FileStream fsArquivo = new FileStream((string)valor_, FileMode.Open, FileAccess.Read))
                        {
                            using (BinaryReader brArquivo = new BinaryReader(fsArquivo))
                            { dbnArquivo = brArquivo.ReadBytes((int)fsArquivo.Length); }
                        }
                        ListaCamposBlob.Add(new CamposMap { Valor = dbnArquivo, Nome = nomeCampo_, TipoKey = tipoKey_ });
                        dbnArquivo = null;
                        usaAspas = true;
                        break;

                    case Enums.TipoDado.null_:
                        resultado = "null";
                        break;

                    case Enums.TipoDado.auto_:
                        // A byte array under auto_ goes to the blob path; any other value is
                        // converted according to the column's Data_Type and its .NET type.
                        if (valor_ is byte[])
                            goto case Enums.TipoDado.blobArrayBytes_;
                        switch (retCampo.Data_Type)
                        {
                            case "time":
                                string retInterno = string.Empty;
                                // A DateTime keeps its TimeOfDay, otherwise the value must be a
                                // TimeSpan; the first eight characters give hh:mm:ss, e.g.
                                // 14:05:09.1230000 becomes 14:05:09.
                                if (Type.GetTypeCode(valor_.GetType()).Equals(TypeCode.DateTime))
                                {
                                    DateTime dataHora = (DateTime)valor_;
                                    retInterno = dataHora.TimeOfDay.ToString().Substring(0, 8);
                                }
                                else
                                {
                                    TimeSpan tempo = (TimeSpan)valor_;
                                    retInterno = tempo.ToString().Substring(0, 8);
                                }

                                resultado = retInterno;
                                usaAspas = true;
                                break;
                            default:
                                // Picks the conversion from the value's runtime type;
                                // converteTipoDado then formats it in the switch below.
                                switch (Type.GetTypeCode(valor_.GetType()))
                                {
                                    case TypeCode.Boolean:
                                        tipodado_ = Enums.TipoDado.bool_;
                                        break;

                                    case TypeCode.SByte:
                                    case TypeCode.Byte:
                                    case TypeCode.Int16:
                                    case TypeCode.UInt16:
                                    case TypeCode.Int32:
                                    case TypeCode.UInt32:
                                    case TypeCode.Int64:
                                    case TypeCode.UInt64:
                                        tipodado_ = Enums.TipoDado.int_;
                                        break;

                                    case TypeCode.Single:
                                    case TypeCode.Double:
                                    case TypeCode.Decimal:
                                        tipodado_ = Enums.TipoDado.decimal_;
                                        break;

                                    case TypeCode.DateTime:
                                        tipodado_ = Enums.TipoDado.datetime_;
                                        break;

                                    default:
                                        tipodado_ = Enums.TipoDado.string_;
                                        break;
                                }
                                converteTipoDado = true;
                                break;
                        }
                        break;

                    case Enums.TipoDado.incrementaMaisUmRegistro_:
                        // Refers to the column itself, so an UPDATE adds one to the stored value,
                        // e.g. " contador + 1 ".
                        resultado = string.Format(" {0} + 1 ", nomeCampo_);
                        break;

                    default:
                        // Explicit TipoDado values go straight to the conversion switch.
                        converteTipoDado = true;
                        break;
                }

                if (converteTipoDado)
                {
                    switch (tipodado_)
                    {
                        case Enums.TipoDado.bool_:
                            resultado = (bool)valor_ ? "1" : "0";
                            break;

                        case Enums.TipoDado.datetime_:
                            DateTime dataHora = (DateTime)valor_;
                            // Year 1 is default(DateTime); nullable columns get SQL null, while
                            // non-nullable ones receive the formatted 0001-01-01 value.
                            if (dataHora.Year.Equals(1) && retCampo.Is_Nullable)
                            {
                                resultado = "null";
                                break;
                            }

                            // A date column gets only the date, e.g. 2024-03-05; datetime and
                            // every other type get the date and time, e.g. 2024-03-05 14:05:09.
                            switch (retCampo.Data_Type)
                            {
                                case "date":
                                    resultado = dataHora.ToString("yyyy-MM-dd");
                                    break;

                                case "datetime":
                                default:
                                    resultado = dataHora.ToString("yyyy-MM-dd HH:mm:ss");
                                    break;
                            }

                            usaAspas = true;
                            break;
                        case Enums.TipoDado.decimal_:
                            // Convert.ToString follows the current culture, so a decimal comma is
                            // changed to a dot, e.g. 1234,5 becomes 1234.5.
                            resultado = Convert.ToString(valor_);
                            resultado = resultado.Replace(",", ".");
                            break;

                        case Enums.TipoDado.int_:
                            // Enums are written as their numeric value, e.g. an enum member with
                            // value 2 gives "2" instead of its name.
                            resultado = valor_ is Enum valorEnum ? valorEnum.ToString("D") : Convert.ToString(valor_);
                            break;

                        // Text loses single quotes or passes through TrocaCaracterString, is cut
                        // to Character_Maximum_Length with a log entry, then has quotes removed
                        // again and backslashes doubled before quoting; e.g. D'Avila becomes
                        // 'DAvila'.
                        default:
                            resultado = Convert.ToString(valor_);
                            if (removeCaracteresEspeciais)
                                resultado = Me.Library.TrocaCaracterString(resultado);
                            else
                                resultado = resultado.Replace("'", "");

                            if (retCampo.Character_Maximum_Length != 0)
                            {
                                if (resultado.Length > retCampo.Character_Maximum_Length)
                                {
                                    resultado = resultado.Substring(0, (int)retCampo.Character_Maximum_Length);
                                    AddLogORM("Campo:(" + nomeCampo + ") no banco está menor que a string informada.", MethodBase.GetCurrentMethod());
                                }
                            }

                            resultado = resultado.Replace("'", "").Replace("\\", "\\\\");

                            usaAspas = true;
                            break;
                    }
                }

                string parmAdd = string.Empty;

                // Strings, dates, times and blob placeholders are quoted; numbers, booleans, null
                // and function calls are written bare.
                if (usaAspas)
                    parmAdd = string.Format("'{0}'", resultado);
                else
                    parmAdd = resultado;


                campoMap.Valor = parmAdd;

                // Appended even when a field of the same name exists; ConsisteSalvar reports such
                // duplicates before saving.
                ListaCampos.Add(campoMap);
            }
            catch (Exception ex)
            {
                // Logs, then rethrows, so AutoMapAdd and AutoMapEdit stop at the first failing
                // field.
                Me.Library.TrataErro(ex, MethodBase.GetCurrentMethod());
                if (!string.IsNullOrEmpty(nomeCampo))
                    AddLogORM("Erro na conversão do campo: " + nomeCampo, MethodBase.GetCurrentMethod());
                throw;
            }
        }


        /// <summary>
        /// Ajusta campos BLOB na inserção / alteração do registro
        /// </summary>      
        private void AdicionarAnexo()
        {
            // Writes the held bytes with a second UPDATE, one placeholder per blob in list order
            // with a matching LongBlob parameter, on the row found by the key criterion.
            if (ListaCamposBlob.Count == 0)
                return;

            try
            {
                StringBuilder instrucaoSQL = new StringBuilder();
                instrucaoSQL.Append(string.Format("update {0} set ", RecuperaNomeTabela));

                foreach (CamposMap item in ListaCamposBlob)
                {
                    bool isUltimoCampo = ListaCamposBlob.IndexOf(item).Equals(ListaCamposBlob.Count - 1);
                    instrucaoSQL.Append(string.Format("{0}={1}{2}", item.Nome, "?", (isUltimoCampo ? "" : ",")));
                }

                instrucaoSQL.Append(string.Format(" where {0} ", RecuperaCriterioUpdate()));

                //Força o insert de campos blob no MySql, caso seja maior que o tamanho máximo do pacote
                //(com resultado à parte, sem sobrescrever o do Salvar em HExecucao)
                Repositorio.HExecucaoMap = null;
                // Unless Repositorio.LinearCloud is set, the max_allowed_packet statement runs
                // before the blob command.
                if (!Repositorio.LinearCloud)
                {
                    Me.Helper.ExecutaInstrucaoSQL("set global max_allowed_packet = 1073748124", null, true, false, false, -1);
                    // The new limit reaches only sessions opened after it: the pooled ones are let go
                    MySqlConnection.ClearAllPools();
                }

                using (MySqlCommand command = new MySqlCommand(""))
                {
                    command.CommandText = instrucaoSQL.ToString();
                    foreach (CamposMap item in ListaCamposBlob)
                    {
                        command.Parameters.Add(new MySqlParameter("@" + item.Nome, MySqlDbType.LongBlob) { Value = item.Valor });
                    }
                    Me.Helper.ExecutaCommand(command);
                }
            }
            catch (Exception ex)
            {
                // The failure is written into the shared HExecucao, so Salvar's result reports
                // failure even when the main statement succeeded, and the audit record is skipped.
                HExecucao.Exception = ex;
                HExecucao.ExecutadocomExito = false;
                AddLogORM("Erro ao adicionar o anexo.", MethodBase.GetCurrentMethod());
            }
        }

        #endregion


        #region Métodos Privados da Classe

        /// <summary>
        /// Recupera o nome da tabela a partir da entidade que a view está manipulando.
        /// </summary>       
        private string RecuperaNomeTabela
        {
            // The name is resolved once and cached, and the marker is cached too, so a missing
            // table is not looked up again until Dispose clears _nomeTabela.
            get
            {
                if (!string.IsNullOrEmpty(_nomeTabela))
                    return _nomeTabela;

                // The first non-empty name is kept in _nomeTabelaOriginal before the existence
                // check may replace _nomeTabela with the marker.
                _nomeTabela = InternalUtil.RecuperaTabeladeEntidade<TEntidade>();

                //Existe tabela na Entidade?
                if (!string.IsNullOrEmpty(_nomeTabela))
                    if (string.IsNullOrEmpty(_nomeTabelaOriginal))
                        _nomeTabelaOriginal = _nomeTabela;


                if (!Me.Helper.ExisteTabela(_nomeTabela, Enums.BancoConexao.velrivel))
                    _nomeTabela = _tabelaNaoExiste;

                return _nomeTabela;
            }
            set { _nomeTabela = value; }
        }


        /// <summary>
        /// Recupera objeto que foi salvo apos a Inserção ou alteração
        /// </summary>        
        private TEntidade RecuperaObjetoSalvo()
        {
            // Uses the cached criterion and key values, so it must run before Dispose clears them.
            return Me.Dal.RecuperaObjeto<TEntidade>(RecuperaCriterioUpdate());
        }
        #endregion

        #region Métodos Públicos da Classe

        /// <summary>
        /// Salva e recupera o objeto atual após o salvar
        /// </summary>        
        public TEntidade SalvaRecuperaObjeto(string moduloAuditoria_ = null, string historicoAuditoria_ = null)
        {
            //Para não executar o DISPOSE no SALVAR
            _recuperaObjetoSalvo = true;

            // Passes recuperaObjetoSalvo as false so the object is loaded once, here; the later
            // Dispose resets _recuperaObjetoSalvo.
            Salvar(moduloAuditoria_, historicoAuditoria_, recuperaObjetoSalvo: false);

            var retObjeto = RecuperaObjetoSalvo();

            this.Dispose();

            return retObjeto;
        }


        /// <summary>
        /// Libera da memória as variáveis instanciadas após o uso, quando o processo é complicado
        /// Aciona o coletor de Lixo, sempre após o uso.       
        /// </summary>
        public void Dispose()
        {
            // The finalizer is suppressed because Dispose(true) has already cleared everything it
            // would touch.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Libera da memória as variáveis instanciadas após o uso, quando o processo é complicado
        /// Aciona o coletor de Lixo, sempre após o uso.       
        /// </summary>
        ~MapController()
        {
            // Dispose(false) returns at once, so finalization clears nothing, including the shared
            // static.
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
                return;

            _nomeTabela = null;
            ListaCampos = null;
            ListaCamposShema = null;
            ListaCamposBlob = null;
            ListaLogORM = null;
            // Clears the static shared by every instance with the same TEntidade, so another
            // instance still saving receives a fresh hExecucao at its next read.
            MapController<TEntidade>.HExecucao = null;
            ModuloAuditoria = string.Empty;
            HistoricoAuditoria = string.Empty;
            _criterioUpdate = string.Empty;
            _nomeTabelaOriginal = null;
            _recuperaObjetoSalvo = false;
        }
        #endregion

        #region Métodos de Edição do Objeto Auditoria
        /// <summary>
        /// Reads the stored row through the key criterion and keeps only the mapped fields whose
        /// value differs, plus the key fields; e.g. a stored row with nome Ana and a mapped nome
        /// "Ana" drops nome, and if nothing else changed the list ends up empty.
        /// </summary>
        private void RecuperaObjetoAlteracao()
        {
            //Função somente para alteração não para inclusão, programador trata isso, isAlteracao, ou isInclusao
            IDbConnection cnn = null;
            if (ListaCampos == null || !ListaCampos.Any())
                return;

            // Deferred query over the list object current at this point, so after ListaCampos is
            // replaced below it still yields the original key fields.
            var campos = ListaCampos.Where(p => p.TipoKey != Enums.TipoKey.isNormal);
            var listaAlteracao = new List<CamposMap>();
            try
            {
                var commandText = new StringBuilder("select * from " + RecuperaNomeTabela + " ");
                // Building the criterion here caches it, so Atualizar and AdicionarAnexo reuse it
                // even after the key fields have left ListaCampos.
                commandText.Append("where " + RecuperaCriterioUpdate() + " ");                

                cnn = Me.Helper.InstanciaConexao(Enums.BancoConexao.velrivel, Enums.Aplicacao.Null);

                DataTable registros = Me.Helper.RecuperaDataTable(commandText.ToString(), cnn, -1, null);

                foreach (DataRow row in registros.Rows)
                {
                    foreach (DataColumn coluna in row.Table.Columns)
                    {
                        var retCampoMap = ListaCampos.Where(p => string.Equals(p.Nome, coluna.ColumnName, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                        if (retCampoMap == null)
                            continue;

                        // A NULL column is replaced by RetornoDefaultVariavel's value for its
                        // Data_Type before comparing, so a NULL in the table matches a mapped
                        // default value.
                        if (row[coluna].Equals(DBNull.Value))
                        {
                            var retColunasShema = Me.Helper.RecuperaShemaTabela(RecuperaNomeTabela, Enums.BancoConexao.velrivel);
                            if (retColunasShema != null)
                            {
                                var retCampoShema = retColunasShema.Where(p => string.Equals(p.Column_Name, coluna.ColumnName, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                                if (retCampoShema != null)
                                    row[coluna] = Me.Library.RetornoDefaultVariavel(retCampoShema.Data_Type);
                            }
                        }

                        bool heAlteracao = false;

                        // A DateTime column counts as changed when ValorBruto holds one of the
                        // function texts set by Add; otherwise both sides are compared as
                        // DateTime.
                        if (row[coluna].GetType() == typeof(DateTime))
                        {
                            //Quando o campo é timeStamp, não temos como comparar o banco
                            var retExiste = Convert.ToString(retCampoMap.ValorBruto);
                            if (Me.Library.ExisteTextoString(retExiste, "current_timestamp"))
                                heAlteracao = true;
                            else
                            if (Me.Library.ExisteTextoString(retExiste, "curdate()"))
                                heAlteracao = true;
                            else
                            if (Me.Library.ExisteTextoString(retExiste, "curtime()"))
                                heAlteracao = true;
                            else
                                heAlteracao = Convert.ToDateTime(row[coluna]) != Convert.ToDateTime(retCampoMap.ValorBruto);
                        }
                        else
                        if (row[coluna].GetType() == typeof(Int16))
                        {
                            // Int16 columns are compared as booleans when the mapped value is
                            // bool, e.g. stored 1 and mapped true count as unchanged.
                            if (retCampoMap.ValorBruto.GetType() == typeof(Boolean))
                                heAlteracao = Convert.ToBoolean(row[coluna]) != Convert.ToBoolean(retCampoMap.ValorBruto);
                            else
                                heAlteracao = Convert.ToInt16(row[coluna]) != Convert.ToInt16(retCampoMap.ValorBruto);
                        }
                        else
                        if (row[coluna].GetType() == typeof(byte[]))
                        {
                            // Byte-array columns always count as changed.
                            heAlteracao = true;
                        }
                        else
                        {
                            try
                            {
                                // Both sides are converted to the column's runtime type and
                                // compared with object.Equals, e.g. stored Int32 42 and mapped
                                // "42" are equal; a failed conversion counts as changed.
                                heAlteracao = !object.Equals(Convert.ChangeType(row[coluna], row[coluna].GetType()), Convert.ChangeType(retCampoMap.ValorBruto, row[coluna].GetType()));
                            }
                            catch
                            {
                                heAlteracao = true;
                            }
                        }

                        if (heAlteracao)
                            listaAlteracao.Add(retCampoMap);
                    }
                }

                // The keys are appended only when at least one field changed, so an empty list
                // tells Atualizar to skip the statement.
                this.ListaCampos = listaAlteracao;

                if (this.ListaCampos.Any())
                    this.ListaCampos.AddRange(campos);
            }
            catch
            {
                // The error reaches Salvar's catch, while finally still closes the connection.
                throw;
            }
            finally
            {
                // Runs on success and on error, passing the connection by reference to
                // FecharConexao.
                Me.Helper.FecharConexao(ref cnn);
            }
        }
        #endregion
    }
}
