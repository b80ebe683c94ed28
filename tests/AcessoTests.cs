using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Monitoracao_nfe.Tests
{
    public class AcessoTests
    {
        [Fact]
        public void J0_abre_a_janela_com_o_painel_de_acesso()
        {
            Janela.Executa(j =>
            {
                Assert.Equal("Monitoração NF-e", j.form.Text);
                Assert.True(j.C<MaskedTextBox>("txt_id").Visible);
                Assert.False(j.C<TabControl>("tabControl1").Visible);
            });
        }

        [Fact]
        public void J11_senha_e_dialogo_de_autorizacao()
        {
            Janela.Executa(j =>
            {
                j.Clica("pictureBox_logo_welnozo");
                Assert.True(j.C<Panel>("panel_autorizar_sistema").Visible);
                j.C<TextBox>("txt_senha_alterar_sistema").Text = "errada";
                j.Clica("btn_liberar_sistema");
                Assert.Contains("Senha Inválida !!!", j.mensagens);

                j.roteiros["Mo_01_00"] = d =>
                {
                    var txt = Janela.Campo<MaskedTextBox>(d, "txt_cnpj_cpf_autorizado");
                    var inserir = Janela.Campo<Button>(d, "btn_inserir_cpf_cnpj_autorizado");
                    var lista = Janela.Campo<ListBox>(d, "listBox1");
                    foreach (string id in new[] { "52998224725", "52998224724", "11222333000181", "11222333000182", "123456" })
                    {
                        txt.Text = id;
                        inserir.PerformClick();
                    }
                    Assert.Equal(new object[] { "52998224725", "11222333000181" }, lista.Items.Cast<object>());
                    lista.SelectedIndex = 0;
                    Janela.Dispara(lista, "OnKeyDown", new KeyEventArgs(Keys.Delete));
                    Janela.Campo<Button>(d, "btn_salvar_cnpj_cpf_autorizado").PerformClick();
                };
                j.C<TextBox>("txt_senha_alterar_sistema").Text = "SENHA_ADMIN";
                j.respostas.Enqueue("Yes");
                j.Clica("btn_liberar_sistema");
                Assert.Equal(new[] { "Senha Inválida !!!", "Deseja autorizar CNPJ/CPF ?", "CPF inválido !!!", "CNPJ inválido !!!", "Tamanho do CNPJ/CPF inválido !!!", "CNPJ/CPF autorizado com sucesso !!!" }, j.mensagens);
                Assert.Equal("|11222333000181", Properties.Settings.Default.cnpj_cpf_autorizado);

                using (var novo = new Mo_01_00())
                {
                    novo.Show();
                    Assert.Equal(new object[] { "11222333000181" }, Janela.Campo<ListBox>(novo, "listBox1").Items.Cast<object>());
                }
                j.Clica("pictureBox_fechar_panel_alterar_sistema");
                Assert.True(j.C<TabControl>("tabControl1").Visible);
            });
        }
    }
}
