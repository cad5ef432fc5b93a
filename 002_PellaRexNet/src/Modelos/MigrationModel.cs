/*
 * Holds one row of the "estrutura_newscripts" entity: a script's text and id, its application,
 * date, whether it ran, attempts and status.
 */
using PellaRex.Net.Controller;
using System;

namespace PellaRex.Net.Modelos
{
    public class MigrationModel : BaseModel
    {
        public MigrationModel()
        {
            // Every instance gets this entity name from its constructor.
            NomeEntidade = "estrutura_newscripts";
        }

        public EnuAplicacao Aplicacao { get; set; }
        public Int64 Id_Script { set; get; }
        public string Script { set; get; }
        public DateTime Data { set; get; }
        public bool Executado { set; get; }
        public int Tentativas_Execucao { set; get; }
        public string Status { set; get; }
    }
}
