/*
 * Saves a printer registration through LibraryMap and returns the key it reports.
 */
using System;
using PellaRex.Net.Controller;
using PellaRex.Net.Interface;
using PellaRex.Net.Modelos;
using MySql.Data.MySqlClient;

namespace PellaRex.Net.Modelos
{
    public class ImpressoraMap
    {

        /// <summary>
        /// Returns LastId from the hExecucao that Salvar hands back. This method has no try/catch
        /// of its own.
        /// </summary>
        public long Salvar(mImpressora modelo)
        {
            LibraryMap<mImpressora> lib = new LibraryMap<mImpressora>();
            lib.Add("id", modelo.Id, Enums.TipoKey.isAutoIncrement, Enums.TipoDado.auto_);
            lib.Add("hostnamemaquina", modelo.HostnameMaquina, Enums.TipoKey.isNormal, Enums.TipoDado.auto_);
            lib.Add("nomeimpressora", modelo.NomeImpressora, Enums.TipoKey.isNormal, Enums.TipoDado.auto_);
            lib.Add("ativo", modelo.Ativo, Enums.TipoKey.isNormal, Enums.TipoDado.auto_);
            lib.Add("descricao", modelo.Descricao, Enums.TipoKey.isNormal, Enums.TipoDado.auto_);
            lib.Add("usuarios", modelo.Usuarios, Enums.TipoKey.isNormal, Enums.TipoDado.auto_);
            // datahoralog and ultimostatus are added only when Id is 0, as new DateTime()
            // (0001-01-01) and an empty string. For a nonzero Id those two columns stay out of the
            // column list.
            if (modelo.Id == 0)
            {
                lib.Add("datahoralog", new DateTime(), Enums.TipoKey.isNormal, Enums.TipoDado.auto_);
                lib.Add("ultimostatus", "", Enums.TipoKey.isNormal, Enums.TipoDado.auto_);
            }
            // The second string names the machine and the printer, for example "Maquina:
            // PC1|Impressora: HP".
            var result = lib.Salvar("Cadastro de Impressoras - LinearPrint", "Maquina: " + modelo.HostnameMaquina + "|Impressora: " + modelo.NomeImpressora);
            return result.LastId;           

        }
    }
}
