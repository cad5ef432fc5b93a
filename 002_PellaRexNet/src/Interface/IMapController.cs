/*
 * Declares the mapping of field values onto a TEntidade record before saving. Fields are added one
 * by one with Add or in bulk from an object with AutoMapAdd, then adjusted with AutoMapEdit or
 * AutoMapRemove. Salvar returns an hExecucao, and SalvaRecuperaObjeto returns the entity.
 */
using PellaRex.Net.Controller;
using PellaRex.Net.Modelos;
using System.Collections.Generic;

namespace PellaRex.Net.Interface
{
    public interface IMapController<TEntidade>
    {
        /// <summary>
        /// Both save forms take optional audit module and history text; Salvar also has a
        /// recuperaObjetoSalvo flag that defaults to false.
        /// </summary>
        Modelos.hExecucao Salvar(string moduloAuditoria_=null,  string historicoAuditoria_=null, bool recuperaObjetoSalvo=false);
        TEntidade SalvaRecuperaObjeto(string moduloAuditoria_ = null, string historicoAuditoria_ = null);
        void Add(string nomeCampo_, object valor_, Enums.TipoKey tipoKey_ = Enums.TipoKey.isNormal, Enums.TipoDado tipodado_ = Enums.TipoDado.auto_, bool RemoveCaracteresEspeciais = false);
        void AutoMapAdd(object objeto, List<CamposAutoMapKey> listaKeys);
        /// <summary>
        /// By default the key field is id, of type int, with key type isAutoIncrement; the other
        /// overload takes a list of CamposAutoMapKey for other key layouts.
        /// </summary>
        void AutoMapAdd(object objeto, string nomeCampoId = "id", Enums.TipoKey tipoChave = Enums.TipoKey.isAutoIncrement, Enums.TipoDado tipoDado = Enums.TipoDado.int_);
        void AutoMapRemove(string nomeCampo);
        void AutoMapEdit(string nomeCampo, object valor, Enums.TipoDado tipodado = Enums.TipoDado.auto_, Enums.TipoKey tipoKey = Enums.TipoKey.isNormal, bool removeCaracteresEspeciais = false);
    }
}
