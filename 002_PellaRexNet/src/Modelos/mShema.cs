/*
 * One column of table metadata, with fields named like the information_schema COLUMNS view, plus a
 * static shared list. ListaShema creates an empty list on the first get and can be replaced
 * through set. Setting it to null makes the next get start a new empty list.
 */
using System.Collections.Generic;
using PellaRex.Net.Modelos;

namespace PellaRex.Net.Modelos
{
    public class mShema
    {
        private static List<mShema> _listaShema;        

        public static List<mShema> ListaShema
        {
            get
            {
                if (_listaShema == null)
                    _listaShema = new List<mShema>();
                return _listaShema;
            }
            set => _listaShema = value;
        }

        public string Table_Name { get; set; }
        public string Column_Name { get; set; }
        public string Data_Type { get; set; }
        /// <summary>
        /// Decimal; Auditoria.Salvar casts it to int to fit its VARCHAR fields.
        /// </summary>
        public decimal Character_Maximum_Length { get; set; }

        public bool Is_Nullable { get; set; }
        public string Column_Default { get; set; }
        public string Extra { get; set; }
        public string Column_Key { get; set; }
        public decimal Ordinal_Position { get; set; }
        public string Table_Schema { get; set; }
    }
}
