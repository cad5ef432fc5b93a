/*
 * Keeps a JSON file of file-integration setups, each pairing one integration with its reception
 * and transmission directories. The form edits them through a master grid, DBGrid1, and a detail
 * grid, DBGrid2. On load the file is read into _listaIntegracaoJson and shown in DBGrid1.
 * Selecting a row fills the edit fields and puts that record's directory list into
 * _listaIntegracaoJsonItem, which DBGrid2 displays. Incluir or Alterar puts the form into edit
 * mode, the item buttons change directories in memory, and Gravar validates, saves the whole list
 * to the file and reloads it. _operacao carries the current mode between the handlers, and
 * Cancelar reloads the file to drop unsaved in-memory changes.
 */
using PellaRex.Net.Controller;
using static PellaRex.Net.Enums;
using ElriLia.Net.Controller;
using ElriLia.Net.Interface;
using ElriLia.Net.Models;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace ElriLia.Net.Forms
{
    public partial class FrmDiretoriosIntegracaoArquivos : Form
    {
        #region [ Campos ]

        /// <summary>
        /// Static, so every instance reads and writes this one path, and all records live in a
        /// single file.
        /// </summary>
        private static string _arquivoJson = System.IO.Path.Combine(Util.AppPathElriLiaFiles, "ListaIntegracaoArquivosDB.json");

        /// <summary>
        /// Wrappers built over DBGrid1 and DBGrid2 in the constructor. They add the headers, read
        /// the hidden ID column of the current row and navigate.
        /// </summary>
        private readonly PellaRex.Net.Interface.IGridController _grid1;
        private readonly PellaRex.Net.Interface.IGridController _grid2;
        /// <summary>
        /// Stays false until CarregaGrid has finished a full pass once. Until then CarregaCampos
        /// only clears the fields, so selection changes during the first fill don't try to load a
        /// record.
        /// </summary>
        private bool _load;
        /// <summary>
        /// In-memory copy of the whole file. CarregaDatabaseJson replaces it with fresh objects
        /// after every save and cancel.
        /// </summary>
        private IList<MIntegracaoArquivo> _listaIntegracaoJson;
        /// <summary>
        /// Directory list being edited. After CarregaCampos it is the very list object of the
        /// selected record, so item changes alter that record in memory until the file is reloaded.
        /// LimparCampos points it at a new empty list instead.
        /// </summary>
        private IList<MIntegracaoArquivoDiretorio> _listaIntegracaoJsonItem;
        private readonly PellaRex.Net.Interface.IFuncoesController _funcoesController;
        private readonly IIntegracaoArquivoController _integracaoArquivoController;
        /// <summary>
        /// Loaded once in Load. Elsewhere it is only tested for null, in TbsAlterar1_Click.
        /// </summary>
        private IList<MIntegracaoArquivo> _listaCadastroIntegracoes;
        /// <summary>
        /// Null while browsing, Incluir or Alterar while editing. The include and alter buttons set
        /// it, and Gravar and Cancelar reset it.
        /// </summary>
        private TipoPersistencia _operacao = TipoPersistencia.Null;

        /// <summary>
        /// Column indexes of DBGrid1. They must follow the order of the AddHeader calls in
        /// CabecalhoGrids.
        /// </summary>
        private enum ColGrid
        {
            Codigo = 0,
            Descricao = 1,
            Ativo = 2,
            /// <summary>
            /// Holds the record's own Id, not the integration code. This is how the current row is
            /// matched back to _listaIntegracaoJson.
            /// </summary>
            ID = 3
        }

        /// <summary>
        /// Column indexes of DBGrid2, in the same order as its headers.
        /// </summary>
        private enum ColGridItem
        {
            Diretorio = 0,
            Tipo = 1,
            ID = 2
        }

        #endregion

        #region Constructor

        public FrmDiretoriosIntegracaoArquivos()
        {
            InitializeComponent();

            /*[DI CONTAINER]*/
            _funcoesController = TaldaRo.Setup.RecuperaServico<PellaRex.Net.Interface.IFuncoesController>();

            // Both controllers come from the service container, not from the caller.
            _integracaoArquivoController = TaldaRo.Setup.RecuperaServico<IIntegracaoArquivoController>();

            // The wrappers need the designer-created grids, so this has to run after
            // InitializeComponent.
            _grid1 = _funcoesController.Grid(DBGrid1);
            _grid2 = _funcoesController.Grid(DBGrid2);

            _funcoesController.Fontes(this, Util.RecuperaVersaoSistema());

            // Columns are created here, before Load adds rows that index into them.
            CabecalhoGrids();
        }

        /*[CARREGA JSON DATABASE]*/
        private void CarregaDatabaseJson()
        {
            // A null result becomes an empty list, so later Count, Max and foreach over it work.
            _listaIntegracaoJson = _funcoesController.RecuperaJsonConfiguracao<IList<MIntegracaoArquivo>>(_arquivoJson, false);

            if (_listaIntegracaoJson == null)
            {
                _listaIntegracaoJson = new List<MIntegracaoArquivo>();
            }
        }

        /*[ATUALIZA A INTEGRAÇÃO]*/
        private void AtualizaIntegracao()
        {
            //reseta a lista de integrações, recarregando ela
            Repositorio.ListaIntegracaoArquivos = null;

            // Only active integrations are offered in the selector. Inactive ones still get their
            // description in DBGrid1, because CarregaGrid looks them up in the full list.
            txtIntegracao.ClearList();

            IEnumerable<MIntegracaoArquivo> integracoesAtivas = Repositorio.ListaIntegracaoArquivos.Where(p => p.Ativo);

            foreach (var integracao in integracoesAtivas)
            {
                txtIntegracao.Add(integracao.Id, integracao.Descricao);
            }

            // Refreshes the descriptions in DBGrid1. On the first call from Load,
            // _listaIntegracaoJson is still null, so CarregaGrid only clears the grid and returns.
            CarregaGrid();
        }

        /*[ABERTURA DE TELA]*/
        private void FrmDiretoriosIntegracaoArquivos_Load(object sender, EventArgs e)
        {
            // Order matters here. The integrations are loaded before the file, and the final
            // CarregaGrid needs both to fill codes and descriptions.
            _listaCadastroIntegracoes = _integracaoArquivoController.GetListaIntegracao("id > 0");

            AtualizaIntegracao();

            CarregaDatabaseJson();

            CarregaGrid();
        }

        /*[HABILITAÇÃO DOS CONTROLES]*/
        private void OperacaoTela(bool habilita)
        {
            //Toolbar
            _funcoesController.OperacaoBarraToolStrip(Toolbar, habilita, "TbsGravar,TbsCancelar");

            // habilita true means browsing and false means editing. The directory buttons and
            // groupBox1 (selector and Ativo box) work only while editing, and DBGrid1 only while
            // browsing, so the selected record can't change during an edit.
            TbsIncluir1.Enabled = !habilita;
            TbsAlterar1.Enabled = !habilita;
            TbsExcluir1.Enabled = !habilita;

            DBGrid1.Enabled = habilita;
            groupBox1.Enabled = !habilita;
        }

        /*[INCLUSÃO DE REGISTRO]*/
        private void TbsIncluir_Click(object sender, EventArgs e)
        {
            // LimparCampos gives a fresh directory list, so the new record starts empty and the
            // selected record's list is left untouched.
            _operacao = TipoPersistencia.Incluir;
            LimparCampos();

            OperacaoTela(false);
            // A new record defaults to active. This is set after LimparCampos, which unchecks the
            // box.
            chAtivo.Checked = true;

            txtIntegracao.Focus();
        }

        /*[INCLUSÃO ITEM]*/
        private void TbsIncluir1_Click(object sender, EventArgs e)
        {
            try
            {
                // The directory starts blank and unconfirmed. It is added only if
                // OperacaoConfirmada is true after the dialog closes, and it carries the
                // selector's Id, which is 0 if nothing is chosen.
                var diretorio = new MIntegracaoArquivoDiretorio
                {
                    OperacaoConfirmada = false,
                    Diretorio = "",
                    TipoDiretorio = EnumTipoDiretorio.Null,
                    Id_Integracao_Arquivos = (int)txtIntegracao.RecuperaCampoId()
                };

                if (_listaIntegracaoJsonItem == null)
                {
                    _listaIntegracaoJsonItem = new List<MIntegracaoArquivoDiretorio>();
                }

                // ref lets the dialog replace the item object itself. The current list is passed
                // as well.
                using (var form = new FrmDiretoriosIntegracaoArquivosAdd(ref diretorio, _listaIntegracaoJsonItem))
                {
                    form.ShowDialog();

                    if (diretorio.OperacaoConfirmada)
                    {
                        // The new Id is the maximum plus one, or 1 for an empty list. For example,
                        // Ids 1, 2 and 5 give 6, and deleting the highest Id lets it be used
                        // again.
                        diretorio.Id = _listaIntegracaoJsonItem.Count == 0 ? 1 : _listaIntegracaoJsonItem.Max(p => p.Id) + 1;
                        _listaIntegracaoJsonItem.Add(diretorio);

                        // The item is held only in memory; the file changes when the whole record
                        // is saved with Gravar.
                        CarregaGridItens();
                    }
                }

            }
            catch (Exception ex)
            {
                // Errors, including the add dialog's, are shown here, and the list stays as it
                // was.
                PellaRexNetExeption.ShowException(ex, MethodBase.GetCurrentMethod());
            }
        }

        /*[LIMPA CAMPOS]*/
        private void LimparCampos()
        {
            txtIntegracao.Clear();

            chAtivo.Checked = false;

            DBGrid2.Rows.Clear();

            // A new list rather than Clear(), because the old one may be the selected record's own
            // list, which must not be emptied.
            _listaIntegracaoJsonItem = new List<MIntegracaoArquivoDiretorio>();
        }

        /*[RECUPERA INFORMAÇÃO DO REGISTRO]*/
        [SuppressMessage("Style", "IDE0046:Simplificar expressão condicional", Justification = "<Pendente>")]
        private MIntegracaoArquivo RecuperaInformacaoRegistro()
        {
            // Returns null when the grid or the list is empty, or when no record has the hidden ID
            // of the current row.
            if (DBGrid1.Rows.Count == 0)
            {
                return null;
            }

            if (_listaIntegracaoJson.Count == 0)
            {
                return null;
            }

            var id = _grid1.RecuperaInformacaoGrid<int>((int)ColGrid.ID);
            var result = _listaIntegracaoJson.Where(p => p.Id == id).FirstOrDefault();

            if (result == null)
            {
                return null;
            }

            return result;
        }

        /*[CARGA DO REGISTRO]*/
        private void CarregaCampos()
        {
            // Always clears first, so an early return or an unmatched row leaves the fields empty.
            LimparCampos();

            // The record counter is updated even before the first full load.
            _grid1.ContarRegistroGrid(tbsRegistros);

            if (!_load)
            {
                return;
            }

            var informacaoDiretorio = RecuperaInformacaoRegistro();

            if (informacaoDiretorio == null)
            {
                return;
            }

            txtIntegracao.CarregaCampos(informacaoDiretorio.Id_Integracao);

            chAtivo.Checked = informacaoDiretorio.Ativo;

            // This is not a copy, so directory edits now change this record inside
            // _listaIntegracaoJson. That is why Cancelar reloads the file.
            _listaIntegracaoJsonItem = informacaoDiretorio.ListaDiretoriosArquivos;

            CarregaGridItens();
        }

        /*[EXCLUSÃO REGISTRO CABEÇALHO]*/
        private void DeleteItemPrincipal()
        {
            // Returns silently when there is nothing to delete. Otherwise it removes the record
            // behind the current DBGrid1 row and writes the list to the file at once.
            if (_listaIntegracaoJson == null)
            {
                return;
            }

            if (_listaIntegracaoJson.Count == 0)
            {
                return;
            }

            if (DBGrid1.Rows.Count == 0)
            {
                return;
            }

            try
            {
                var id = _grid1.RecuperaInformacaoGrid<int>((int)ColGrid.ID);
                // SingleOrDefault throws if two records share this Id. Nothing is written and the
                // exception goes to the caller, which shows it and stops there.
                var result = _listaIntegracaoJson.Where(p => p.Id == id).SingleOrDefault();

                if (result != null)
                {
                    _listaIntegracaoJson.Remove(result);
                }

                // Saved even when no record matched, which rewrites the list unchanged.
                _funcoesController.SalvarJsonConfiguracao(_listaIntegracaoJson, _arquivoJson);
            }
            catch
            {
                throw;
            }
        }

        /*[CONSISTE CAMPOS]*/
        private void ConsisteCampos()
        {
            try
            {
                // Each broken rule throws a PellaRexNetExeption with its message. The caller shows
                // it and the form stays in edit mode.
                if (txtIntegracao.RecuperaCampoId() == 0)
                {
                    txtIntegracao.Focus();
                    throw new PellaRexNetExeption("Informe a integração.");
                }

                // Each integration may own only one record. On inclusion, any record with the same
                // integration clashes; on alteration, only one whose Id differs from the current
                // row. For example, editing record 3 while keeping integration 7 passes, but
                // choosing integration 7 while record 5 uses it fails.
                var integracao = false;

                foreach (var item in _listaIntegracaoJson)
                {
                    if (item.Id_Integracao == (int)txtIntegracao.RecuperaCampoId())
                    {
                        if (_operacao == TipoPersistencia.Incluir)
                        {
                            integracao = true;
                            break;
                        }
                        else
                        {
                            var id = _grid1.RecuperaInformacaoGrid<int>((int)ColGrid.ID);

                            if (item.Id != id)
                            {
                                integracao = true;
                                break;
                            }
                        }
                    }
                }

                if (integracao)
                {
                    throw new PellaRexNetExeption("Atenção, a integração selecionada já se encontra cadastrada, verifique.");
                }

                // Every directory is checked: a path may not be both transmission and reception,
                // and it must exist. Paths are compared ignoring case, so C:\Dados and c:\dados
                // clash. Directory.Exists also returns false when access is denied, hence the
                // message wording.
                var recepcao = false;
                var transmissao = false;

                foreach (var item in _listaIntegracaoJsonItem)
                {
                    if (item.TipoDiretorio == EnumTipoDiretorio.Transmissao)
                    {
                        if (_listaIntegracaoJsonItem.Where(p => string.Equals(p.Diretorio, item.Diretorio, StringComparison.OrdinalIgnoreCase) && p.TipoDiretorio == EnumTipoDiretorio.Recepcao).Any())
                        {
                            throw new PellaRexNetExeption("Atenção, o diretório de transmissão:\n" + item.Diretorio + "\nEstá cadastrado na recepção, verifique.");
                        }

                        if (!System.IO.Directory.Exists(item.Diretorio))
                        {
                            throw new PellaRexNetExeption("Atenção, o diretório de transmissão:\n" + item.Diretorio + "\nNão existe ou está sem permissão, verifique.");
                        }

                        transmissao = true;
                    }
                    else
                    {
                        // Any type other than Transmissao, Null included, is checked and counted
                        // as reception here.
                        if (_listaIntegracaoJsonItem.Where(p => string.Equals(p.Diretorio, item.Diretorio, StringComparison.OrdinalIgnoreCase) && p.TipoDiretorio == EnumTipoDiretorio.Transmissao).Any())
                        {
                            throw new PellaRexNetExeption("Atenção, o diretório de recepção:\n" + item.Diretorio + "\nEstá cadastrado na transmissão, verifique.");
                        }

                        if (!System.IO.Directory.Exists(item.Diretorio))
                        {
                            throw new PellaRexNetExeption("Atenção, o diretório de recepção:\n" + item.Diretorio + "\nNão existe ou está sem permissão, verifique.");
                        }

                        recepcao = true;
                    }
                }

                // An empty directory list fails here first, since neither flag was set.
                if (!transmissao)
                {
                    throw new PellaRexNetExeption("Não foi informado nenhum diretório de transmissão do(s) arquivo(s), verifique.");
                }

                if (!recepcao)
                {
                    throw new PellaRexNetExeption("Não foi informado nenhum diretório de recepção do(s) arquivo(s), verifique.");
                }
            }
            catch
            {
                throw;
            }
        }

        /*[GRAVAÇÃO DO REGISTRO]*/
        private void TbsGravar_Click(object sender, EventArgs e)
        {
            // Only an inclusion or alteration is saved; the Ctrl+G shortcut also reaches here while browsing.
            if (_operacao == TipoPersistencia.Null)
            {
                return;
            }

            try
            {
                // Validation runs before anything changes, so a failure leaves the list and the
                // file as they were.
                ConsisteCampos();

                MIntegracaoArquivo informacaoDiretorio;

                // Runs at most twice. An alteration whose record is no longer in the list switches
                // to inclusion and loops once more to build a new record with a fresh Id.
                do
                {
                    if (_operacao == TipoPersistencia.Incluir)
                    {
                        informacaoDiretorio = new MIntegracaoArquivo();

                        // Same maximum-plus-one rule as the directories, so records 1 and 4 give
                        // 5.
                        informacaoDiretorio.Id = _listaIntegracaoJson.Count == 0 ? 1 : _listaIntegracaoJson.Max(p => p.Id) + 1;

                        break;
                    }

                    informacaoDiretorio = RecuperaInformacaoRegistro();

                    if (informacaoDiretorio == null)
                    {
                        _operacao = TipoPersistencia.Incluir;
                    }

                } while (informacaoDiretorio == null);

                informacaoDiretorio.Id_Integracao = (int)txtIntegracao.RecuperaCampoId();
                informacaoDiretorio.Ativo = chAtivo.Checked;
                informacaoDiretorio.ListaDiretoriosArquivos = _listaIntegracaoJsonItem;

                // On alteration, the old entry is removed and the file written without it. The
                // same object, now updated, is then appended, so an altered record moves to the
                // end of the list and of DBGrid1.
                if (_operacao == TipoPersistencia.Alterar)
                {
                    DeleteItemPrincipal();
                }

                _listaIntegracaoJson.Add(informacaoDiretorio);

                _funcoesController.SalvarJsonConfiguracao(_listaIntegracaoJson, _arquivoJson);

                // Reloading replaces every object with fresh ones read from the file.
                CarregaDatabaseJson();

                // The mode returns to browsing before the grid is rebuilt and repositioned on the
                // saved record's Id.
                _operacao = TipoPersistencia.Null;

                OperacaoTela(true);

                CarregaGrid(informacaoDiretorio.Id);

                //reseta a lista de integrações, recarregando ela
                Repositorio.ListaIntegracaoArquivos = null;
            }
            catch (Exception ex)
            {
                PellaRexNetExeption.ShowException(ex, MethodBase.GetCurrentMethod());
            }
        }

        /*[CABEÇALHO(S) DO GRID]*/
        private void CabecalhoGrids()
        {
            // Header order sets the column indexes and must match ColGrid and ColGridItem. The ID
            // columns get width 0 and carry the Id the code reads back.
            DBGrid1.Columns.Clear();

            _grid1.AddHeader(TipoInfo.Texto, "Código", 200, Alinhamento.Esquerda,
                true, true);
            _grid1.AddHeader(TipoInfo.Texto, "Descrição da integração", 2200, Alinhamento.Esquerda,
                true, true);
            _grid1.AddHeader(TipoInfo.CheckBox, "Ativo", 100, Alinhamento.Centralizado,
                true, true);
            _grid1.AddHeader(TipoInfo.Texto, "ID", 0, Alinhamento.Esquerda,
                true, true);

            DBGrid2.Columns.Clear();

            _grid2.AddHeader(TipoInfo.Texto, "Diretório", 800, Alinhamento.Esquerda,
                true, true);
            _grid2.AddHeader(TipoInfo.Texto, "Tipo", 200, Alinhamento.Esquerda,
                true, true);
            _grid2.AddHeader(TipoInfo.Texto, "ID", 0, Alinhamento.Esquerda,
                true, true);
        }

        /*[CARGA DO GRID]*/
        private void CarregaGrid(long idPosiciona = -1)
        {
            try
            {
                // Rows are rebuilt from scratch on every call. An idPosiciona of -1 means no row
                // is selected on purpose.
                DBGrid1.Rows.Clear();

                if (_listaIntegracaoJson == null)
                {
                    return;
                }

                foreach (var informacaoDiretorio in _listaIntegracaoJson)
                {
                    var integracao = string.Empty;

                    // The description comes from the full integration list, active or not. An
                    // unknown Id_Integracao leaves it empty.
                    var integracaoEncontrada = Repositorio.ListaIntegracaoArquivos.Where(p => p.Id == informacaoDiretorio.Id_Integracao).FirstOrDefault();

                    if (integracaoEncontrada != null)
                    {
                        integracao = integracaoEncontrada.Descricao;
                    }

                    DBGrid1.Rows.Add();
                    var row = DBGrid1.Rows[DBGrid1.Rows.Count - 1];

                    // The code is padded with zeros to six digits, so 42 shows as 000042.
                    row.Cells[(int)ColGrid.Codigo].Value = informacaoDiretorio.Id_Integracao.ToString("000000");
                    row.Cells[(int)ColGrid.Descricao].Value = integracao;
                    row.Cells[(int)ColGrid.Ativo].Value = informacaoDiretorio.Ativo;
                    row.Cells[(int)ColGrid.ID].Value = informacaoDiretorio.Id;

                    if ((idPosiciona != -1) && (informacaoDiretorio.Id == idPosiciona))
                    {
                        DBGrid1.ClearSelection();
                        DBGrid1.Rows[DBGrid1.Rows.Count - 1].Cells[(int)ColGrid.Codigo].Selected = true;
                    }
                }

                // From here on CarregaCampos loads records, and it is called now to fill the
                // fields for the current row.
                _load = true;
                CarregaCampos();
            }
            catch (Exception ex)
            {
                PellaRexNetExeption.ShowException(ex, MethodBase.GetCurrentMethod());
            }
        }

        /*[ALTERAÇÃO REGISTRO]*/
        private void TbsAlterar_Click(object sender, EventArgs e)
        {
            try
            {
                // Only switches the mode. The fields already show the selected record, and its Id
                // is read from the current row again at save time.
                if (DBGrid1.Rows.Count == 0)
                {
                    throw new PellaRexNetExeption("Não existe(m) registro(s) para alteração, verifique.");
                }

                _operacao = TipoPersistencia.Alterar;

                OperacaoTela(false);

            }
            catch (Exception ex)
            {
                PellaRexNetExeption.ShowException(ex, MethodBase.GetCurrentMethod());
            }
        }

        /*[CANCELA INCLUSÃO/ALTERAÇÃO]*/
        private void TbsCancelar_Click(object sender, EventArgs e)
        {
            // Any mode other than Incluir is worded as alteração, including a Ctrl+C while
            // browsing.
            var operacao = _operacao == TipoPersistencia.Incluir ? "inclusão" : "alteração";
            var pergunta = "Deseja cancelar a " + operacao + "?";

            if (!_funcoesController.MsgBox(pergunta, TipoMensagem.Question))
            {
                return;
            }

            _operacao = TipoPersistencia.Null;

            // Reloading discards directory changes that went straight into the in-memory record.
            // Then the fields are filled again from the current row.
            CarregaDatabaseJson();
            OperacaoTela(true);
            CarregaCampos();
        }

        /*[PESQUISAR NO GRID]*/
        private void ToolPesquisar_Click(object sender, EventArgs e)
        {
            try
            {
                if (DBGrid1.Rows.Count == 0)
                {
                    throw new PellaRexNetExeption("Não existe nenhum registro para pesquisar.");
                }

                // Offers the active integrations and searches DBGrid1 on its Codigo column.
                var selecaoDados = new Linear.Controles.Net.Core.UtilSelecaoDados();

                selecaoDados.Clear();

                IEnumerable<MIntegracaoArquivo> integracoesAtivas = Repositorio.ListaIntegracaoArquivos.Where(p => p.Ativo);

                foreach (var integracao in integracoesAtivas)
                {
                    selecaoDados.Add(integracao.Id, integracao.Descricao);
                }

                selecaoDados.ShowFormPesquisa(DBGrid1, (int)ColGrid.Codigo, true);
            }
            catch (Exception ex)
            {
                PellaRexNetExeption.ShowException(ex, MethodBase.GetCurrentMethod());
            }
        }

        /*[SAIR DA TELA]*/
        private void TbsSair_Click(object sender, EventArgs e)
        {
            Close();
        }

        /*[EXCLUSÃO DO REGISTRO]*/
        private void TbsExcluir_Click(object sender, EventArgs e)
        {
            try
            {
                if (DBGrid1.Rows.Count == 0)
                {
                    throw new PellaRexNetExeption("Não existe(m) registro(s) para exclusão, verifique.");
                }

                if (!_funcoesController.MsgBox("Deseja excluir o registro selecionado?", TipoMensagem.Question))
                {
                    return;
                }

                // Deleting a whole record is written to the file at once, unlike removing a
                // directory.
                DeleteItemPrincipal();

                CarregaGrid();

                //reseta a lista de integrações, recarregando ela
                Repositorio.ListaIntegracaoArquivos = null;
            }
            catch (Exception ex)
            {
                PellaRexNetExeption.ShowException(ex, MethodBase.GetCurrentMethod());
            }
        }

        /*[CARGA DO GRID]*/
        private void CarregaGridItens(long idPosiciona = -1)
        {
            try
            {
                DBGrid2.Rows.Clear();

                foreach (var informacaoDiretorio in _listaIntegracaoJsonItem)
                {
                    DBGrid2.Rows.Add();
                    var row = DBGrid2.Rows[DBGrid2.Rows.Count - 1];

                    row.Cells[(int)ColGridItem.Diretorio].Value = informacaoDiretorio.Diretorio;
                    string descricao = null;

                    System.Drawing.Color cores;

                    // Recepcao shows in green. Every other type, Null included, shows as
                    // Transmissão in blue.
                    if (informacaoDiretorio.TipoDiretorio == EnumTipoDiretorio.Recepcao)
                    {
                        descricao = "Recepção";
                        cores = System.Drawing.Color.Green;
                    }
                    else
                    {
                        descricao = "Transmissão";
                        cores = System.Drawing.Color.Blue;
                    }

                    row.Cells[(int)ColGridItem.Tipo].Style.ForeColor = cores;
                    row.Cells[(int)ColGridItem.Tipo].Value = descricao;
                    row.Cells[(int)ColGridItem.ID].Value = informacaoDiretorio.Id;

                    // Used after an alteration so the edited directory stays selected.
                    if ((idPosiciona != -1) && (informacaoDiretorio.Id == idPosiciona))
                    {
                        DBGrid2.ClearSelection();
                        DBGrid2.Rows[DBGrid2.Rows.Count - 1].Cells[(int)ColGridItem.Diretorio].Selected = true;
                    }
                }

            }
            catch (Exception ex)
            {
                PellaRexNetExeption.ShowException(ex, MethodBase.GetCurrentMethod());
            }
        }

        /*[ALTERA LINHA GRID]*/
        private void DBGrid1_SelectionChanged(object sender, EventArgs e)
        {
            // Each change of the selected row reloads the fields and DBGrid2 for that record.
            CarregaCampos();
        }

        /*[ALTERA REGISTRO]*/
        private void TbsAlterar1_Click(object sender, EventArgs e)
        {
            try
            {
                if (DBGrid2.Rows.Count == 0)
                {
                    throw new PellaRexNetExeption("Não existe(m) registro(s) para alteração.");
                }

                // Without the integration list loaded, this adds a new directory instead of
                // editing one.
                if (_listaCadastroIntegracoes == null)
                {
                    TbsIncluir1_Click(sender, e);
                    return;
                }

                var id = _grid2.RecuperaInformacaoGrid<int>((int)ColGridItem.ID);
                var result = _listaIntegracaoJsonItem.Where(p => p.Id == id).FirstOrDefault();

                // Reset so that only a confirmation in this dialog refreshes the grid.
                result.OperacaoConfirmada = false;

                using (var form = new FrmDiretoriosIntegracaoArquivosAdd(ref result, _listaIntegracaoJsonItem))
                {
                    form.ShowDialog();

                    if (result.OperacaoConfirmada)
                    {
                        CarregaGridItens(result.Id);
                    }
                }
            }
            catch (Exception ex)
            {
                PellaRexNetExeption.ShowException(ex, MethodBase.GetCurrentMethod());
            }
        }

        /*[EXCLUI REGISTRO]*/
        private void TbsExcluir1_Click(object sender, EventArgs e)
        {
            try
            {
                if (DBGrid2.Rows.Count == 0)
                {
                    throw new PellaRexNetExeption("Não existe(m) registro(s) para exclusão.");
                }

                if (!_funcoesController.MsgBox("Deseja excluir o registro selecionado?", TipoMensagem.Question))
                {
                    return;
                }

                // Removed from memory only. The file changes when Gravar saves the record, and
                // Cancelar reloads the file and brings the directory back.
                var id = _grid2.RecuperaInformacaoGrid<int>((int)ColGridItem.ID);
                var result = _listaIntegracaoJsonItem.Where(p => p.Id == id).SingleOrDefault();
                if (result != null)
                {
                    _listaIntegracaoJsonItem.Remove(result);
                }

                CarregaGridItens();
            }
            catch (Exception ex)
            {
                PellaRexNetExeption.ShowException(ex, MethodBase.GetCurrentMethod());
            }
        }

        #endregion  

        #region [ Keys ]

        /// <summary>
        /// KeyPreview is on, so the form sees these keys before the focused control.
        /// </summary>
        private void FrmDiretoriosIntegracaoArquivos_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    // On the Ativo box, Enter takes two presses: the first only marks TbsGravar as
                    // checked, the second saves and clears the mark. Elsewhere Enter moves focus
                    // as Tab would.
                    if (ActiveControl.Name == chAtivo.Name)
                    {
                        if (TbsGravar.Checked)
                        {
                            TbsGravar.PerformClick();
                            TbsGravar.Checked = false;
                        }
                        else
                        {
                            TbsGravar.Checked = true;
                        }
                    }
                    else
                    {
                        SendKeys.Send("{TAB}");
                    }
                    return;

                case Keys.Escape:
                    // Escape cancels while editing and closes the form while browsing.
                    if (_operacao != TipoPersistencia.Null)
                    {
                        TbsCancelar_Click(sender, e);
                    }
                    else
                    {
                        TbsSair_Click(sender, e);
                    }
                    return;
            }

            // Shortcuts call the handlers directly, whatever the buttons' Enabled state. Only
            // checks inside the handlers, such as the mode test in TbsGravar_Click, apply.
            if (e.Control)
            {
                switch (e.KeyCode)
                {
                    case Keys.I:
                        TbsIncluir_Click(sender, e);
                        break;

                    case Keys.A:
                        TbsAlterar_Click(sender, e);
                        break;

                    case Keys.G:
                        TbsGravar_Click(sender, e);
                        break;

                    case Keys.C:
                        TbsCancelar_Click(sender, e);
                        break;

                    case Keys.P:
                        ToolPesquisar_Click(sender, e);
                        break;

                    case Keys.X:
                        TbsExcluir_Click(sender, e);
                        break;
                }
            }
        }

        #endregion

        #region [ ToolBar ]

        /*[NAVEGAÇÃO PRIMEIRO REGISTRO]*/
        private void TbsPrimeiro_Registro_Click(object sender, EventArgs e)
        {
            // Passes tbsRegistros, the same label CarregaCampos updates with the record count.
            _grid1.NavegarGrid(TipoNavegacao.Primeiro, tbsRegistros);
        }

        /*[NAVEGAÇÃO REGISTRO ANTERIOR]*/
        private void TbsRegistro_Anterior_Click(object sender, EventArgs e)
        {
            _grid1.NavegarGrid(TipoNavegacao.Anterior, tbsRegistros);
        }

        /*[NAVEGAÇÃO PRÓXIMO REGISTRO]*/
        private void TbsProximo_Registro_Click(object sender, EventArgs e)
        {
            _grid1.NavegarGrid(TipoNavegacao.Proximo, tbsRegistros);
        }

        /*[NAVEGAÇÃO ÚLTIMO REGISTRO]*/
        private void TbsUltimo_Registro_Click(object sender, EventArgs e)
        {
            _grid1.NavegarGrid(TipoNavegacao.Ultimo, tbsRegistros);
        }

        #endregion

        /// <summary>
        /// After the registration form closes, AtualizaIntegracao reloads the integrations, so new
        /// or changed ones show up in the selector and in DBGrid1's descriptions.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (var form = new FrmCadastroIntegracaoArquivos())
            {
                form.ShowDialog();

                AtualizaIntegracao();
            }
        }
    }
}
