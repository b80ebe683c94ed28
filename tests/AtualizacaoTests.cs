/*
 * Checks the update download and the certificate picker by driving Form1 through Janela on the
 * shared UI thread. Opening the form already starts an update check on backgroundWorker_update, so
 * each test waits for that worker before asserting on files or on the message texts Janela
 * captured. Settings changed mid-test are reset by Janela.Configura before the next test.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Monitoracao_nfe.Tests
{
    public class AtualizacaoTests
    {
        /// <summary>
        /// Resolves a relative path against the test host's base directory, which Configura also
        /// makes the current directory.
        /// </summary>
        static string Base(string caminho)
        {
            return Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, caminho);
        }

        static void EsperaAtualizacao(Janela j)
        {
            // Waits up to 60 seconds for the update worker, then pumps messages for 300 ms so the
            // box it raises is answered and recorded by Janela's 50 ms watcher.
            j.Espera(() => !j.C<System.ComponentModel.BackgroundWorker>("backgroundWorker_update").IsBusy, 60);
            j.Processa(300);
        }

        [Fact]
        public void atualizacao_baixa_e_descompacta_ao_lado_do_programa()
        {
            // The downloaded program and the schemas3 folder are removed first, so finding them
            // afterwards can only come from the check started when the form opened.
            File.Delete(Base("atualizacao/Monitoracao_nfe.exe"));
            if (Directory.Exists(Base("nota_eletronica/schemas3"))) Directory.Delete(Base("nota_eletronica/schemas3"), true);
            Janela.Executa(j =>
            {
                EsperaAtualizacao(j);
                Assert.Empty(j.mensagens);
                Assert.Equal(File.ReadAllBytes(Base("Monitoracao_nfe.exe")), File.ReadAllBytes(Base("atualizacao/Monitoracao_nfe.exe")));
                Assert.True(File.Exists(Base("nota_eletronica/schemas3/LEIA-ME.txt")));
                Assert.True(File.Exists(Base("nota_eletronica/schemas4/nfe_v4.00.xsd")));
                Assert.True(File.Exists(Base("atualizacao/Npgsql.dll")));
                Assert.True(File.Exists(Base("IniciandoMNFe-LEIA-ME.txt")));

                j.respostas.Enqueue("Yes");
                j.C<ToolStripButton>("btn_update").PerformClick();
                EsperaAtualizacao(j);
                Assert.StartsWith("Verificação de atualização verificado com sucesso !!!", j.mensagens.Last());

                // servidor fora do ar: as mensagens de erro do código e o programa segue
                j.form.Dispose();
                j.mensagens.Clear();
                // With the server at port 1 the check run by Abre at startup fails, so the address
                // must be set before reopening. The program must still authorise and log in the
                // company afterwards.
                Properties.Settings.Default["endereco_servidor"] = "http://127.0.0.1:1/";
                j.Abre();
                EsperaAtualizacao(j);
                Assert.Contains(j.mensagens, m => m.StartsWith("System.Net.WebException"));
                j.mensagens.Clear();
                j.Autoriza(Janela.CNPJ);
                j.Acessa();
                Assert.Equal("EMPRESA TESTE LTDA", j.C<Label>("label_nome_empresa").Text);
            });
        }

        static void Seletor(Janela j, bool escolhe)
        {
            // The certificate list opens as a plain Form with one ListBox and one Button. The
            // script either closes it or selects the row naming the test company and confirms.
            j.roteiros["Form"] = d =>
            {
                var lista = d.Controls.OfType<ListBox>().Single();
                Assert.Contains(lista.Items.Cast<string>(), s => s.Contains("EMPRESA TESTE LTDA"));
                if (!escolhe) { d.Close(); return; }
                lista.SelectedIndex = lista.Items.Cast<string>().ToList().FindIndex(s => s.Contains("EMPRESA TESTE LTDA"));
                d.Controls.OfType<Button>().Single().PerformClick();
            };
            // The selector button sits on the certificate tab, so that tab is shown and given 100
            // ms of pumping before the click.
            j.C<TabControl>("tabControl1").SelectedTab = j.C<TabPage>("tabPage_certificado");
            j.Processa(100);
            j.Clica("btn_selecionar_certificado");
        }

        [Fact]
        public void escolhe_o_certificado()
        {
            Janela.Executa(j =>
            {
                string sujeito = Properties.Settings.Default.certificado_nfe;
                Properties.Settings.Default.certificado_nfe = "";
                Seletor(j, false);
                Assert.Equal(new[] { "Nenhum certificado digital foi selecionado ou o certificado selecionado está com problemas." }, j.mensagens);
                Seletor(j, true);
                Assert.Equal(sujeito, Properties.Settings.Default.certificado_nfe);
                Assert.Contains("[Validade]", j.C<TextBox>("txt_certificado").Text);
                Assert.Equal("O formulário será fechado para realizar validações com o certificado selecionado !!!", j.mensagens.Last());
                Assert.False(j.form.Visible);

                // After a choice the form hides itself. A new form is opened to check that the
                // saved subject loads without any message.
                j.form.Dispose();
                j.mensagens.Clear();
                j.Abre();
                j.Autoriza(Janela.CNPJ);
                j.Acessa();
                Assert.Empty(j.mensagens);
                Assert.Contains(sujeito, j.C<TextBox>("txt_certificado").Text);
            });
        }
    }
}
