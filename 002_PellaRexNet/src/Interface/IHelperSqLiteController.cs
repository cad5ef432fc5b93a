/*
 * Declares the SQLite helper surface: opening a connection from a file path, creating a database
 * file, running SQL to an hExecucao, reading through SQLiteDataReader, and checking tables and
 * counting rows.
 */
using PellaRex.Net.Modelos;
using System.Data;
using System.Data.SQLite;

namespace PellaRex.Net.Interface
{
    public interface IHelperSqLiteController
    {
        /// <summary>
        /// The connection is passed by ref so the implementation can reset the caller's variable;
        /// the other members accept an optional connection or path.
        /// </summary>
        void FecharConexao(ref SQLiteConnection conexao);
        hExecucao ExecutaInstrucaoSQL(string query, SQLiteConnection conexao = null);
        void CriarBancoSQLite(string pathCaminhoArquivo);
        SQLiteDataReader RecuperaReader(string query, SQLiteConnection conexao, int timeOut = -1);
        SQLiteConnection InstanciaConexao(string pathCaminhoArquivo = null);
        bool ExisteTabela(string tabela, string pathCaminhoBanco = null);
        object RecuperaCampoDataReader(IDataReader dr_, string nomeCampo_);
        long RecuperaQuantidadeRegistroTabela(string tabela, string criterio = null);
     }
}
