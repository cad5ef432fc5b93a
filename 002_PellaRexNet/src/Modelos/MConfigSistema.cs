/*
 * A configuration value stored per key, branch and user in config_sistema. ConfigSistemaMap.Salvar
 * first looks up a row with the same chave, filial and usuario to get its id. It then writes
 * through LibraryMap with that id, or with 0 when no row is found.
 */
using System;
using System.Data;
using PellaRex.Net.Modelos;


namespace PellaRex.Net.Modelos
{
    public class MConfigSistema : BaseModel
    {
        public MConfigSistema()
        {
            this.NomeEntidade = "config_sistema";
        }

        public string Chave { get; set; }
        public Int32 Filial { get; set; }
        public string Valor { get; set; }
        public Int32 Usuario { get; set; }
        public DateTime DataHoraLog { get; set; }
    }

    public class ConfigSistemaMap
    {

        public void Salvar(MConfigSistema modelo)
        {
            try
            {
                // Chave is escaped with MySqlHelper.EscapeString, and a null key becomes an empty
                // one. Filial and Usuario are integers and go in as they are. For example, chave
                // x, filial 1 and usuario 5 give: chave = 'x' and filial = 1 and usuario = 5.
                var where = $@"chave = '{MySql.Data.MySqlClient.MySqlHelper.EscapeString(modelo.Chave ?? string.Empty)}' and filial = {modelo.Filial} and usuario = {modelo.Usuario}";
                
                Controller.FiltrosController fc = new Controller.FiltrosController();
                // Only the id column is fetched, because the found object's Id is all that is
                // used.
                fc.SelectCampos("id");
                fc.Where(where);
                var objectEncontrado = PellaRexNet.Me.Dal.RecuperaObjeto<MConfigSistema>(fc);

                long id_ = 0;
                if (objectEncontrado != null)
                    id_ = objectEncontrado.Id;

                LibraryMap<MConfigSistema> lib = new LibraryMap<MConfigSistema>();
                lib.Add("id", id_, Enums.TipoKey.isAutoIncrement, Enums.TipoDado.auto_);
                lib.Add("chave", modelo.Chave, Enums.TipoKey.isNormal, Enums.TipoDado.auto_);
                lib.Add("filial", modelo.Filial, Enums.TipoKey.isNormal, Enums.TipoDado.auto_);
                lib.Add("valor", modelo.Valor, Enums.TipoKey.isNormal, Enums.TipoDado.auto_);
                lib.Add("usuario", modelo.Usuario, Enums.TipoKey.isNormal, Enums.TipoDado.auto_);
                // Stamped with the local time of the save; modelo.DataHoraLog is not read.
                lib.Add("datahoralog", DateTime.Now, Enums.TipoKey.isNormal, Enums.TipoDado.auto_);
                lib.Salvar();
            }
            catch (Exception ex)
            {
                // Errors go to TrataErro, and the caller gets no result telling whether the save
                // happened.
                PellaRexNet.Me.Library.TrataErro(ex, System.Reflection.MethodBase.GetCurrentMethod());
            }
            
        }
    }


}
