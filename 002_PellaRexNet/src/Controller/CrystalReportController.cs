/*
 * Builds Crystal Reports output from settings that callers queue ahead of time. The AddXxx methods
 * and Setup fill static lists and a static model: formulas, sort fields, record selection
 * formulas, temporary-table aliases, DataTables and the report model. Show or ShowParametros then
 * loads the .rpt file and creates any missing temporary tables. Next it applies logon, table
 * mapping, formulas, selection and sorting to the main report and to each subreport. Finally it
 * prints, previews, or leaves the document in the model's ReportSource, which
 * CriaArquivoExportacao writes to a file. ExportParametros and AddArquivoFilaImpressao load and
 * export on their own, and Clear must run between reports because the static state is shared by
 * every instance.
 */
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using PellaRex.Net.Forms;
using PellaRex.Net.Interface;
using PellaRex.Net.ClassesInternas;
using PellaRex.Net.Modelos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace PellaRex.Net.Controller
{
	public partial class CrystalReportController : ICrystalReportController
	{
		/// <summary>
		/// Stored report model shared by every instance. Setup, Show and the export methods replace
		/// it, ShowParametros creates it when it is null, and Clear sets it back to null.
		/// </summary>
		private static PellaRex.Net.Modelos.mCrystalObject _modeloCrystal;
		private const StringComparison _ignoreCase = StringComparison.OrdinalIgnoreCase;
		/// <summary>
		/// Per-instance map used only by AddArquivoFilaImpressao to save the zipped PDF job.
		/// </summary>
		private readonly PellaRex.Net.Modelos.FilaImpressao.ImpressaoRelatorioMap _mapImpressao;
		/// <summary>
		/// These lists are static, so items added through one instance are seen by every instance
		/// until Clear resets them. Their properties below create them on demand.
		/// </summary>
		private static List<PellaRex.Net.Modelos.mCrystal> _lstSelectionFormulas;
		private static List<PellaRex.Net.Modelos.mCrystal> _lstDataTable;
		private static List<PellaRex.Net.Modelos.mCrystal> _lstFormulas;
		private static List<PellaRex.Net.Modelos.mCrystal> _lstOrdenaRel;
		private static List<PellaRex.Net.Modelos.mCrystal> _lstTabelasTemporarias;
		public void Setup(PellaRex.Net.Modelos.mCrystalObject modeloCrystal)
		{
			CrystalReportController._modeloCrystal = modeloCrystal;
		}
		/// <summary>
		/// Per-instance report document. DisposeRpt nulls the field, and the getter then creates a
		/// fresh document on the next access.
		/// </summary>
		private ReportDocument _cryRpt;
		private ReportDocument cryRpt
		{
			get
			{
				if (this._cryRpt == null)
				{
					this._cryRpt = new ReportDocument();
				}
				return this._cryRpt;
			}
			set
			{
				this._cryRpt = value;
			}
		}
		/// <summary>
		/// Lazy list accessors. Setting null discards the list, and the next read returns a new
		/// empty one, so a read through these properties never returns null.
		/// </summary>
		private List<PellaRex.Net.Modelos.mCrystal> ListaRecordSelectionFormula
		{
			get
			{
				if (CrystalReportController._lstSelectionFormulas == null)
				{
					CrystalReportController._lstSelectionFormulas = new List<PellaRex.Net.Modelos.mCrystal>();
				}
				return CrystalReportController._lstSelectionFormulas;
			}
			set
			{
				CrystalReportController._lstSelectionFormulas = value;
			}
		}
		private List<PellaRex.Net.Modelos.mCrystal> ListaDataTable
		{
			get
			{
				if (CrystalReportController._lstDataTable == null)
				{
					CrystalReportController._lstDataTable = new List<PellaRex.Net.Modelos.mCrystal>();
				}
				return CrystalReportController._lstDataTable;
			}
			set
			{
				CrystalReportController._lstDataTable = value;
			}
		}
		private List<PellaRex.Net.Modelos.mCrystal> ListaFormulas
		{
			get
			{
				if (CrystalReportController._lstFormulas == null)
				{
					CrystalReportController._lstFormulas = new List<PellaRex.Net.Modelos.mCrystal>();
				}
				return CrystalReportController._lstFormulas;
			}
			set
			{
				CrystalReportController._lstFormulas = value;
			}
		}
		private List<PellaRex.Net.Modelos.mCrystal> ListaOrdenaRelatorio
		{
			get
			{
				if (CrystalReportController._lstOrdenaRel == null)
				{
					CrystalReportController._lstOrdenaRel = new List<PellaRex.Net.Modelos.mCrystal>();
				}
				return CrystalReportController._lstOrdenaRel;
			}
			set
			{
				CrystalReportController._lstOrdenaRel = value;
			}
		}
		private List<PellaRex.Net.Modelos.mCrystal> ListaTabelasTemporarias
		{
			get
			{
				if (CrystalReportController._lstTabelasTemporarias == null)
				{
					CrystalReportController._lstTabelasTemporarias = new List<PellaRex.Net.Modelos.mCrystal>();
				}
				return CrystalReportController._lstTabelasTemporarias;
			}
			set
			{
				CrystalReportController._lstTabelasTemporarias = value;
			}
		}
		public CrystalReportController()
		{
			this._mapImpressao = new PellaRex.Net.Modelos.FilaImpressao.ImpressaoRelatorioMap();
		}
		/// <summary>
		/// Queues a common formula, with an empty or null name ignored. A non-null nomeRpt routes
		/// the value only to the header subreports handled in SetarFormulas. Duplicates are kept,
		/// and they are applied in insertion order, so the last value for a name is the one the
		/// report keeps.
		/// </summary>
		public void AddFormula(string nomeFormula, object valorFormula, string nomeRpt = null)
		{
			if (!string.IsNullOrEmpty(nomeFormula))
			{
				PellaRex.Net.Modelos.mCrystal item = new PellaRex.Net.Modelos.mCrystal
				{
					FormulaName = nomeFormula,
					FormulaValue = valorFormula,
					FormulaComum = true,
					NomeSubRelatorio = nomeRpt
				};
				this.ListaFormulas.Add(item);
			}
		}
		/// <summary>
		/// Queues a formula with FormulaComum false. SetarFormulas orders by that flag, so these
		/// formulas are applied before the common ones. Because no subreport name is set, they
		/// reach only the main report and the non-header subreports.
		/// </summary>
		public void AddFormulaOrdenacao(string nomeFormula, string valorFormula)
		{
			if (!string.IsNullOrEmpty(nomeFormula))
			{
				PellaRex.Net.Modelos.mCrystal item = new PellaRex.Net.Modelos.mCrystal
				{
					FormulaName = nomeFormula,
					FormulaValue = valorFormula,
					FormulaComum = false
				};
				this.ListaFormulas.Add(item);
			}
		}
		/// <summary>
		/// Queues a sort field by name; an empty name is ignored. SetarOrdenacao matches the name
		/// case-insensitively against the fields of every table and writes only the first sort
		/// slot, so the last matching entry decides the final sort.
		/// </summary>
		public void AddOrdenacao(string nomeCampoOrdenacao, SortDirection tipoOrdenacao = SortDirection.AscendingOrder)
		{
			if (!string.IsNullOrEmpty(nomeCampoOrdenacao))
			{
				PellaRex.Net.Modelos.mCrystal item = new PellaRex.Net.Modelos.mCrystal
				{
					NomeCampoOrdenacao = nomeCampoOrdenacao,
					Ordenacao = tipoOrdenacao
				};
				this.ListaOrdenaRelatorio.Add(item);
			}
		}
		/// <summary>
		/// An empty-string subreport name targets the main report, because
		/// SetarConexaoRelatorioPrincipal compares with string.Empty. A non-blank name targets the
		/// subreport with that name, without ".rpt". A null name matches neither case.
		/// </summary>
		public void AddRecordSelectionFormula(string formula, string nomeSubReport_)
		{
			if (!string.IsNullOrEmpty(formula))
			{
				PellaRex.Net.Modelos.mCrystal item = new PellaRex.Net.Modelos.mCrystal
				{
					FormulaValue = formula,
					NomeSubRelatorio = nomeSubReport_
				};
				this.ListaRecordSelectionFormula.Add(item);
			}
		}
		/// <summary>
		/// The entry is skipped only when both names are empty. A pair already queued, compared
		/// case-insensitively, is not added again. For example, ("tmp_a","Vendas") followed by
		/// ("TMP_A","vendas") keeps one entry.
		/// </summary>
		public void AddTabelaTemporaria(string nomeTabelaTemporaria, string nomeTabelaOriginal)
		{
			if (!(string.IsNullOrEmpty(nomeTabelaTemporaria) && string.IsNullOrEmpty(nomeTabelaOriginal)))
			{
				if (this.ListaTabelasTemporarias == null || this.ListaTabelasTemporarias.Count == 0 || (from p in this.ListaTabelasTemporarias
				where string.Equals(p.NomeTabelaTemp, nomeTabelaTemporaria, StringComparison.OrdinalIgnoreCase) && string.Equals(p.NomeTabelaOriginal, nomeTabelaOriginal, StringComparison.OrdinalIgnoreCase)
				select p).Count<PellaRex.Net.Modelos.mCrystal>() <= 0)
				{
					PellaRex.Net.Modelos.mCrystal item = new PellaRex.Net.Modelos.mCrystal
					{
						NomeTabelaTemp = nomeTabelaTemporaria,
						NomeTabelaOriginal = nomeTabelaOriginal
					};
					this.ListaTabelasTemporarias.Add(item);
				}
			}
		}
		/// <summary>
		/// A blank name falls back to the DataTable's own TableName. Once any DataTable is queued,
		/// AplicarLogOnInfo stops applying database logon and table aliases and instead binds each
		/// table by name to its DataTable.
		/// </summary>
		public void AddDataTable(DataTable objDataTable, string nomeDataTable)
		{
			if (string.IsNullOrWhiteSpace(nomeDataTable))
			{
				nomeDataTable = objDataTable.TableName;
			}
			PellaRex.Net.Modelos.mCrystal item = new PellaRex.Net.Modelos.mCrystal
			{
				NomeTabelaOriginal = nomeDataTable,
				ObjetoDataTable = objDataTable
			};
			this.ListaDataTable.Add(item);
		}
		/// <summary>
		/// Validates the model and hands its fields to ShowParametros, with the wait screen off.
		/// Apart from two HResult values, which are rethrown, every error ends as an exclamation
		/// message box rather than an exception.
		/// </summary>
		public void Show(mCrystalObject modelo = null)
		{
			if (modelo == null)
			{
				// A null argument falls back to the stored model. A model given replaces the stored
				// one, so the two end up the same.
				modelo = CrystalReportController._modeloCrystal;
			}
			if (CrystalReportController._modeloCrystal != modelo)
			{
				CrystalReportController._modeloCrystal = modelo;
			}
			try
			{
				if (modelo == null)
				{
					throw new Exception("Atenção objeto não inicializado, contate o suporte técnico.");
				}
				if (string.IsNullOrEmpty(modelo.NomeRelatorio))
				{
					throw new Exception("Atenção!!! Não informado o nome do relatório.");
				}
				this.ShowParametros(modelo.NomeRelatorio, modelo.TituloRelatorio, modelo.Filiais, modelo.SelecaoRelatorio, modelo.ValidaSeExisteRegistro, modelo.TelaExibeAguarde, modelo.Width_Inch, modelo.Height_Inch, modelo.DroparTabelasTempAposEmissao, false);
			}
			catch (Exception ex)
			{
				int hResult = ex.HResult;
				// These two HResult values propagate to the caller unchanged; every other failure
				// is shown to the user and swallowed.
				if (hResult == -2146233088 || hResult == -2146232832)
				{
					throw;
				}
				PellaRexNet.Me.Library.MsgBox(ex.Message, PellaRex.Net.Enums.TipoMensagem.Exclamacao, null, 0);
			}
		}
		/// <summary>
		/// Runs the stored-model flow: Show leaves the loaded document in ReportSource, and
		/// CriaArquivoExportacao then writes it out. The written path is kept in the model's
		/// LocalExportacaoArquivo, because the returned value is only true. Errors are shown
		/// through ShowException and still return true.
		/// </summary>
		public async Task<bool> ExportarRelatorioAsync(mCrystalObject modelo)
		{
			try
			{
				CrystalReportController._modeloCrystal = modelo;
				this.Show(null);
				this.CriaArquivoExportacao();
				await Task.Delay(500);
			}
			catch (Exception ex)
			{
				PellaRexNetExeption.ShowException(ex, MethodBase.GetCurrentMethod(), null, true, false);
			}
			return true;
		}
		/// <summary>
		/// Builds an export model from a full .rpt path, where NomeRelatorio is the file name and
		/// LocalArquivoRelatorio is its folder. Show loads it in export mode, so no preview opens
		/// and the document stays in ReportSource for CriaArquivoExportacao. Queued formulas and
		/// lists still apply, and an empty string is returned on any error.
		/// </summary>
		public string ExportarRelatorio(string localCompletoRelatorio, CrystalReportController.EnuTipoExportacao tipoExportacao = CrystalReportController.EnuTipoExportacao.enuPDF, string localExportacao = null)
		{
			string arquivoExportacao = string.Empty;
			try
			{
				FileInfo arquivo = new FileInfo(localCompletoRelatorio);
				if (arquivo.Exists)
				{
					mCrystalObject modelo = new mCrystalObject
					{
						NomeRelatorio = arquivo.Name,
						TipoExportacao = tipoExportacao,
						LocalExportacaoArquivo = localExportacao,
						LocalArquivoRelatorio = arquivo.Directory.FullName,
						TipoOperacaoCrystal = PellaRex.Net.Enums.TipoOperacaoCrystalReport.exportacaoArquivo
					};
					this.Show(modelo);
					arquivoExportacao = this.CriaArquivoExportacao();
				}
				else
				{
					throw new Exception("O arquivo de relatório não existe no local: " + localCompletoRelatorio + ".");
				}
			}
			catch (Exception ex)
			{
				PellaRexNetExeption.ShowException(ex, MethodBase.GetCurrentMethod(), null, true, false);
			}
			return arquivoExportacao;
		}
		/// <summary>
		/// Same flow as the synchronous overload, with a 300 ms pause after the file is written.
		/// Errors are shown and an empty string is returned.
		/// </summary>
		public async Task<string> ExportarRelatorioAsync(string localCompletoRelatorio, CrystalReportController.EnuTipoExportacao tipoExportacao = CrystalReportController.EnuTipoExportacao.enuPDF, string localExportacao = null)
		{
			string response = string.Empty;
			try
			{
				FileInfo file = new FileInfo(localCompletoRelatorio);
				if (file.Exists)
				{
					mCrystalObject modelo = new mCrystalObject
					{
						NomeRelatorio = file.Name,
						TipoExportacao = tipoExportacao,
						LocalExportacaoArquivo = localExportacao,
						LocalArquivoRelatorio = file.Directory.FullName,
						TipoOperacaoCrystal = PellaRex.Net.Enums.TipoOperacaoCrystalReport.exportacaoArquivo
					};
					this.Show(modelo);
					response = this.CriaArquivoExportacao();
					await Task.Delay(300);
				}
				else
				{
					throw new Exception("O arquivo de relatório não existe no local: " + localCompletoRelatorio + ".");
				}
			}
			catch (Exception ex)
			{
				PellaRexNetExeption.ShowException(ex, MethodBase.GetCurrentMethod(), null, true, false);
			}
			return response;
		}
		/// <summary>
		/// Writes the stored model's ReportSource to disk, so a Show or ShowParametros run must
		/// have set it first. The format comes from TipoExportacao. The final path is returned and
		/// also written back into LocalExportacaoArquivo.
		/// </summary>
		public string CriaArquivoExportacao()
		{
			StringBuilder arquivo = new StringBuilder();
			try
			{
				if (CrystalReportController._modeloCrystal == null)
				{
					throw new PellaRexNetExeption("Não foi possível iniciar o objeto de exportação do relatório, entre em contato com o suporte técnico.");
				}
				string path = string.Empty;
				string nomeArquivo = string.Empty;
				if (!string.IsNullOrEmpty(CrystalReportController._modeloCrystal.LocalExportacaoArquivo))
				{
					string caminho = CrystalReportController._modeloCrystal.LocalExportacaoArquivo;
					// A path not ending in a backslash gets a marker suffix, which is removed
					// again before the file name is taken. The directory comes from the marked
					// path, so "C:\out\rel" gives the name "rel" under "C:\out". A path ending in
					// "\" gives an empty name.
					if (!caminho.EndsWith("\\"))
					{
						caminho = string.Format("{0}{1}", caminho, ".╗");
					}
					nomeArquivo = Path.GetFileName(caminho.Replace(".╗", ""));
					path = PellaRexNet.Me.Library.AjustaPath(Path.GetDirectoryName(caminho));
				}
				else
				{
					// Without a target, the file goes to the system temp folder under a random
					// name with its dot removed, so the name has no extension and the format's
					// extension is always appended.
					path = Path.GetTempPath();
					nomeArquivo = Path.GetRandomFileName().Replace(".", "");
				}
				// The path is built here from the original name. The default names assigned in the
				// switch below only affect the extension test, not the text already appended.
				arquivo.Append(Path.Combine(path, nomeArquivo));
				if (!Directory.Exists(path))
				{
					Directory.CreateDirectory(path);
				}
				switch (CrystalReportController._modeloCrystal.TipoExportacao)
				{
				case CrystalReportController.EnuTipoExportacao.enuXML:
				{
					// The file extension is appended only when the name does not already end with
					// it, compared case-insensitively. "rel.XML" stays as is, and "rel" becomes
					// "rel.xml". Names shorter than the extension use a default name for the test.
					if (nomeArquivo.Length < 4 && !string.Equals(nomeArquivo, ".xml", StringComparison.OrdinalIgnoreCase))
					{
						nomeArquivo = "XMLArquivoExportacao";
					}
					if (!string.Equals(nomeArquivo.Substring(nomeArquivo.Length - 4), ".xml", StringComparison.OrdinalIgnoreCase))
					{
						arquivo.Append(".xml");
					}
					break;
				}
				case CrystalReportController.EnuTipoExportacao.enuXLS:
				{
					if (nomeArquivo.Length < 4 && !string.Equals(nomeArquivo, ".xls", StringComparison.OrdinalIgnoreCase))
					{
						nomeArquivo = "XLSArquivoExportacao";
					}
					if (!string.Equals(nomeArquivo.Substring(nomeArquivo.Length - 4), ".xls", StringComparison.OrdinalIgnoreCase))
					{
						arquivo.Append(".xls");
					}
					break;
				}
				case CrystalReportController.EnuTipoExportacao.enuHTML:
				case CrystalReportController.EnuTipoExportacao.enuEMAIL:
				{
					// HTML and e-mail share the five-character ".html" check, which is why the
					// length limits here are 5 instead of 4.
					if (nomeArquivo.Length < 5 && !string.Equals(nomeArquivo, ".html", StringComparison.OrdinalIgnoreCase))
					{
						nomeArquivo = "HTMLArquivoExportacao";
					}
					if (!string.Equals(nomeArquivo.Substring(nomeArquivo.Length - 5), ".html", StringComparison.OrdinalIgnoreCase))
					{
						arquivo.Append(".html");
					}
					break;
				}
				case CrystalReportController.EnuTipoExportacao.enuTXT:
				{
					if (nomeArquivo.Length < 4 && !string.Equals(nomeArquivo, ".txt", StringComparison.OrdinalIgnoreCase))
					{
						nomeArquivo = "TXTArquivoExportacao";
					}
					if (!string.Equals(nomeArquivo.Substring(nomeArquivo.Length - 4), ".txt", StringComparison.OrdinalIgnoreCase))
					{
						arquivo.Append(".txt");
					}
					break;
				}
				case CrystalReportController.EnuTipoExportacao.enuRTF:
				{
					if (nomeArquivo.Length < 4 && !string.Equals(nomeArquivo, ".rtf", StringComparison.OrdinalIgnoreCase))
					{
						nomeArquivo = "RTFArquivoExportacao";
					}
					if (!string.Equals(nomeArquivo.Substring(nomeArquivo.Length - 4), ".rtf", StringComparison.OrdinalIgnoreCase))
					{
						arquivo.Append(".rtf");
					}
					break;
				}
				case CrystalReportController.EnuTipoExportacao.enuCSV:
				{
					if (nomeArquivo.Length < 4 && !string.Equals(nomeArquivo, ".csv", StringComparison.OrdinalIgnoreCase))
					{
						nomeArquivo = "CSVArquivoExportacao";
					}
					if (!string.Equals(nomeArquivo.Substring(nomeArquivo.Length - 4), ".csv", StringComparison.OrdinalIgnoreCase))
					{
						arquivo.Append(".csv");
					}
					break;
				}
				case CrystalReportController.EnuTipoExportacao.enuDOC:
				{
					if (nomeArquivo.Length < 4 && !string.Equals(nomeArquivo, ".doc", StringComparison.OrdinalIgnoreCase))
					{
						nomeArquivo = "DOCArquivoExportacao";
					}
					if (!string.Equals(nomeArquivo.Substring(nomeArquivo.Length - 4), ".doc", StringComparison.OrdinalIgnoreCase))
					{
						arquivo.Append(".doc");
					}
					break;
				}
				default:
				{
					if (nomeArquivo.Length < 4 && !string.Equals(nomeArquivo, ".pdf", StringComparison.OrdinalIgnoreCase))
					{
						nomeArquivo = "PDFArquivoExportacao";
					}
					if (!string.Equals(nomeArquivo.Substring(nomeArquivo.Length - 4), ".pdf", StringComparison.OrdinalIgnoreCase))
					{
						arquivo.Append(".pdf");
					}
					break;
				}
				}
				// The format is chosen again for the actual write. Each enum value maps to its
				// Crystal export type, and e-mail is written as HTML 4.0 like enuHTML.
				switch (CrystalReportController._modeloCrystal.TipoExportacao)
				{
				case CrystalReportController.EnuTipoExportacao.enuPDF:
					CrystalReportController._modeloCrystal.ReportSource.ExportToDisk(ExportFormatType.PortableDocFormat, arquivo.ToString());
					break;
				case CrystalReportController.EnuTipoExportacao.enuTXT:
					CrystalReportController._modeloCrystal.ReportSource.ExportToDisk(ExportFormatType.Text, arquivo.ToString());
					break;
				case CrystalReportController.EnuTipoExportacao.enuXLS:
					CrystalReportController._modeloCrystal.ReportSource.ExportToDisk((ExportFormatType)17, arquivo.ToString());
					break;
				case CrystalReportController.EnuTipoExportacao.enuRTF:
					CrystalReportController._modeloCrystal.ReportSource.ExportToDisk(ExportFormatType.EditableRTF, arquivo.ToString());
					break;
				case CrystalReportController.EnuTipoExportacao.enuCSV:
					CrystalReportController._modeloCrystal.ReportSource.ExportToDisk(ExportFormatType.CharacterSeparatedValues, arquivo.ToString());
					break;
				case CrystalReportController.EnuTipoExportacao.enuDOC:
					CrystalReportController._modeloCrystal.ReportSource.ExportToDisk(ExportFormatType.WordForWindows, arquivo.ToString());
					break;
				case CrystalReportController.EnuTipoExportacao.enuXML:
					CrystalReportController._modeloCrystal.ReportSource.ExportToDisk(ExportFormatType.Xml, arquivo.ToString());
					break;
				case CrystalReportController.EnuTipoExportacao.enuHTML:
				case CrystalReportController.EnuTipoExportacao.enuEMAIL:
					CrystalReportController._modeloCrystal.ReportSource.ExportToDisk(ExportFormatType.HTML40, arquivo.ToString());
					break;
				}
				// The final path is stored back into the model so that callers which only receive
				// a bool, such as ExportarRelatorioAsync, can still find the file.
				CrystalReportController._modeloCrystal.LocalExportacaoArquivo = arquivo.ToString();
			}
			catch
			{
				throw;
			}
			return arquivo.ToString();
		}
		/// <summary>
		/// Applies the credentials from DadosConexao to every data source connection and then to
		/// the whole document. It runs before AplicarLogOnInfo for the main report and for each
		/// subreport.
		/// </summary>
		private void SetLogon(ReportDocument rpt)
		{
			try
			{
				ConnectionInfo cInfo = this.DadosConexao();
				foreach (IConnectionInfo conexao in rpt.DataSourceConnections)
				{
					conexao.SetLogon(cInfo.UserID, cInfo.Password);
					conexao.SetConnection(cInfo.ServerName, cInfo.DatabaseName, false);
				}
				rpt.SetDatabaseLogon(cInfo.UserID, cInfo.Password);
			}
			catch
			{
				throw;
			}
		}
		/// <summary>
		/// Works out the company text for the xRazao formula. A queued "forRazao" formula wins
		/// outright. Otherwise an empty filiais uses the login company, and a single numeric code
		/// is looked up in the empresa table. A comma list or a non-numeric value, such as the
		/// "Várias" that ShowParametros passes, yields "Várias empresas selecionadas".
		/// </summary>
		private string RecuperaFormulaNomeEmpresa(string filiais)
		{
			string response = null;
			foreach (PellaRex.Net.Modelos.mCrystal mCrystal in from p in this.ListaFormulas
			where string.Equals(p.FormulaName, "forRazao", StringComparison.OrdinalIgnoreCase)
			select p)
			{
				response = mCrystal.FormulaValue;
				break;
			}
			if (string.IsNullOrEmpty(response))
			{
				StringBuilder forRazao = new StringBuilder();
				bool consultaEmpresa = true;
				if (string.IsNullOrEmpty(filiais))
				{
					filiais = Repositorio.CodigoEmpresaLogin.ToString();
				}
				else
				{
					response = "Várias empresas selecionadas";
					if (PellaRexNet.Me.Library.ExisteTextoString(filiais, ",") || !PellaRexNet.Me.Library.IsNumeric(filiais))
					{
						consultaEmpresa = false;
					}
				}
				if (consultaEmpresa)
				{
					// The lookup returns emp_razao first and emp_cgc second. The text becomes
					// "<razão> CNPJ: <formatted>" or "... CPF: ..." depending on whether the
					// number validates as a CNPJ. A null result leaves the response empty.
					List<PellaRex.Net.Modelos.mLerNome> dados = PellaRexNet.Me.Helper.LerNome("empresa", "emp_razao,emp_cgc", "C,C", "emp_codigo = " + filiais, Enums.BancoConexao.velrivel);
					if (dados != null)
					{
						forRazao.Append(dados[0].Value);
						string texto;
						if (PellaRexNet.Me.Library.IsCnpj(dados[1].Value))
						{
							texto = " CNPJ: ";
						}
						else
						{
							texto = " CPF: ";
						}
						forRazao.Append(texto);
						forRazao.Append(PellaRexNet.Me.Library.FormataCpfCnpj(dados[1].Value));
					}
					response = forRazao.ToString();
				}
			}
			return response;
		}
		/// <summary>
		/// Loads the .rpt into this instance's document. A load failure is passed to TrataErro with
		/// the report name and folder instead of being thrown here, and ShowParametros then checks
		/// IsLoaded.
		/// </summary>
		private void LoadReport(string pathRelatorio)
		{
			try
			{
				this.cryRpt.Load(pathRelatorio);
			}
			catch (Exception ex)
			{
				StringBuilder mensagem = new StringBuilder("\nRelatório: " + CrystalReportController._modeloCrystal.NomeRelatorio);
				mensagem.Append("\nLocal: " + CrystalReportController._modeloCrystal.LocalArquivoRelatorio);
				PellaRexNet.Me.Library.TrataErro(ex, MethodBase.GetCurrentMethod(), mensagem.ToString(), true, true, null);
			}
		}
		/// <summary>
		/// Looks through the main document's report objects for the first text object whose text
		/// equals a fixed footer string, compared case-insensitively. It replaces that text with
		/// another fixed string in 7-point italic Verdana and stops at the first match. It reads
		/// _cryRpt directly, so a report must already be loaded.
		/// </summary>
		private void AjustaTextoFixo()
		{
			Font newFont = new Font("Verdana", 7f, FontStyle.Italic);
			string textoPadraoRodape = "VelriVel - Sistema de Administração Comercial - Linear Sistemas";
			foreach (object obj in this._cryRpt.ReportDefinition.ReportObjects)
			{
				string nomeObjeto = obj.GetType().Name;
				if (nomeObjeto == "TextObject")
				{
					TextObject textoObj = (TextObject)obj;
					if (string.Equals(textoObj.Text, textoPadraoRodape, StringComparison.OrdinalIgnoreCase))
					{
						textoObj.Text = "SGLinear - Sistema de Administração Comercial - Exemplo Software";
						textoObj.ApplyFont(newFont);
						break;
					}
				}
			}
		}
		/// <summary>
		/// Main emission routine. It resolves the .rpt path, loads the file, and queues the
		/// standard header formulas. It then prepares tables, connections, formulas, selection and
		/// sorting, and finally prints, queues, previews, or only sets ReportSource. The result is
		/// an empty string on every path, so outcomes show only through side effects and the model.
		/// </summary>
		public string ShowParametros(string nomeRelatorio_, string tituloRelatorio_, string filiais_, string selecaoRelatorio_ = "", bool validaSeExisteRegistro = true, object telaExibeAguarde = null, int width_inch = -1, int heigth_inch = -1, bool droparTabelasTemporarias = true, bool exibeAguarde = false)
		{
			string customizado = "Não";
			// Default folder is the configured report path plus "cr2008\". A non-empty
			// LocalArquivoRelatorio in the model overrides it, and the chosen folder is written
			// back so that later messages and direct printing use the same folder.
			string pastaRelatorio = Path.Combine(Repositorio.CaminhoRel, "cr2008\\");
			// A model is built from the arguments only when none is stored. An existing model
			// keeps its own settings, while the arguments still feed the header formulas below.
			if (CrystalReportController._modeloCrystal == null)
			{
				CrystalReportController._modeloCrystal = new mCrystalObject
				{
					NomeRelatorio = nomeRelatorio_,
					TituloRelatorio = tituloRelatorio_,
					Filiais = filiais_,
					SelecaoRelatorio = selecaoRelatorio_,
					VersaoSistema = Repositorio.VersaoSistema,
					DroparTabelasTempAposEmissao = droparTabelasTemporarias
				};
			}
			if (!string.IsNullOrEmpty(CrystalReportController._modeloCrystal.LocalArquivoRelatorio))
			{
				pastaRelatorio = CrystalReportController._modeloCrystal.LocalArquivoRelatorio;
			}
			CrystalReportController._modeloCrystal.LocalArquivoRelatorio = pastaRelatorio;
			StringBuilder arquivoRpt = new StringBuilder(Path.Combine(pastaRelatorio, nomeRelatorio_));
			// The ".rpt" extension is appended only when missing, compared case-insensitively:
			// "vendas" becomes "vendas.rpt", and "vendas.RPT" is kept as is.
			if (!string.Equals(nomeRelatorio_.Substring(nomeRelatorio_.Length - 4), ".rpt", StringComparison.OrdinalIgnoreCase))
			{
				arquivoRpt.Append(".rpt");
			}
			string result;
			if (!File.Exists(arquivoRpt.ToString()))
			{
				PellaRexNet.Me.Library.MsgBox("Arquivo: " + nomeRelatorio_ + ".rpt não encontrado no diretório:\n" + pastaRelatorio + ".\nEntre em contato com suporte Técnico.", PellaRex.Net.Enums.TipoMensagem.Exclamacao, null, 0);
				result = string.Empty;
			}
			else
			{
				// Without a user DSN the report cannot be connected, so the routine stops before
				// loading.
				if (string.IsNullOrEmpty(PellaRexNet.Me.Library.DSNUsuario))
				{
					PellaRexNet.Me.Library.MsgBox("Não foi possível criar a conexão para o relatório. Entre em contato com suporte Técnico.", PellaRex.Net.Enums.TipoMensagem.Exclamacao, null, 0);
					result = string.Empty;
				}
				else
				{
					// The wait screen opens only when asked for and none is already running. Show
					// always passes false.
					if (exibeAguarde && !PellaRexNet.Me.Progress.EmExecucao())
					{
						PellaRexNet.Me.Progress.ShowAguarde(PellaRex.Net.Enums.TipoMensagemAguarde.preparandoExecutando, "Preparando impressão ...");
					}
					this.LoadReport(arquivoRpt.ToString());
					result = string.Empty;
					try
					{
						// Branch label for the xFilial formula: an empty value gives the login
						// company code, a comma list such as "1,3" gives "Várias", and any other
						// value passes through unchanged.
						string codFiliais = string.Empty;
						if (string.IsNullOrEmpty(filiais_))
						{
							codFiliais = Repositorio.CodigoEmpresaLogin.ToString();
						}
						else
						{
							if (PellaRexNet.Me.Library.ExisteTextoString(filiais_, ","))
							{
								codFiliais = "Várias";
							}
							else
							{
								codFiliais = filiais_;
							}
						}
						if (!string.IsNullOrEmpty(selecaoRelatorio_))
						{
							selecaoRelatorio_ = "Seleções: " + selecaoRelatorio_;
						}
						// Version label shown in the header: "11" when the document's major
						// version is 11, otherwise "2008".
						string versaoRelatorio = (this.cryRpt.ReportClientDocument.MajorVersion == 11) ? "11" : "2008";
						string nomeRel = nomeRelatorio_;
						if (!string.Equals(nomeRel.Substring(nomeRel.Length - 4), ".rpt", StringComparison.OrdinalIgnoreCase))
						{
							nomeRel = string.Format("{0}{1}", nomeRel, ".rpt");
						}
						// The report counts as customized only when importarel has a row for the
						// name with ".rpt", with single quotes doubled for the SQL literal, and
						// the report folder path contains "RelatoriosCustomizados".
						bool relatorioCustomizado = PellaRexNet.Me.Helper.RecuperaQuantidadeRegistroTabela("importarel", "rpt_nomerel = '" + nomeRel.Replace("'", "''") + "'", null) > 0L;
						if (relatorioCustomizado)
						{
							if (!PellaRexNet.Me.Library.ExisteTextoString(CrystalReportController._modeloCrystal.LocalArquivoRelatorio, "RelatoriosCustomizados"))
							{
								relatorioCustomizado = false;
							}
						}
						customizado = (relatorioCustomizado ? "Sim" : "Não");
						// This is a pipe-separated header. The preview window title gets the whole
						// text; xVelriVel gets it with the leading "title|" removed. For example,
						// title "Vendas" and system "X" give "X|Rel: ...|Usuário:
						// ...|...|Customizado: Não" for xVelriVel.
						StringBuilder cabecalho = new StringBuilder(tituloRelatorio_ + "|");
						cabecalho.Append(CrystalReportController._modeloCrystal.VersaoSistema + "|");
						cabecalho.Append("Rel: " + nomeRelatorio_.ToLower() + "|");
						cabecalho.Append("Usuário: " + Repositorio.SiglaUsuario + "|");
						cabecalho.Append(string.Format("Data/Hora imp.: {0:dd/MM/yy HH:mm:ss}|", DateTime.Now));
						cabecalho.Append("Versão rpt: " + versaoRelatorio + "|");
						cabecalho.Append("Customizado: " + customizado);
						string textoVelriVel = cabecalho.ToString();
						// With a null or empty title the pattern is just "|", so every separator
						// is removed from the xVelriVel text.
						textoVelriVel = textoVelriVel.Replace(string.Format("{0}|", tituloRelatorio_), "");
						textoVelriVel = textoVelriVel.Replace(string.Format("{0}|", "Versão rpt: " + versaoRelatorio + "|"), "");
						textoVelriVel = textoVelriVel.Replace(string.Format("{0}|", "Customizado: " + customizado), "");
						if (string.IsNullOrEmpty(tituloRelatorio_))
						{
							tituloRelatorio_ = string.Empty;
						}
						if (string.IsNullOrEmpty(selecaoRelatorio_))
						{
							selecaoRelatorio_ = string.Empty;
						}
						if (string.IsNullOrEmpty(codFiliais))
						{
							codFiliais = string.Empty;
						}
						// These formulas go to the static list after anything the caller queued.
						// Common formulas are applied in order, so these values overwrite caller
						// formulas of the same name. Repeated runs without Clear keep adding
						// entries, and the newest ones win.
						this.AddFormula("xTitulo", tituloRelatorio_.ToUpper(), null);
						this.AddFormula("xSelecao", selecaoRelatorio_, null);
						this.AddFormula("xFilial", codFiliais, null);
						this.AddFormula("xVelriVel", textoVelriVel, null);
						this.AddFormula("xRazao", this.RecuperaFormulaNomeEmpresa(codFiliais), null);
						this.AddFormula("xRodapePagina", "SGLinear - Sistema de Administração Comercial - Exemplo Software", null);
						this.AjustaTextoFixo();
						if (!this.cryRpt.IsLoaded)
						{
							throw new Exception("Não foi possível gerar o relatório solicitado. Entre em contato com suporte Técnico.");
						}
						// Missing temporary tables are created before the first Refresh.
						// Connections, formulas, selection and sort are then set for the main
						// report and the subreports. The second Refresh makes the row check below
						// read data under those settings.
						this.VerificaTabelaTemporaria(this.cryRpt);
						this.cryRpt.Refresh();
						this.cryRpt.ReportOptions.EnableUseIndexForSpeed = true;
						this.SetarConexaoRelatorioPrincipal();
						this.SetarConexaoSubRelatorios();
						this.cryRpt.Refresh();
						// A null Rows collection is treated as having data. With zero rows nothing
						// is printed, queued or previewed, and the message appears only when
						// validaSeExisteRegistro is set. The finally block still drops the
						// temporary tables.
						if (this.cryRpt.Rows != null && this.cryRpt.Rows.Count == 0)
						{
							if (validaSeExisteRegistro)
							{
								PellaRexNet.Me.Progress.Finaliza();
								PellaRexNet.Me.Library.MsgBox("Não foram encontradas informações para a opção de filtro informada.", PellaRex.Net.Enums.TipoMensagem.Exclamacao, null, 0);
							}
							result = string.Empty;
						}
						else
						{
							PrinterSettings settings = new PrinterSettings();
							// Custom paper size is applied only when both dimensions differ from
							// -1. Inches are turned into hundredths, so 8 by 11 gives an 800 by
							// 1100 paper size with zero margins.
							if (width_inch != -1 && heigth_inch != -1)
							{
								decimal largura = decimal.Multiply((decimal)width_inch, 100M);
								decimal altura = decimal.Multiply((decimal)heigth_inch, 100M);
								PageSettings pagina = new PageSettings(settings)
								{
									PaperSize = new PaperSize("newsize", (int)largura, (int)altura),
									Margins = new Margins(0, 0, 0, 0)
								};
								this.cryRpt.PrintOptions.DissociatePageSizeAndPrinterPaperSize = true;
								this.cryRpt.PrintOptions.CopyFrom(settings, pagina);
							}
							// A printer named in the model sends one uncollated copy straight to
							// that printer. Start and end page 0 print every page, and no preview
							// opens.
							if (!string.IsNullOrEmpty(CrystalReportController._modeloCrystal.Impressora))
							{
								this.cryRpt.PrintOptions.PrinterName = CrystalReportController._modeloCrystal.Impressora;
								this.cryRpt.PrintToPrinter(1, false, 0, 0);
							}
							else
							{
								// ReportSource is set before queue printing, preview or export,
								// because the preview form and CriaArquivoExportacao both read the
								// document from the model.
								CrystalReportController._modeloCrystal.ReportSource = this.cryRpt;
								bool impressao = false;
								// The user's uselinearprint column enables the queue-printing
								// branch only when its value is 1. A missing row leaves it off.
								PellaRex.Net.Modelos.mLerNome usuarioLinearPrint = PellaRexNet.Me.Helper.LerNome("usuario", "uselinearprint", "N", string.Format("us_cod = {0}", Repositorio.CodigoUsuario), PellaRex.Net.Enums.BancoConexao.velrivel).FirstOrDefault<PellaRex.Net.Modelos.mLerNome>();
								if (usuarioLinearPrint != null)
								{
									impressao = (usuarioLinearPrint.Value == 1);
								}
								// Queue printing needs both the model's ImpressaoDireta flag and
								// the user flag. It also needs both the printer name and the host
								// configuration for this user; otherwise nothing is sent and no
								// preview opens.
								if (CrystalReportController._modeloCrystal.ImpressaoDireta && impressao)
								{
									string nomeImpressora = PellaRexNet.Me.Library.RecuperaConfiguracao<string>("PADRAOIMPRESSAO_PRINT", -1, true, Repositorio.CodigoUsuario);
									string ipImpressora = PellaRexNet.Me.Library.RecuperaConfiguracao<string>("PADRAOIMPRESSAO_HOST", -1, true, Repositorio.CodigoUsuario);
									string caminhoRpt = Path.Combine(CrystalReportController._modeloCrystal.LocalArquivoRelatorio, CrystalReportController._modeloCrystal.NomeRelatorio);
									if (!string.IsNullOrWhiteSpace(nomeImpressora) && !string.IsNullOrWhiteSpace(ipImpressora))
									{
										PellaRexNet.Me.Util.EnviarImpressaoLinearPrint(ipImpressora, nomeImpressora, caminhoRpt + ".rpt", 1);
									}
								}
								else
								{
									// Only the preview operation opens the viewer. File export
									// falls through with ReportSource set, so
									// CriaArquivoExportacao can run after Show returns.
									if (CrystalReportController._modeloCrystal.TipoOperacaoCrystal == PellaRex.Net.Enums.TipoOperacaoCrystalReport.visualizacao)
									{
										using (frmVisualizacao frmVisualizacao = new frmVisualizacao(CrystalReportController._modeloCrystal))
										{
											// The window title gets the full header, including the
											// title, version label and customized flag, which the
											// xVelriVel text leaves out.
											frmVisualizacao.Text = cabecalho.ToString();
											PellaRexNet.Me.Progress.Finaliza();
											frmVisualizacao.ShowDialog();
											frmVisualizacao.Focus();
										}
									}
								}
							}
						}
					}
					catch (Exception ex)
					{
						// Context text for the error message. The two HResult values and any
						// export-mode failure are rethrown so that export callers see the error.
						// Everything else goes to TrataErro.
						PellaRexNet.Me.Progress.Finaliza();
						StringBuilder mensagem = new StringBuilder("\nRelatório: " + CrystalReportController._modeloCrystal.NomeRelatorio);
						mensagem.Append("\nCaminho relatório: " + CrystalReportController._modeloCrystal.LocalArquivoRelatorio);
						mensagem.Append("\nCustomizado: " + customizado);
						if (CrystalReportController._modeloCrystal.TelaExibeAguarde != null)
						{
							mensagem.Append("\nLocal/Form chamada: " + CrystalReportController._modeloCrystal.TelaExibeAguarde.Name);
						}
						int hResult = ex.HResult;
						if (hResult == -2146233088 || hResult == -2146232832)
						{
							throw;
						}
						if (CrystalReportController._modeloCrystal.TipoOperacaoCrystal == PellaRex.Net.Enums.TipoOperacaoCrystalReport.exportacaoArquivo)
						{
							throw;
						}
						PellaRexNet.Me.Library.TrataErro(ex, MethodBase.GetCurrentMethod(), mensagem.ToString(), true, true, null);
					}
					finally
					{
						// Runs after any error and, for previews, only once the modal dialog has
						// closed.
						this.DroparTabelaTemporaria();
						PellaRexNet.Me.Progress.Finaliza();
					}
				}
			}
			return result;
		}
		/// <summary>
		/// Drops each temporary table listed by AddTabelaTemporaria over one connection, but only
		/// when the stored model asks for it. The list is not cleared here, and the "if exists"
		/// clause lets repeated calls run after the tables are gone.
		/// </summary>
		public void DroparTabelaTemporaria()
		{
			if (CrystalReportController._modeloCrystal != null)
			{
				if (CrystalReportController._modeloCrystal.DroparTabelasTempAposEmissao)
				{
					if (!(this.ListaTabelasTemporarias == null || this.ListaTabelasTemporarias.Count == 0))
					{
						using (IDbConnection cn = PellaRexNet.Me.Helper.InstanciaConexao(PellaRex.Net.Enums.BancoConexao.velrivel, PellaRex.Net.Enums.Aplicacao.Null))
						{
							foreach (PellaRex.Net.Modelos.mCrystal item in this.ListaTabelasTemporarias)
							{
								PellaRexNet.Me.Helper.ExecutaInstrucaoSQL("drop table if exists " + item.NomeTabelaTemp, cn, true, false, false, -1);
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Ensures every table of the given report exists in the database before it is refreshed. A
		/// name ending in "_1" is skipped when its base table exists; otherwise the base name is
		/// used. A registered alias then swaps the original name for the temporary one. A table
		/// still missing is created from this report table's fields. Errors are shown with the
		/// table and field names.
		/// </summary>
		private void VerificaTabelaTemporaria(ReportDocument report)
		{
			if (report != null)
			{
				string nomeTabela = null;
				string nomeCampo = null;
				PellaRex.Net.Enums.TipoDadoTemp dado = PellaRex.Net.Enums.TipoDadoTemp.varchar_;
				try
				{
					foreach (Table table in report.Database.Tables)
					{
						nomeTabela = table.Name;
						if (table.Name.Substring(nomeTabela.Length - 2) == "_1")
						{
							if (PellaRexNet.Me.Helper.ExisteTabela(table.Name.Substring(0, nomeTabela.Length - 2), PellaRex.Net.Enums.BancoConexao.velrivel))
							{
								continue;
							}
							nomeTabela = table.Name.Substring(0, nomeTabela.Length - 2);
						}
						// Example: after AddTabelaTemporaria("tmp_vendas_7","vendas"), the report
						// table "vendas" is checked and, if needed, created as "tmp_vendas_7".
						PellaRex.Net.Modelos.mCrystal aliasTabelaTemporaria = (from p in this.ListaTabelasTemporarias
						where string.Equals(p.NomeTabelaOriginal, nomeTabela, StringComparison.OrdinalIgnoreCase)
						select p).FirstOrDefault<PellaRex.Net.Modelos.mCrystal>();
						if (aliasTabelaTemporaria != null)
						{
							nomeTabela = aliasTabelaTemporaria.NomeTabelaTemp;
						}
						if (!PellaRexNet.Me.Helper.ExisteTabela(nomeTabela, PellaRex.Net.Enums.BancoConexao.velrivel))
						{
							// Each report field becomes a column of the mapped type. The table is
							// created only after every field has been added, from this table's fields alone.
							PellaRexNet.Me.Tables.Clear();
							for (int i = 0; i < table.Fields.Count; i++)
							{
								nomeCampo = table.Fields[i].Name;
								// Type mapping: the integer and Number kinds become int_, Currency
								// becomes decimal_, Boolean becomes bool_, and the date and time
								// kinds become datetime_. Every other kind stays varchar_. Each
								// column is added with size 1 and no index.
								dado = PellaRex.Net.Enums.TipoDadoTemp.varchar_;
								switch (table.Fields[i].ValueType)
								{
								case FieldValueType.Int8sField:
								case FieldValueType.Int8uField:
								case FieldValueType.Int16sField:
								case FieldValueType.Int16uField:
								case FieldValueType.Int32sField:
								case FieldValueType.Int32uField:
								case FieldValueType.NumberField:
									dado = PellaRex.Net.Enums.TipoDadoTemp.int_;
									break;
								case FieldValueType.CurrencyField:
									dado = PellaRex.Net.Enums.TipoDadoTemp.decimal_;
									break;
								case FieldValueType.BooleanField:
									dado = PellaRex.Net.Enums.TipoDadoTemp.bool_;
									break;
								case FieldValueType.DateField:
								case FieldValueType.TimeField:
								case FieldValueType.DateTimeField:
									dado = PellaRex.Net.Enums.TipoDadoTemp.datetime_;
									break;
								}
								PellaRexNet.Me.Tables.CreateAdd(table.Fields[i].Name, dado, 1M, PellaRex.Net.Enums.TipoIndice.nenhum_);
							}
							PellaRexNet.Me.Tables.CreateFinaliza(nomeTabela);
						}
						aliasTabelaTemporaria = null;
					}
				}
				catch (Exception ex)
				{
					StringBuilder mensagem = new StringBuilder("\nRelatório: " + CrystalReportController._modeloCrystal.NomeRelatorio);
					mensagem.Append("\nLocal: " + CrystalReportController._modeloCrystal.LocalArquivoRelatorio);
					mensagem.Append("\nTabela: " + nomeTabela);
					mensagem.Append("\nNome Campo: " + nomeCampo);
					PellaRexNetExeption.ShowException(ex, MethodBase.GetCurrentMethod(), mensagem.ToString(), true, false);
				}
			}
		}
		/// <summary>
		/// Binds report tables in one of two modes. With no DataTables queued, every table gets the
		/// shared connection, and a registered alias retargets its Location and TableName to the
		/// temporary table. With DataTables queued, tables are matched by name and fed with
		/// SetDataSource; unmatched tables are left as they are. Errors are shown, not thrown.
		/// </summary>
		private void AplicarLogOnInfo(ReportDocument report)
		{
			string nomeTabela = string.Empty;
			if (report != null)
			{
				try
				{
					ConnectionInfo connectionInfo = this.DadosConexao();
					if (this.ListaDataTable.Count == 0)
					{
						foreach (Table table in report.Database.Tables)
						{
							nomeTabela = table.Name;
							table.LogOnInfo.ConnectionInfo.AllowCustomConnection = true;
							PellaRex.Net.Modelos.mCrystal aliasTabelaTemporaria = (from p in this.ListaTabelasTemporarias
							where string.Equals(p.NomeTabelaOriginal, table.Name, StringComparison.OrdinalIgnoreCase)
							select p).FirstOrDefault<PellaRex.Net.Modelos.mCrystal>();
							if (aliasTabelaTemporaria != null)
							{
								// Example: with the alias ("tmp_vendas_7","vendas"), the report
								// table "vendas" reads from "tmp_vendas_7" on the same connection.
								table.Location = aliasTabelaTemporaria.NomeTabelaTemp;
								table.LogOnInfo.TableName = aliasTabelaTemporaria.NomeTabelaTemp;
							}
							table.LogOnInfo.ConnectionInfo = connectionInfo;
							table.ApplyLogOnInfo(table.LogOnInfo);
						}
					}
					else
					{
						// In DataTable mode no database logon or alias is applied to these tables,
						// and the table name in the error text stays empty.
						foreach (Table table in report.Database.Tables)
						{
							PellaRex.Net.Modelos.mCrystal aliasTabelaTemporaria = (from p in this.ListaDataTable
							where string.Equals(p.NomeTabelaOriginal, table.Name, StringComparison.InvariantCultureIgnoreCase)
							select p).FirstOrDefault<PellaRex.Net.Modelos.mCrystal>();
							if (aliasTabelaTemporaria != null)
							{
								table.SetDataSource(aliasTabelaTemporaria.ObjetoDataTable);
							}
						}
					}
				}
				catch (Exception ex)
				{
					StringBuilder mensagem = new StringBuilder("\nRelatório: " + CrystalReportController._modeloCrystal.NomeRelatorio);
					mensagem.Append("\nLocal: " + CrystalReportController._modeloCrystal.LocalArquivoRelatorio);
					mensagem.Append("\nTabela: " + nomeTabela);
					PellaRexNetExeption.ShowException(ex, MethodBase.GetCurrentMethod(), mensagem.ToString(), true, false);
				}
			}
		}
		/// <summary>
		/// Order for the main report: credentials, table binding, formulas, then the first
		/// selection formula whose subreport name is exactly the empty string, and finally the
		/// sort.
		/// </summary>
		private void SetarConexaoRelatorioPrincipal()
		{
			this.SetLogon(this.cryRpt);
			this.AplicarLogOnInfo(this.cryRpt);
			this.SetarFormulas(this.cryRpt);
			PellaRex.Net.Modelos.mCrystal selectionItem = (from p in this.ListaRecordSelectionFormula
			where p.NomeSubRelatorio == string.Empty
			select p).FirstOrDefault<PellaRex.Net.Modelos.mCrystal>();
			if (selectionItem != null)
			{
				this.cryRpt.RecordSelectionFormula = selectionItem.FormulaValue;
			}
			this.SetarOrdenacao(this.cryRpt);
		}
		/// <summary>
		/// Loads the file in a throwaway document and returns its Crystal major version. A missing
		/// file or load failure returns -1 after showing an error. One HResult, taken from the
		/// inner exception when there is one, returns 8 with no message. Another HResult adds a
		/// note that the file matches no supported Crystal version.
		/// </summary>
		public int VersaoRelatorio(string relatorio)
		{
			int versao = 0;
			FileInfo fi = new FileInfo(relatorio);
			try
			{
				if (!fi.Exists)
				{
					throw new PellaRexNetExeption("Arquivo de relatório não encontrado no caminho: " + relatorio + ", verifique");
				}
				using (ReportDocument rpt = new ReportDocument())
				{
					rpt.Load(relatorio);
					versao = rpt.ReportClientDocument.MajorVersion;
				}
			}
			catch (Exception ex)
			{
				versao = -1;
				StringBuilder mensagem = new StringBuilder();
				int hResult = (ex.InnerException ?? ex).HResult;
				if (hResult != -2147483123)
				{
					if (hResult == -2147467259)
					{
						return 8;
					}
				}
				else
				{
					mensagem.Append("O arquivo de relatório: " + fi.Name + " não pertence a nenhuma das versões do Crystal Report utilizadas, verique com o suporte técnico a substitituição/conversão do mesmo.");
				}
				mensagem.Append("\nArquivo: " + fi.Name);
				mensagem.Append("\nLocal: " + fi.Directory.FullName);
				PellaRexNetExeption.ShowException(ex, MethodBase.GetCurrentMethod(), mensagem.ToString(), true, false);
			}
			return versao;
		}
		/// <summary>
		/// Needs the report to define at least one sort field already, because only slot 0 is
		/// overwritten and none is added. The break leaves only the field loop, so later tables and
		/// later queued items can still overwrite it, and the last match wins.
		/// </summary>
		private void SetarOrdenacao(ReportDocument report)
		{
			if (report != null)
			{
				if (this.ListaOrdenaRelatorio.Count != 0)
				{
					try
					{
						foreach (PellaRex.Net.Modelos.mCrystal itemOrdenacao in this.ListaOrdenaRelatorio)
						{
							for (int i = 0; i < report.Database.Tables.Count; i++)
							{
								for (int j = 0; j < report.Database.Tables[i].Fields.Count; j++)
								{
									if (string.Equals(report.Database.Tables[i].Fields[j].Name, itemOrdenacao.NomeCampoOrdenacao, StringComparison.OrdinalIgnoreCase))
									{
										DatabaseFieldDefinition caminhoOrdenacao = report.Database.Tables[i].Fields[j];
										report.DataDefinition.SortFields[0].Field = caminhoOrdenacao;
										report.DataDefinition.SortFields[0].SortDirection = itemOrdenacao.Ordenacao;
										break;
									}
								}
							}
						}
					}
					catch
					{
						throw;
					}
				}
			}
		}
		/// <summary>
		/// Opens each subreport by name and applies the same sequence as the main report. The
		/// selection formula here is matched by subreport name. Errors are shown and stop the loop,
		/// and they do not reach the caller.
		/// </summary>
		private void SetarConexaoSubRelatorios()
		{
			try
			{
				for (int i = 0; i < this.cryRpt.Subreports.Count; i++)
				{
					ReportDocument cr = this.cryRpt.OpenSubreport(this.cryRpt.Subreports[i].Name);
					if (cr != null)
					{
						this.SetLogon(cr);
						this.AplicarLogOnInfo(cr);
						this.SetarFormulas(cr);
						this.SetarSelectionFormula(cr);
						this.SetarOrdenacao(cr);
					}
				}
			}
			catch (Exception ex)
			{
				PellaRexNetExeption.ShowException(ex, MethodBase.GetCurrentMethod(), null, true, false);
			}
		}
		/// <summary>
		/// Normalizes a report name for comparison by lowercasing it and removing ".rpt":
		/// "Cabecalho.RPT" gives "cabecalho", and null gives an empty string.
		/// </summary>
		private string RecuperaNomeReplace(string texto)
		{
			string result;
			if (texto == null)
			{
				result = string.Empty;
			}
			else
			{
				result = texto.ToLower().Replace(".rpt", "").ToLower();
			}
			return result;
		}
		/// <summary>
		/// Uses only selection entries with a non-blank subreport name. The first entry whose
		/// normalized name equals this report's name sets the record selection formula.
		/// </summary>
		private void SetarSelectionFormula(ReportDocument report)
		{
			if (report != null)
			{
				if (this.ListaRecordSelectionFormula.Count != 0)
				{
					try
					{
						foreach (PellaRex.Net.Modelos.mCrystal formula in from p in this.ListaRecordSelectionFormula
						where !string.IsNullOrWhiteSpace(p.NomeSubRelatorio)
						select p)
						{
							if (string.Equals(this.RecuperaNomeReplace(formula.NomeSubRelatorio), this.RecuperaNomeReplace(report.Name), StringComparison.OrdinalIgnoreCase))
							{
								report.RecordSelectionFormula = formula.FormulaValue;
								break;
							}
						}
					}
					catch
					{
						throw;
					}
				}
			}
		}
		private string RecuperaNomeFormula(string formula)
		{
			formula = formula.Replace("{", "");
			formula = formula.Replace("}", "");
			formula = formula.Replace("@", "");
			return formula;
		}
		/// <summary>
		/// Finds the report formula field with the queued name, ignoring case, and writes the value
		/// as Crystal formula text shaped by the field's type. A name with no matching field
		/// changes nothing. Errors are shown with the name, value and type.
		/// </summary>
		private void SetarFormula(ReportDocument report, PellaRex.Net.Modelos.mCrystal item)
		{
			string nomeFormula = null;
			object valorFormula = null;
			FieldValueType tipo = FieldValueType.StringField;
			string valor = null;
			try
			{
				string nome = this.RecuperaNomeFormula(item.FormulaName);
				foreach (FormulaFieldDefinition formulaField in report.DataDefinition.FormulaFields)
				{
					if (string.Equals(nome, formulaField.Name, StringComparison.OrdinalIgnoreCase))
					{
						nomeFormula = nome;
						valorFormula = item.FormulaValue;
						tipo = report.DataDefinition.FormulaFields[formulaField.Name].ValueType;
						// For integer-typed fields an empty value becomes "0". A value with "." or
						// "," is switched to the currency path, so "12,5" is written as "12.5"
						// instead of going through Convert.ToInt64.
						bool tipoInteiro = tipo == FieldValueType.Int8sField || tipo == FieldValueType.Int8uField || tipo == FieldValueType.Int16sField || tipo == FieldValueType.Int16uField || tipo == FieldValueType.Int32sField || tipo == FieldValueType.Int32uField || tipo == FieldValueType.NumberField;
						if (tipoInteiro)
						{
							valor = Convert.ToString(item.FormulaValue);
							if (string.IsNullOrEmpty(valor))
							{
								valor = "0";
							}
							if (valor.Contains(".") || valor.Contains(","))
							{
								tipo = FieldValueType.CurrencyField;
							}
						}
						switch (tipo)
						{
						case FieldValueType.Int8sField:
						case FieldValueType.Int8uField:
						case FieldValueType.Int16sField:
						case FieldValueType.Int16uField:
						case FieldValueType.Int32sField:
						case FieldValueType.Int32uField:
						case FieldValueType.NumberField:
						{
							// The value is parsed as Int64 and written back as text: "42" stays
							// "42", and "0" is used for an empty value.
							string valorInteiro = Convert.ToString(Convert.ToInt64(valor));
							if (string.IsNullOrEmpty(valorInteiro))
							{
								valorInteiro = "0";
							}
							report.DataDefinition.FormulaFields[formulaField.Name].Text = valorInteiro;
							break;
						}
						case FieldValueType.CurrencyField:
						{
							valor = Convert.ToString(item.FormulaValue);
							if (string.IsNullOrEmpty(valor))
							{
								valor = "0";
							}
							string valorDecimal = valor;
							if (valorDecimal.Contains(","))
							{
								valorDecimal = valorDecimal.Replace(",", ".");
							}
							report.DataDefinition.FormulaFields[formulaField.Name].Text = valorDecimal;
							break;
						}
						case FieldValueType.BooleanField:
						{
							// A bool value is written as its text. For any other value, empty or
							// "0" becomes "false", "1" becomes "true", and other text passes
							// through.
							valor = Convert.ToString(item.FormulaValue);
							if (!(item.FormulaValue is bool))
							{
								if (string.IsNullOrEmpty(valor) || valor == "0")
								{
									valor = "false";
								}
								if (valor == "1")
								{
									valor = "true";
								}
							}
							report.DataDefinition.FormulaFields[formulaField.Name].Text = valor;
							break;
						}
						case FieldValueType.DateField:
						case FieldValueType.TimeField:
						case FieldValueType.DateTimeField:
							// Dates are written through string.Format with no format string, so
							// the text follows the value's default form under the current culture.
							report.DataDefinition.FormulaFields[formulaField.Name].Text = string.Format("{0}", item.FormulaValue);
							break;
						// Text values are trimmed and lose one leading and one trailing single
						// quote. A result starting with "{" is written as is, treated as a formula
						// reference; anything else is wrapped in single quotes. So "abc" and
						// "'abc'" both become "'abc'", "{t.campo}" stays, and null becomes "''".
						default:
						{
							string valorTexto = string.Empty;
							string novoValor;
							bool usaValorDireto = false;
							if (item.FormulaValue != null)
							{
								valorTexto = Convert.ToString(item.FormulaValue);
								valorTexto = valorTexto.Trim();
								if (!string.IsNullOrEmpty(valorTexto))
								{
									if (valorTexto.Substring(0, 1) == "'")
									{
										valorTexto = valorTexto.Remove(0, 1);
									}
									if (valorTexto.Substring(valorTexto.Length - 1) == "'")
									{
										valorTexto = valorTexto.Remove(valorTexto.Length - 1, 1);
									}
									if (!string.IsNullOrEmpty(valorTexto) && valorTexto.Length >= 1 && string.Equals(valorTexto.Substring(0, 1), "{"))
									{
										usaValorDireto = true;
									}
								}
							}
							if (usaValorDireto)
							{
								novoValor = valorTexto ?? "";
							}
							else
							{
								novoValor = "'" + valorTexto + "'";
							}
							report.DataDefinition.FormulaFields[formulaField.Name].Text = novoValor ?? "";
							break;
						}
						}
						break;
					}
				}
			}
			catch (Exception ex)
			{
				StringBuilder mensagem = new StringBuilder("\nRelatório: " + CrystalReportController._modeloCrystal.NomeRelatorio);
				mensagem.Append("\nLocal: " + CrystalReportController._modeloCrystal.LocalArquivoRelatorio);
				mensagem.Append("\nNome da Fórmula: " + nomeFormula);
				mensagem.Append(string.Format("\nValor da Fórmula: {0}", valorFormula));
				mensagem.Append("\nTipo Fórmula Crystal: " + tipo.ToString());
				PellaRexNetExeption.ShowException(ex, MethodBase.GetCurrentMethod(), mensagem.ToString(), true, false);
			}
		}
		/// <summary>
		/// Header subreports, named cabecalho, cabecalhoctb, cabecalhomapa, cabecalhogrupo or
		/// cabecalhopaisagem, get only the formulas queued for their own name. Every other report
		/// gets all formulas without a subreport name, so the standard formulas from ShowParametros
		/// never reach the header subreports. Within each set, non-common formulas come first.
		/// </summary>
		private void SetarFormulas(ReportDocument report)
		{
			if (report != null)
			{
				if (report.DataDefinition != null)
				{
					if (!(this.ListaFormulas == null || this.ListaFormulas.Count == 0))
					{
						try
						{
							List<PellaRex.Net.Modelos.mCrystal> itemFormulaRel = null;
							switch (this.RecuperaNomeReplace(report.Name))
							{
							case "cabecalho":
							case "cabecalhoctb":
							case "cabecalhomapa":
							case "cabecalhogrupo":
							case "cabecalhopaisagem":
								itemFormulaRel = (from p in this.ListaFormulas
								where !string.IsNullOrEmpty(p.NomeSubRelatorio) && !string.IsNullOrEmpty(p.FormulaName)
								select p).OrderBy((PellaRex.Net.Modelos.mCrystal o) => o.FormulaComum).ToList<PellaRex.Net.Modelos.mCrystal>();
								if (itemFormulaRel != null)
								{
									foreach (PellaRex.Net.Modelos.mCrystal item in itemFormulaRel)
									{
										if (string.Equals(this.RecuperaNomeReplace(item.NomeSubRelatorio), this.RecuperaNomeReplace(report.Name), StringComparison.OrdinalIgnoreCase))
										{
											this.SetarFormula(report, item);
										}
									}
								}
								itemFormulaRel = null;
								return;
							}
							itemFormulaRel = (from p in this.ListaFormulas
							where string.IsNullOrEmpty(p.NomeSubRelatorio) && !string.IsNullOrEmpty(p.FormulaName)
							select p).OrderBy((PellaRex.Net.Modelos.mCrystal o) => o.FormulaComum).ToList<PellaRex.Net.Modelos.mCrystal>();
							if (itemFormulaRel != null)
							{
								foreach (PellaRex.Net.Modelos.mCrystal item2 in itemFormulaRel)
								{
									this.SetarFormula(report, item2);
								}
							}
							itemFormulaRel = null;
						}
						catch (Exception ex)
						{
							PellaRexNetExeption.ShowException(ex, MethodBase.GetCurrentMethod(), null, true, false);
						}
					}
				}
			}
		}
		/// <summary>
		/// Builds a new connection object on each call. The server is the DSN name, the database is
		/// the configured one, and the user and password come from the application keys for the
		/// Crystal application.
		/// </summary>
		private ConnectionInfo DadosConexao()
		{
			PellaRex.Net.Modelos.mGlobal app = PellaRex.Net.ClassesInternas.InternalLinearSeguranca.RecuperaKeysApp(PellaRex.Net.Enums.Aplicacao.Crystal);
			return new ConnectionInfo
			{
				ServerName = PellaRexNet.Me.Library.RecuperaNomeDsn,
				DatabaseName = Repositorio.NomeBanco,
				UserID = app.Usuario,
				Password = app.Senha,
				AllowCustomConnection = true
			};
		}
		/// <summary>
		/// Only suppresses finalization; the report document itself is released in DisposeRpt.
		/// </summary>
		private void Dispose()
		{
			GC.SuppressFinalize(this);
		}
		/// <summary>
		/// Temporary tables are dropped first, because DroparTabelaTemporaria needs the model that
		/// is cleared on the next line. It then resets the shared lists and releases this
		/// instance's document.
		/// </summary>
		public void Clear()
		{
			this.DroparTabelaTemporaria();
			CrystalReportController._modeloCrystal = null;
			this.ListaFormulas = null;
			this.ListaTabelasTemporarias = null;
			this.ListaRecordSelectionFormula = null;
			this.ListaOrdenaRelatorio = null;
			this.ListaDataTable = null;
			this.DisposeRpt();
		}
		/// <summary>
		/// Closes and disposes the loaded document. Nulling the field makes the cryRpt getter build
		/// a new one on the next use.
		/// </summary>
		private void DisposeRpt()
		{
			if (this._cryRpt != null)
			{
				this._cryRpt.Close();
				this._cryRpt.Dispose();
			}
			this._cryRpt = null;
			this.Dispose();
		}
		/// <summary>
		/// Deletes every .tmp file under the application folder and its subfolders. Any error stops
		/// the loop silently and leaves the remaining files.
		/// </summary>
		public void ExcluirArquivosTemporarios()
		{
			if (Directory.Exists(Repositorio.AppPath))
			{
				try
				{
					foreach (string filename in Directory.EnumerateFiles(Repositorio.AppPath, "*.tmp", SearchOption.AllDirectories))
					{
						File.Delete(filename);
					}
				}
				catch
				{
				}
			}
		}
		/// <summary>
		/// Joins the model's folder, adjusted by AjustaPath, with its report name and exports
		/// through ExportParametros using the model's format and target.
		/// </summary>
		public string Export(mCrystalObject modelo)
		{
			string nomeRelatorio = PellaRexNet.Me.Library.AjustaPath(modelo.LocalArquivoRelatorio) + modelo.NomeRelatorio;
			return this.ExportParametros(nomeRelatorio, modelo.TipoExportacao, modelo.LocalExportacaoArquivo);
		}
		private void ms(string msg)
		{
			MessageBox.Show(msg);
		}
		/// <summary>
		/// Loads and exports a report without the preview flow: no header formulas, no row check
		/// and no printing. Queued lists still apply. An empty or missing path throws before the
		/// try block. Other errors are shown, and the built path, which may be empty, is still
		/// returned. Temporary tables are dropped in every case.
		/// </summary>
		public string ExportParametros(string caminhoRpt, CrystalReportController.EnuTipoExportacao formato, string localGeracaoArquivo = null)
		{
			StringBuilder arquivo = new StringBuilder();
			if (string.IsNullOrEmpty(caminhoRpt))
			{
				throw new PellaRexNetExeption("Informe o caminho do arquivo .rpt");
			}
			// The extension is normalized by stripping any ".rpt" and adding it back, so "rel.RPT"
			// and "rel" both become "rel.rpt".
			if (string.Equals(caminhoRpt.Substring(caminhoRpt.Length - 4), ".rpt", StringComparison.OrdinalIgnoreCase))
			{
				caminhoRpt = caminhoRpt.Substring(0, caminhoRpt.Length - 4);
			}
			string arquivoRpt = string.Format("{0}.rpt", caminhoRpt);
			if (!File.Exists(arquivoRpt))
			{
				throw new PellaRexNetExeption("Arquivo: " + arquivoRpt + " não encontrado. Entre em contato com suporte técnico.");
			}
			// A model is created only when none is stored, with the row check turned off. An
			// existing model is reused as it is.
			if (CrystalReportController._modeloCrystal == null)
			{
				CrystalReportController._modeloCrystal = new mCrystalObject
				{
					NomeRelatorio = arquivoRpt,
					ValidaSeExisteRegistro = false
				};
			}
			try
			{
				string path = string.Empty;
				string arq = string.Empty;
				if (!string.IsNullOrEmpty(localGeracaoArquivo))
				{
					// Target naming follows the same rules as CriaArquivoExportacao, with a
					// trailing-backslash folder, a marker-stripped file name, or a random temp
					// name.
					string caminho = localGeracaoArquivo;
					if (!caminho.EndsWith("\\"))
					{
						caminho = string.Format("{0}{1}", caminho, ".╗");
					}
					arq = Path.GetFileName(caminho.Replace(".╗", ""));
					path = PellaRexNet.Me.Library.AjustaPath(Path.GetDirectoryName(caminho));
				}
				else
				{
					path = Path.GetTempPath();
					arq = Path.GetRandomFileName().Replace(".", "");
				}
				if (!Directory.Exists(path))
				{
					Directory.CreateDirectory(path);
				}
				this.cryRpt.Load(arquivoRpt);
				if (!this.cryRpt.IsLoaded)
				{
					throw new PellaRexNetExeption("Não foi possível gerar o relatório solicitado. Entre em contato com suporte Técnico.");
				}
				this.VerificaTabelaTemporaria(this.cryRpt);
				this.cryRpt.Refresh();
				this.SetarConexaoRelatorioPrincipal();
				this.SetarConexaoSubRelatorios();
				this.cryRpt.Refresh();
				arquivo.Append(Path.Combine(path, arq));
				switch (formato)
				{
				case CrystalReportController.EnuTipoExportacao.enuXML:
				{
					if (arq.Length < 4 && !string.Equals(arq, ".xml", StringComparison.OrdinalIgnoreCase))
					{
						arq = "XMLArquivoExportacao";
					}
					if (!string.Equals(arq.Substring(arq.Length - 4), ".xml", StringComparison.OrdinalIgnoreCase))
					{
						arquivo.Append(".xml");
					}
					break;
				}
				case CrystalReportController.EnuTipoExportacao.enuXLS:
				{
					if (arq.Length < 4 && !string.Equals(arq, ".xls", StringComparison.OrdinalIgnoreCase))
					{
						arq = "XLSArquivoExportacao";
					}
					if (!string.Equals(arq.Substring(arq.Length - 4), ".xls", StringComparison.OrdinalIgnoreCase))
					{
						arquivo.Append(".xls");
					}
					break;
				}
				case CrystalReportController.EnuTipoExportacao.enuHTML:
				case CrystalReportController.EnuTipoExportacao.enuEMAIL:
				{
					if (arq.Length < 5 && !string.Equals(arq, ".html", StringComparison.OrdinalIgnoreCase))
					{
						arq = "HTMLArquivoExportacao";
					}
					if (!string.Equals(arq.Substring(arq.Length - 5), ".html", StringComparison.OrdinalIgnoreCase))
					{
						arquivo.Append(".html");
					}
					break;
				}
				case CrystalReportController.EnuTipoExportacao.enuTXT:
				{
					if (arq.Length < 4 && !string.Equals(arq, ".txt", StringComparison.OrdinalIgnoreCase))
					{
						arq = "TXTArquivoExportacao";
					}
					if (!string.Equals(arq.Substring(arq.Length - 4), ".txt", StringComparison.OrdinalIgnoreCase))
					{
						arquivo.Append(".txt");
					}
					break;
				}
				case CrystalReportController.EnuTipoExportacao.enuRTF:
				{
					if (arq.Length < 4 && !string.Equals(arq, ".rtf", StringComparison.OrdinalIgnoreCase))
					{
						arq = "RTFArquivoExportacao";
					}
					if (!string.Equals(arq.Substring(arq.Length - 4), ".rtf", StringComparison.OrdinalIgnoreCase))
					{
						arquivo.Append(".rtf");
					}
					break;
				}
				case CrystalReportController.EnuTipoExportacao.enuCSV:
				{
					if (arq.Length < 4 && !string.Equals(arq, ".csv", StringComparison.OrdinalIgnoreCase))
					{
						arq = "CSVArquivoExportacao";
					}
					if (!string.Equals(arq.Substring(arq.Length - 4), ".csv", StringComparison.OrdinalIgnoreCase))
					{
						arquivo.Append(".csv");
					}
					break;
				}
				case CrystalReportController.EnuTipoExportacao.enuDOC:
				{
					if (arq.Length < 4 && !string.Equals(arq, ".doc", StringComparison.OrdinalIgnoreCase))
					{
						arq = "DOCArquivoExportacao";
					}
					if (!string.Equals(arq.Substring(arq.Length - 4), ".doc", StringComparison.OrdinalIgnoreCase))
					{
						arquivo.Append(".doc");
					}
					break;
				}
				default:
				{
					if (arq.Length < 4 && !string.Equals(arq, ".pdf", StringComparison.OrdinalIgnoreCase))
					{
						arq = "PDFArquivoExportacao";
					}
					if (!string.Equals(arq.Substring(arq.Length - 4), ".pdf", StringComparison.OrdinalIgnoreCase))
					{
						arquivo.Append(".pdf");
					}
					break;
				}
				}
				// Any existing file at the target path is deleted before the export writes the new
				// one.
				if (File.Exists(arquivo.ToString()))
				{
					File.Delete(arquivo.ToString());
				}
				// ReportSource is set so that callers can reuse the loaded document through the
				// model.
				CrystalReportController._modeloCrystal.ReportSource = this.cryRpt;
				switch (formato)
				{
				case CrystalReportController.EnuTipoExportacao.enuXML:
					this.cryRpt.ExportToDisk(ExportFormatType.Xml, arquivo.ToString());
					break;
				case CrystalReportController.EnuTipoExportacao.enuXLS:
					this.cryRpt.ExportToDisk(ExportFormatType.Excel, arquivo.ToString());
					break;
				case CrystalReportController.EnuTipoExportacao.enuHTML:
				case CrystalReportController.EnuTipoExportacao.enuEMAIL:
					this.cryRpt.ExportToDisk(ExportFormatType.HTML40, arquivo.ToString());
					break;
				case CrystalReportController.EnuTipoExportacao.enuCSV:
					this.cryRpt.ExportToDisk(ExportFormatType.CharacterSeparatedValues, arquivo.ToString());
					break;
				case CrystalReportController.EnuTipoExportacao.enuRTF:
					this.cryRpt.ExportToDisk(ExportFormatType.EditableRTF, arquivo.ToString());
					break;
				case CrystalReportController.EnuTipoExportacao.enuTXT:
					this.cryRpt.ExportToDisk(ExportFormatType.Text, arquivo.ToString());
					break;
				case CrystalReportController.EnuTipoExportacao.enuDOC:
					this.cryRpt.ExportToDisk(ExportFormatType.WordForWindows, arquivo.ToString());
					break;
				default:
					this.cryRpt.ExportToDisk(ExportFormatType.PortableDocFormat, arquivo.ToString());
					break;
				}
			}
			catch (Exception ex)
			{
				PellaRexNetExeption.ShowException(ex, MethodBase.GetCurrentMethod(), null, true, false);
			}
			finally
			{
				this.DroparTabelaTemporaria();
			}
			return arquivo.ToString();
		}
		/// <summary>
		/// Builds a Crystal selection fragment such as " and (campo in [1,2,3]) " from a comma
		/// list. Every 990 values it starts a new list joined with " or campo in [", so 2000 ids
		/// give lists of 990, 990 and 20. Values are inserted untrimmed and unquoted, and empty
		/// text gives "".
		/// </summary>
		public string RecuperaIdsCrystal(string nomeCampo, string texto)
		{
			string result;
			if (string.IsNullOrEmpty(texto))
			{
				result = "";
			}
			else
			{
				int qdtRegistroCorte = 0;
				StringBuilder sb = new StringBuilder(" and (" + nomeCampo + " in [");
				string[] codEntidade = texto.Split(new char[]
				{
					','
				});
				for (int i = 0; i < codEntidade.Length; i++)
				{
					// The trailing comma of the full chunk is removed before the next "in [" list
					// is opened.
					if (qdtRegistroCorte >= 990)
					{
						if (sb.ToString().Substring(sb.Length - 1, 1) == ",")
						{
							sb.Remove(sb.Length - 1, 1);
						}
						sb.Append("] or " + nomeCampo + " in [");
						qdtRegistroCorte = 0;
					}
					sb.Append(string.Format("{0},", codEntidade[i]));
					qdtRegistroCorte++;
				}
				if (sb.ToString().Substring(sb.Length - 1, 1) == ",")
				{
					sb.Remove(sb.Length - 1, 1);
				}
				sb.Append("]) ");
				result = sb.ToString();
			}
			return result;
		}
		/// <summary>
		/// Needs a stored model, since the printer is set on it before Show. ShowParametros then
		/// takes the direct-printer branch.
		/// </summary>
		public void ImpressaoDireta2(string impressora)
		{
			CrystalReportController._modeloCrystal.Impressora = impressora;
			this.Show(null);
		}
		/// <summary>
		/// Delegates to the library's printer chooser with both flags false and returns the chosen
		/// printer name.
		/// </summary>
		public string UseImpressora(bool setaImpressoraPadrao_ = false)
		{
			return PellaRexNet.Me.Library.UseImpressora(false, false);
		}
		/// <summary>
		/// Prints on the chosen printer through the stored model. An empty choice prints nothing.
		/// </summary>
		public void ImpressaoDiretaSelecionaImpressora()
		{
			string impressoraPadrão = this.UseImpressora(false);
			if (!string.IsNullOrEmpty(impressoraPadrão))
			{
				CrystalReportController._modeloCrystal.Impressora = impressoraPadrão;
				this.Show(null);
			}
		}
		/// <summary>
		/// Same as ImpressaoDireta2: it requires a stored model and prints on the given printer
		/// through Show.
		/// </summary>
		public void ImpressaoDireta(string impressora)
		{
			CrystalReportController._modeloCrystal.Impressora = impressora;
			this.Show(null);
		}
		/// <summary>
		/// Returns an unused random path with the given extension, without creating the file. When
		/// a generated name already exists, that file is deleted and another name is tried. After
		/// 50 such hits it returns "".
		/// </summary>
		private string CriarArquivo(string path, string extensao)
		{
			string arquivo = string.Empty;
			try
			{
				int loop = 0;
				for (;;)
				{
					loop++;
					arquivo = Path.Combine(path, Path.GetRandomFileName().Replace(".", ""));
					arquivo = string.Format("{0}.{1}", arquivo, extensao);
					if (!File.Exists(arquivo))
					{
						break;
					}
					File.Delete(arquivo);
					if (loop >= 50)
					{
						return string.Empty;
					}
				}
			}
			catch
			{
				throw;
			}
			return arquivo;
		}
		/// <summary>
		/// Loads modelo.Rpt into this instance's document, exports it as PDF, and spins until the
		/// file appears, so it returns only once the file exists.
		/// </summary>
		private void ExportarArquivoPdf(PellaRex.Net.Modelos.FilaImpressao.MImpressaoRelatorio modelo, string nomeArquivoPdf)
		{
			this.cryRpt.Load(modelo.Rpt);
			this.cryRpt.ExportToDisk(ExportFormatType.PortableDocFormat, nomeArquivoPdf);
			while (!File.Exists(nomeArquivoPdf))
			{
			}
		}
		/// <summary>
		/// Exports the job's report to a PDF in a temp subfolder and compresses it into a zip. It
		/// stores the PDF's file name and the zip bytes on the job, then saves the job through the
		/// map. It returns false when no free name was found or compression fails. Both temp files
		/// are deleted after a one-second wait, on success and on failure.
		/// </summary>
		public bool AddArquivoFilaImpressao(PellaRex.Net.Modelos.FilaImpressao.MImpressaoRelatorio modelo)
		{
			string arqPDF = string.Empty;
			string arqZip = string.Empty;
			bool result;
			try
			{
				string path = Path.Combine(Path.GetTempPath(), "LinearPrinterTmp");
				if (!Directory.Exists(path))
				{
					Directory.CreateDirectory(path);
				}
				arqPDF = this.CriarArquivo(path, "pdf");
				arqZip = this.CriarArquivo(path, "zip");
				if (string.IsNullOrEmpty(arqPDF) || string.IsNullOrEmpty(arqZip))
				{
					result = false;
				}
				else
				{
					this.ExportarArquivoPdf(modelo, arqPDF);
					if (!PellaRexNet.Me.Library.CompactaArquivo(arqPDF, arqZip))
					{
						result = false;
					}
					else
					{
						FileInfo fInfoPDF = new FileInfo(arqPDF);
						modelo.NomeArquivo = fInfoPDF.Name;
						modelo.Arquivo = File.ReadAllBytes(arqZip);
						this._mapImpressao.Salvar(modelo);
						result = true;
					}
				}
			}
			catch
			{
				throw;
			}
			finally
			{
				Thread.Sleep(1000);
				if (!string.IsNullOrEmpty(arqPDF) && File.Exists(arqPDF))
				{
					File.Delete(arqPDF);
				}
				if (!string.IsNullOrEmpty(arqZip) && File.Exists(arqZip))
				{
					File.Delete(arqZip);
				}
			}
			return result;
		}
		/// <summary>
		/// Marks the model as a file export and opens the export dialog modally. The dialog
		/// receives the model by reference, so it can change the caller's model.
		/// </summary>
		public void ExportarcomStatus(ref mCrystalObject modelo)
		{
			modelo.TipoOperacaoCrystal = PellaRex.Net.Enums.TipoOperacaoCrystalReport.exportacaoArquivo;
			using (frmExportacao frm = new frmExportacao(ref modelo))
			{
				frm.ShowDialog();
			}
		}
		public enum EnuEnviarEmail
		{
			NaoEnviar,
			VisualizaAntesEnviar,
			EnvioDireto
		}
		/// <summary>
		/// enuPDF is the default format for the export methods and the fallback name check.
		/// enuEMAIL is written exactly like enuHTML.
		/// </summary>
		public enum EnuTipoExportacao
		{
			enuPDF,
			enuXLS,
			enuHTML,
			enuXML,
			enuEMAIL,
			enuTXT,
			enuRTF,
			enuCSV,
			enuDOC
		}
	}
}
