/*
 * Maps a print job onto columns through LibraryMap and saves it; any error goes to TrataErro.
 */
using System;
using System.Reflection;
using PellaRex.Net.Modelos;

namespace PellaRex.Net.Modelos
{
    public partial class FilaImpressao
    {
        public class ImpressaoRelatorioMap
        {

            /// <summary>
            /// Three columns come from the current context instead of the model. datahoralog is the
            /// current time, userlog is Repositorio.CodigoUsuario, and fonteimpressao comes from
            /// RecuperaNomeComputador. The model's DataHoraLog, UserLog and FonteImpressao are
            /// therefore never read.
            /// </summary>
            public void Salvar(MImpressaoRelatorio modelo)
            {
                LibraryMap<MImpressaoRelatorio> lib = new LibraryMap<MImpressaoRelatorio>();
                try
                {
                    lib.Add("id", modelo.Id, Enums.TipoKey.isAutoIncrement, Enums.TipoDado.auto_);
                    lib.Add("datahoralog", DateTime.Now, Enums.TipoKey.isNormal, Enums.TipoDado.auto_);
                    lib.Add("userlog", Repositorio.CodigoUsuario, Enums.TipoKey.isNormal, Enums.TipoDado.auto_);
                    lib.Add("nomemaquina", modelo.NomeMaquina, Enums.TipoKey.isNormal, Enums.TipoDado.auto_);
                    lib.Add("impressora", modelo.Impressora, Enums.TipoKey.isNormal, Enums.TipoDado.auto_);
                    // The status enum is stored as its integer value.
                    lib.Add("statusimpressao", (int)modelo.StatusImpressao, Enums.TipoKey.isNormal, Enums.TipoDado.auto_);
                    lib.Add("fonteimpressao", PellaRexNet.Me.Library.RecuperaNomeComputador(), Enums.TipoKey.isNormal, Enums.TipoDado.auto_);
                    lib.Add("id_impressora", modelo.Id_Impressora, Enums.TipoKey.isNormal, Enums.TipoDado.auto_);
                    lib.Add("nomearquivo", modelo.NomeArquivo, Enums.TipoKey.isNormal, Enums.TipoDado.auto_);
                    // The file bytes are the only column flagged blobArrayBytes_; every other
                    // column uses auto_.
                    lib.Add("arquivo", modelo.Arquivo, Enums.TipoKey.isNormal, Enums.TipoDado.blobArrayBytes_);
                    lib.Salvar();
                }
                catch (Exception ex)
                {
                    // Failures from any Add call or from Salvar end up here and are not rethrown.
                    PellaRexNet.Me.Library.TrataErro(ex, MethodBase.GetCurrentMethod());
                }
            }
        }
    }
}
