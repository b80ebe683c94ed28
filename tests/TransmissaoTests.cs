using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Monitoracao_nfe.Tests
{
    public class TransmissaoTests
    {
        // número de nota novo a cada execução: o stand-in da SEFAZ guarda as chaves que autorizou
        static int numero = (int)(System.DateTime.Now.Ticks / 10000000 % 9000000) * 10 + 1000;

        // transmite as notas selecionadas e espera o lote terminar (painel de carregamento fechado)
        static void Transmite(Janela j, params int[] notas)
        {
            Seleciona(j, notas);
            j.Clica("btn_transmitir_lote");
            j.Espera(() => !j.C<Panel>("panel_carregando").Visible, 60);
        }

        [Fact]
        public void J3_uma_nota_autorizada_na_hora()
        {
            Janela.Executa(j =>
            {
                int a = numero++;
                Janela.Nota(a);
                j.Autoriza(Janela.CNPJ);
                j.Acessa();
                Transmite(j, a);
                Assert.Equal(2, System.Convert.ToInt32(Janela.Sql("SELECT situacao FROM atividade_economica WHERE nota = " + a)));
                Assert.Contains("<protNFe", (string)Janela.Sql("SELECT xml FROM atividade_economica WHERE nota = " + a));
                Assert.NotNull(Janela.Sql("SELECT data_hora_autorizacao FROM atividade_economica WHERE nota = " + a + " AND mensagem LIKE '35%'"));
            });
        }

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
