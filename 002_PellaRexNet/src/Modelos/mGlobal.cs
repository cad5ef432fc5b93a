/*
 * Holds only auto-properties with no logic, so each value starts at its type default (null
 * strings, 0, false) until a caller sets it, and nothing checks the values or links one property
 * to another.
 */
using PellaRex.Net.Modelos;

namespace PellaRex.Net.Modelos
{
   /// <summary>
   /// Flat holder for connection id, printer, login, variable and ODBC driver values.
   /// </summary>
   public class mGlobal
    {
        public long IdConexaoMySQL { get; set; }
        public bool SetarImpressoraPadrao { get; set; }
        public string ImpressoraSelecionada { get; set; }
        /// <summary>
        /// Starts at the enum's zero value, even when Enums.Aplicacao names no member with that
        /// value.
        /// </summary>
        public Enums.Aplicacao Aplicacao { get; set; }
        public string Usuario { get; set; }
        public string Senha { get; set; }
        public bool UsuarioOperacional { get; set; }
        public string BancoOperacao { get; set; }
        public string Variavel { get; set; }
        public string VariavelValorPadrao { get; set; }
        public string VariavelOperacao { get; set; }
        public string ValorVariavel { get; set; }
        public string Name { get; set; }
        public string Driver { get; set; }
        public int Versao { get; set; }
        public bool Instalado { get; set; }
    }
}
