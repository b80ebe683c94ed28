/*
 * End-to-end tests that drive the main window through Janela: each one creates notes, authorizes
 * the CNPJ, opens the screen, and selects rows in TableEnvio before clicking the batch transmit
 * button. Results are then checked by querying atividade_economica directly. Some tests rewrite
 * rows by SQL between two transmissions to force a resend or to plant a pending receipt. Dialog
 * texts are read back from j.mensagens in the order they were shown.
 */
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
            // Selection must be in place before the click, because the button works on the rows
            // marked enviar.
            Seleciona(j, notas);
            j.Clica("btn_transmitir_lote");
            // Transmission counts as finished when panel_carregando is hidden again; 60 is the
            // limit passed to Espera.
            j.Espera(() => !j.C<Panel>("panel_carregando").Visible, 60);
        }

        [Fact]
        public void uma_nota_autorizada_na_hora()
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
                // Besides situacao 2 and the protNFe in the stored XML, the row must have an
                // authorization time and a mensagem starting with 35.
                Assert.NotNull(Janela.Sql("SELECT data_hora_autorizacao FROM atividade_economica WHERE nota = " + a + " AND mensagem LIKE '35%'"));
            });
        }

        static int Situacao(int nota)
        {
            return System.Convert.ToInt32(Janela.Sql("SELECT situacao FROM atividade_economica WHERE nota = " + nota));
        }

        static string Mensagem(int nota)
        {
            return (string)Janela.Sql("SELECT mensagem FROM atividade_economica WHERE nota = " + nota);
        }

        [Fact]
        public void lote_com_recibo_rejeicao_e_duplicidade()
        {
            Janela.Executa(j =>
            {
                int a = numero++, b = numero++, c = numero++;
                string xml_a = Janela.Nota(a);
                Janela.Nota(b);
                Janela.Nota(c, 1, true);
                j.Autoriza(Janela.CNPJ);
                j.Acessa();
                Transmite(j, a);
                // Reads the protocol number out of the stored XML with a regex substring in the
                // query.
                string protocolo_a = (string)Janela.Sql("SELECT substring(xml from '<nProt>([0-9]+)</nProt>') FROM atividade_economica WHERE nota = " + a);
                // Putting back situacao 1 and the unsigned XML makes the authorized note look
                // unsent, and btn_refresh reloads the grid.
                Janela.Sql("UPDATE atividade_economica SET situacao = 1, xml = '" + xml_a + "' WHERE nota = " + a);
                j.Clica("btn_refresh");
                // The test expects a to end at 6 with its earlier protocol as mensagem, b at 2,
                // and c, built with the extra Nota arguments, at 7.
                Transmite(j, a, b, c);
                Assert.Equal(6, Situacao(a));
                Assert.Equal(protocolo_a, Mensagem(a));
                Assert.Equal(2, Situacao(b));
                Assert.Equal(7, Situacao(c));
                Assert.Contains("Erro na Chave de Acesso", Mensagem(c));
            });
        }

        [Fact]
        public void consulta_recibo_pendente()
        {
            Janela.Executa(j =>
            {
                int a = numero++, b = numero++, c = numero++, d = numero++;
                string xml_a = Janela.Nota(a);
                Janela.Nota(b);
                Janela.Nota(c);
                Janela.Nota(d);
                j.Autoriza(Janela.CNPJ);
                j.Acessa();
                Transmite(j, a, b, c);
                // a nota a volta a 1 (restauração da base) e vai de novo num lote com d: duplicidade com o recibo antigo
                Janela.Sql("UPDATE atividade_economica SET situacao = 1, xml = '" + xml_a + "' WHERE nota = " + a);
                j.Clica("btn_refresh");
                Transmite(j, a, d);
                Assert.Equal(6, Situacao(a));
                // For a resent note at situacao 6, mensagem holds the receipt that grid_pendentes
                // lists.
                string recibo = Mensagem(a);
                // Adds a situacao 6 row whose receipt the test later expects to get "Lote não
                // localizado".
                Janela.Sql("INSERT INTO atividade_economica (empresa_id, nota, situacao, mensagem) VALUES (1, 91, 6, '359999999999999')");
                j.Clica("btn_refresh");
                var grid = j.C<DataGridView>("grid_pendentes");
                // OnCellContentClick is protected, so reflection invokes it to act as a click on
                // column 1 of the chosen row.
                var clique = typeof(DataGridView).GetMethod("OnCellContentClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                int linha = grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[0].Value == recibo).Index;
                grid.CurrentCell = grid.Rows[linha].Cells[0];
                clique.Invoke(grid, new object[] { new DataGridViewCellEventArgs(1, linha) });
                // Consulting the receipt completes a, and the other three notes stay at 2.
                Assert.Equal(new[] { 2, 2, 2, 2 }, new[] { a, b, c, d }.Select(Situacao));
                Assert.Contains("<nfeProc", (string)Janela.Sql("SELECT xml FROM atividade_economica WHERE nota = " + a));
                Assert.DoesNotContain(grid.Rows.Cast<DataGridViewRow>(), r => (string)r.Cells[0].Value == recibo);
                // Clearing first makes the next dialog text appear at index 0.
                j.mensagens.Clear();
                linha = grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[0].Value == "359999999999999").Index;
                grid.CurrentCell = grid.Rows[linha].Cells[0];
                clique.Invoke(grid, new object[] { new DataGridViewCellEventArgs(1, linha) });
                Assert.Equal("Lote não localizado", j.mensagens[0]);
            });
        }

        static void Seleciona(Janela j, params int[] notas)
        {
            // Each row is set, so notes left out of the list are unmarked, not left as they were.
            foreach (System.Data.DataRow r in j.C<System.Data.DataTable>("TableEnvio").Rows)
                r["enviar"] = notas.Contains((int)r["n_nota"]);
        }

        [Fact]
        public void recusa_lote_vazio_e_lote_misto()
        {
            Janela.Executa(j =>
            {
                j.Autoriza(Janela.CNPJ);
                j.Acessa();
                // Clicking with nothing selected must give the first message.
                j.Clica("btn_transmitir_lote");
                // Notes 1 and 4 are expected to give the mixed Normal and Contingência refusal.
                Seleciona(j, 1, 4);
                j.Clica("btn_transmitir_lote");
                Assert.Equal(new[] { "Selecione pelo menos uma nota para transmissão !!!", "Não é possível transmitir nota Normal e Contingência no mesmo lote!!!" }, j.mensagens);
            });
        }
    }
}
