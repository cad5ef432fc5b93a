/*
 * Numbers the program's forms; frmCadastrarImpressoras is 1.
 */
namespace PellaRex.Net.Controller
{
    public enum Formulario
    {
        frmCadastrarImpressoras = 1,

    }
}
