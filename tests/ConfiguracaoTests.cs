/*
 * Exercises the configuration side of Form1: the SEFAZ status icon, hiding to the tray on
 * minimise, and the automatic transmission timer. Clicks and ticks that need real waiting or a
 * user are reached by reflection on non-public On* methods. Results are read from controls,
 * settings, captured messages and the database.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Monitoracao_nfe.Tests
{
    public class ConfiguracaoTests
    {
        /// <summary>
        /// Samples one pixel of the icon, enough to tell the status images apart by colour.
        /// </summary>
        static int Cor(PictureBox p)
        {
            return ((System.Drawing.Bitmap)p.Image).GetPixel(8, 8).ToArgb();
        }

        [Fact]
        public void status_da_sefaz_pelo_icone()
        {
            Janela.Executa(j =>
            {
                j.Autoriza(Janela.CNPJ);
                j.Acessa();
                var status = j.C<PictureBox>("pictureBox_status");
                // The icon starts from image 2 of the list. A successful check must leave a pixel
                // of RGB 0,160,0 and raise no message.
                status.Image = j.C<ImageList>("imageList1").Images[2];
                j.Clica("pictureBox_status");
                Assert.Equal(System.Drawing.Color.FromArgb(0, 160, 0).ToArgb(), Cor(status));
                Assert.Empty(j.mensagens);

                // With the SEFAZ address on port 1, the check fails and exactly one box reports
                // it.
                Properties.Settings.Default["endereco_sefaz"] = "http://127.0.0.1:1";
                j.Clica("pictureBox_status");
                Assert.StartsWith("Problemas ao verificar status com a SEFAZ !!!", j.mensagens.Single());
            });
        }

        [Fact]
        public void minimizar_esconde_e_o_clique_no_icone_da_bandeja_mostra()
        {
            // minimizar pede um gerenciador de janelas; o openbox entra só neste teste
            var wm = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("openbox") { UseShellExecute = false, RedirectStandardError = true });
            try
            {
                Janela.Executa(j =>
                {
                    j.Processa(1500);
                    j.form.WindowState = FormWindowState.Minimized;
                    j.Espera(() => !j.form.Visible, 10);
                    // NotifyIcon offers no public click, so its non-public OnMouseClick is invoked
                    // with a left click to run the handler that restores the form.
                    typeof(NotifyIcon).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(j.C<NotifyIcon>("notifyIcon1"), new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
                    j.Espera(() => j.form.Visible && j.form.WindowState == FormWindowState.Normal, 10);
                });
            }
            finally { wm.Kill(); wm.WaitForExit(); }
        }

        [Fact]
        public void modo_automatico_salva_minutos_conta_e_transmite_no_tick()
        {
            Janela.Executa(j =>
            {
                // Note number from the clock, ending in 5. The table is emptied first so the tick
                // sends only this note.
                int a = (int)(System.DateTime.Now.Ticks / 10000000 % 9000000) * 10 + 5;
                Janela.Sql("DELETE FROM atividade_economica");
                Janela.Nota(a);
                j.Autoriza(Janela.CNPJ);
                j.Acessa();
                j.C<TabControl>("tabControl1").SelectedTab = j.C<TabPage>("tabPage_config");
                var minutos = j.C<MaskedTextBox>("txt_minutos_espera");
                // Checking the radio from code and then clicking it runs the handler that shows
                // the minutes panel.
                j.C<RadioButton>("radioButton_automatico").Checked = true;
                j.Clica("radioButton_automatico");
                Assert.True(j.C<Panel>("panel_tipo_transmissao").Visible);
                // Tries empty, then zero, then 2 minutes. Only the last is saved, and each attempt
                // raises one of the three messages in order.
                minutos.Text = "";
                j.Clica("btn_salvar_config_tipo_transmissao");
                minutos.Text = "0";
                j.Clica("btn_salvar_config_tipo_transmissao");
                minutos.Text = "2";
                j.Clica("btn_salvar_config_tipo_transmissao");
                Assert.Equal(new[] { "Insira os minutos !!!", "Os minutos não pode ser zero !!!", "Dados salvos com sucesso !!!" }, j.mensagens);
                Assert.Equal(2, Properties.Settings.Default.minutos_transmissao);
                Assert.False(Properties.Settings.Default.transmissao_manual);
                Assert.Equal("AUTOMÁTICO", j.C<Label>("label_modo_ativado").Text);
                var timer = j.C<Timer>("timer1");
                Assert.True(timer.Enabled);
                // Two minutes become a 120000 ms interval. After 1.2 s the countdown reads
                // somewhere from 1:50 to 1:59.
                Assert.Equal(120000, timer.Interval);
                j.Processa(1200);
                Assert.StartsWith("1:5", j.C<Label>("label_tempo_restante").Text);

                // Invoking the non-public OnTick runs one transmission cycle at once instead of
                // waiting two minutes. The note leaving status 1 and the workers settling are
                // awaited before it is asserted authorised (2).
                typeof(Timer).GetMethod("OnTick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(timer, new object[] { System.EventArgs.Empty });
                j.Espera(() => System.Convert.ToInt32(Janela.Sql("SELECT situacao FROM atividade_economica WHERE nota = " + a)) != 1, 60);
                j.Espera(() => !j.C<System.ComponentModel.BackgroundWorker>("backgroundWorker1").IsBusy && !j.C<Panel>("panel_carregando").Visible, 60);
                Assert.Equal(2, System.Convert.ToInt32(Janela.Sql("SELECT situacao FROM atividade_economica WHERE nota = " + a)));

                j.C<RadioButton>("radioButton_manual").Checked = true;
                j.Clica("radioButton_manual");
                Assert.False(timer.Enabled);
                Assert.True(Properties.Settings.Default.transmissao_manual);
            });
        }
    }
}
