using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Monitoracao_nfe.Tests
{
    public class TransmissaoTests
    {
        static void Seleciona(Janela j, params int[] notas)
        {
            foreach (System.Data.DataRow r in j.C<System.Data.DataTable>("TableEnvio").Rows)
                r["enviar"] = notas.Contains((int)r["n_nota"]);
        }

        [Fact]
        public void J3_recusa_lote_vazio_e_lote_misto()
        {
            Janela.Executa(j =>
            {
                j.Autoriza(Janela.CNPJ);
                j.Acessa();
                j.Clica("btn_transmitir_lote");
                Seleciona(j, 1, 4);
                j.Clica("btn_transmitir_lote");
                Assert.Equal(new[] { "Selecione pelo menos uma nota para transmissão !!!", "Não é possível transmitir nota Normal e Contingência no mesmo lote!!!" }, j.mensagens);
            });
        }
    }
}
