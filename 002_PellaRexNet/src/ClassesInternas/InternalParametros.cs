/*
 * Reads configuration values from the parametro table by key and company, converts each to the
 * caller's type and keeps the results in the static mParametros.ListaParametros list. A
 * MemoryCache entry with a one hour absolute expiry works as a timer: once it has expired, the
 * next read starts a fresh list, so cached values are reloaded from the database after at most an
 * hour. Missing or empty values are replaced by a typed default and cached too. LimparParametro
 * drops cached entries early, and XCustomizar reads a semicolon separated list of codes through
 * the same lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Caching;
using System.Text;
using PellaRex.Net.Controller;
using MySql.Data.MySqlClient;

namespace PellaRex.Net.ClassesInternas
{
    internal class InternalParametros
    {
        #region Campos

        /// <summary>
        /// Holds only a marker entry with an empty value; its presence, not its content, decides
        /// whether the parameter list is still current.
        /// </summary>
        internal static readonly MemoryCache cacheParametros = new MemoryCache("cacheParametros");

        #endregion

        #region Métodos

        /// <summary>
        /// Returns -1 when the parametro table has no versao column; otherwise returns the sum of
        /// versao over all rows, which is 0 for an empty table.
        /// </summary>
        private static long RecuperaVersaoParametro()
        {
            // VersaoParametros 0 means the column was not checked yet: the check runs, and if the
            // column is missing the value becomes -1 and the next pass returns it. Any other value
            // skips the check.
            while (true)
            {
                if (mParametros.VersaoParametros.Equals(-1))
                    return mParametros.VersaoParametros;
                else if (mParametros.VersaoParametros.Equals(0))
                {
                    if (!PellaRexNet.Me.Helper.ExisteCampoTabela("parametro", "versao", Enums.BancoConexao.velrivel))
                        mParametros.VersaoParametros = -1;
                    else
                        break;
                }
                else break;
            }

            long versao = 0;

            string strSql = "select coalesce(sum(versao),0) as versao from parametro ";

            using (var conn = InternalLinearSeguranca.InstanciaConexaoMySqlDataIni())
            {
                using (var dr = PellaRexNet.Me.Helper.RecuperaReader(strSql, conn))
                {
                    if (dr.HasRows)
                        if (dr.Read())
                            versao = Convert.ToInt64(PellaRexNet.Me.Helper.RecuperaCampoDataReader(dr, "versao"));
                }
            }

            return versao;
        }

        /// <summary>
        /// Recuperar um Parametro pela key
        /// </summary>
        /// <param name="parametro_">Chave a ser pesquisada.</param>
        /// <param name="empresa_">Empresa de pesquisada.
        /// Se Empresa for passada, é buscada a configuração da empresa.
        /// Caso contrário é utilizada a configuração padrão (controle 0).</param>
        /// <param name="exibeMensagemNaoExiste_">Se parametro não for encontrado é exibido uma mensagem.</param>
        /// <param name="forcarRecuperacao">Forçar que o parametro perca a alteração do cache e retorne o valor original.</param>
        public static T RecuperaParametro<T>(string parametro_, int empresa_ = -1, bool exibeMensagemNaoExiste_ = true, bool forcarRecuperacao = false, int usuario = -1)
        {
            // Keys are uppercased so that cache entries and the SQL lookup use one form.
            parametro_ = parametro_.ToUpper();

            // Starts a new list and a new one hour window when the marker has expired or
            // LimparParametro set the list to null.
            if (!cacheParametros.Contains("cacheParametros") || mParametros.ListaParametros == null)
            {
                mParametros.ListaParametros = new List<mParametros>();
                cacheParametros.Set("cacheParametros", "", DateTimeOffset.Now.AddHours(1));
            }

            string result = string.Empty;

            // Drops the cached entry for this key and company so that the value is read from the
            // database below.
            if (forcarRecuperacao && mParametros.ListaParametros.Count > 0)
            {
                var p1 = mParametros.ListaParametros.SingleOrDefault(p => String.Equals(p.Chave, parametro_, StringComparison.OrdinalIgnoreCase) && p.Empresa == empresa_);
                if (p1 != null)
                    mParametros.ListaParametros.Remove(p1);
            }

            var p_atual = mParametros.ListaParametros
                .Where(p => String.Equals(p.Chave, parametro_, StringComparison.OrdinalIgnoreCase) && p.Empresa.Equals(empresa_))
                .FirstOrDefault();
            if (p_atual != null)
                result = p_atual.Valor;
            else
            {
                StringBuilder strSql = new StringBuilder("select pr_valor from parametro ");
                strSql.Append("where pr_chave = '" + MySqlHelper.EscapeString(parametro_) + "' ");
                // Empresa -1 selects the default row with controle = 0 instead of a company row.
                if (empresa_ != -1)
                    strSql.Append($"and empresa = {empresa_} ");
                else
                    strSql.Append("and controle = 0 ");

                using (var conn = InternalLinearSeguranca.InstanciaConexaoMySqlDataIni())
                {
                    using (var dr = PellaRexNet.Me.Helper.RecuperaReader(strSql.ToString(), conn))
                    {
                        if (dr.HasRows)
                        {
                            // Only the first returned row is used.
                            if (dr.Read())
                            {
                                result = PellaRexNet.Me.Helper.RecuperaCampoDataReader(dr, "pr_valor");
                            }
                        }
                        else
                        {
                            // The message appears only on this first miss, because the defaulted
                            // value is cached below.
                            if (exibeMensagemNaoExiste_)
                                PellaRexNet.Me.Library.MsgBox("Parâmetro " + parametro_ + " não cadastrado.\nExecute o caminho Utilitários > Atualização de Parâmetros.", Enums.TipoMensagem.Exclamacao, "Fornecedor Exemplo - Atenção");
                        }
                    }

                    // Empty or missing values get a text default that Convert.ChangeType can
                    // convert to T. For example, RecuperaParametro<int> on an absent key gets "0"
                    // and returns 0, and bool gets "False". Strings and other types keep the empty
                    // string.
                    if (String.IsNullOrEmpty(result))
                    {
                        switch (Type.GetTypeCode(typeof(T)))
                        {
                            case TypeCode.SByte:
                            case TypeCode.Byte:
                            case TypeCode.Int16:
                            case TypeCode.UInt16:
                            case TypeCode.Int32:
                            case TypeCode.UInt32:
                            case TypeCode.Int64:
                            case TypeCode.UInt64:
                            case TypeCode.Single:
                            case TypeCode.Double:
                            case TypeCode.Decimal:
                                result = "0";
                                break;
                            case TypeCode.Boolean:
                                result = "False";
                                break;
                            case TypeCode.DateTime:
                                result = "1899/12/31";
                                break;
                            default:
                                break;
                        }
                    }

                    //Adicionar Cache
                    mParametros novoParametroAdicionado = new mParametros()
                    {
                        Chave = parametro_.ToUpper(),
                        Empresa = empresa_,
                        Valor = result
                    };
                    mParametros.ListaParametros.Add(novoParametroAdicionado);
                }
            }

            // Values are cached as text and converted on every call, so reading one key as
            // different types shares one cached string.
            return (T)Convert.ChangeType(result, typeof(T));
        }

        /// <summary>
        /// With a name, removes the cached entries for that key for every company. A null or blank
        /// name sets the list to null, so the next RecuperaParametro starts a new list.
        /// </summary>
        public static void LimparParametro(string nomeParametro = null)
        {
            if (mParametros.ListaParametros == null)
                return;

            if (!String.IsNullOrWhiteSpace(nomeParametro))
                mParametros.ListaParametros.RemoveAll(p => String.Equals(p.Chave, nomeParametro, StringComparison.OrdinalIgnoreCase));
            else
                mParametros.ListaParametros = null;
        }

        /// <summary>
        /// True when the company's X_CUSTOMIZAR value, split on ';', contains the code exactly:
        /// with "10;25", codigo 25 gives true, but "10; 25" gives false because of the space.
        /// </summary>
        public static bool XCustomizar(int codigo, int empresa_)
        {
            string lista = RecuperaParametro<string>("X_CUSTOMIZAR", empresa_, false, false);
            if (lista == null) return false;

            return lista.Split(';').Contains($"{codigo}");
        }
        #endregion
    }
}
