/*
 * Drives the main window through the `Janela` helper and checks what the user would see: the
 * access panel at start-up, the password-protected dialog that edits the list of authorized
 * CNPJ/CPF ids, loading a company with its notes, note selection and refresh. Each test runs
 * inside `Janela.Executa`, seeds or changes data through `Janela.Sql` and `Janela.Autoriza`, and
 * then asserts on control state and on the messages collected in `j.mensagens`. Dialog behaviour
 * is scripted ahead of time through `j.roteiros` and `j.respostas` before the click that opens the
 * dialog.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Monitoracao_nfe.Tests
{
    public class AcessoTests
    {
        [Fact]
        public void abre_a_janela_com_o_painel_de_acesso()
        {
            Janela.Executa(j =>
            {
                Assert.Equal("Monitoração NF-e", j.form.Text);
                Assert.True(j.C<MaskedTextBox>("txt_id").Visible);
                Assert.Equal("", j.C<Label>("label_nome_empresa").Text);
            });
        }

        [Fact]
        public void senha_e_dialogo_de_autorizacao()
        {
            Janela.Executa(j =>
            {
                j.Clica("pictureBox_logo_welnozo");
                Assert.True(j.C<Panel>("panel_autorizar_sistema").Visible);
                j.C<TextBox>("txt_senha_alterar_sistema").Text = "errada";
                j.Clica("btn_liberar_sistema");
                Assert.Contains("Senha Inválida !!!", j.mensagens);

                // The script is keyed by the dialog's type name and runs against that dialog once
                // it opens, so it must be registered before the button is clicked.
                j.roteiros["Mo_01_00"] = d =>
                {
                    var txt = Janela.Campo<MaskedTextBox>(d, "txt_cnpj_cpf_autorizado");
                    var inserir = Janela.Campo<Button>(d, "btn_inserir_cpf_cnpj_autorizado");
                    var lista = Janela.Campo<ListBox>(d, "listBox1");
                    // The five ids give, in order: accepted, CPF rejected, accepted, CNPJ
                    // rejected, length rejected. Accepted ids add no message, which is why the
                    // message list below has only three rejections between the question and the
                    // success message.
                    foreach (string id in new[] { "52998224725", "52998224724", Janela.CNPJ, "11222333000182", "123456" })
                    {
                        txt.Text = id;
                        inserir.PerformClick();
                    }
                    Assert.Equal(new object[] { "52998224725", Janela.CNPJ }, lista.Items.Cast<object>());
                    lista.SelectedIndex = 0;
                    // `OnKeyDown` is protected, so it is raised through the helper; Delete removes
                    // the selected first id and leaves only the CNPJ.
                    Janela.Dispara(lista, "OnKeyDown", new KeyEventArgs(Keys.Delete));
                    Janela.Campo<Button>(d, "btn_salvar_cnpj_cpf_autorizado").PerformClick();
                };
                j.C<TextBox>("txt_senha_alterar_sistema").Text = "SENHA_ADMIN";
                // Answers the confirmation question "Deseja autorizar CNPJ/CPF ?" with Yes, so the
                // authorization flow goes on.
                j.respostas.Enqueue("Yes");
                j.Clica("btn_liberar_sistema");
                Assert.Equal(new[] { "Senha Inválida !!!", "Deseja autorizar CNPJ/CPF ?", "CPF inválido !!!", "CNPJ inválido !!!", "Tamanho do CNPJ/CPF inválido !!!", "CNPJ/CPF autorizado com sucesso !!!" }, j.mensagens);
                // After the first id is deleted, the setting holds just the CNPJ with a leading
                // "|", one separator before each stored id.
                Assert.Equal("|" + Janela.CNPJ, Properties.Settings.Default.cnpj_cpf_autorizado);

                // A fresh dialog must show the saved list again, which proves the list is read
                // back from the setting, not kept in the old instance.
                using (var novo = new Mo_01_00())
                {
                    novo.Show();
                    Assert.Equal(new object[] { Janela.CNPJ }, Janela.Campo<ListBox>(novo, "listBox1").Items.Cast<object>());
                }
                j.Clica("pictureBox_fechar_panel_alterar_sistema");
                Assert.True(j.C<TabControl>("tabControl1").Visible);
            });
        }
    }
}

namespace Monitoracao_nfe.Tests
{
    public class AcessoEmpresaTests
    {
        [Fact]
        public void acessa_a_empresa_lista_notas_e_recibos()
        {
            Janela.Executa(j =>
            {
                Janela.Sql("INSERT INTO atividade_economica (empresa_id, nota, situacao, mensagem) VALUES (1, 90, 6, '351000000000099')");
                j.Autoriza(Janela.CNPJ);
                j.Acessa();
                Assert.Empty(j.mensagens);
                Assert.Equal("EMPRESA TESTE LTDA", j.C<Label>("label_nome_empresa").Text);
                Assert.Equal("CNPJ: " + Janela.CNPJ, j.C<Label>("label_cnpj_empresa").Text);
                Assert.Equal("HOMOLOGAÇÃO", j.C<Label>("label_ambiente").Text);
                Assert.Equal("MANUAL", j.C<Label>("label_modo_ativado").Text);
                // The status image is checked by sampling its pixel at (8, 8), which must be the
                // green 0,160,0.
                Assert.Equal(System.Drawing.Color.FromArgb(0, 160, 0).ToArgb(), ((System.Drawing.Bitmap)j.C<PictureBox>("pictureBox_status").Image).GetPixel(8, 8).ToArgb());
                var grid = j.C<DataGridView>("grid_transmissao");
                Assert.Equal(new[] { "1", "2", "3", "4" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value.ToString()));
                Assert.Equal("1", grid.Rows[0].Cells[2].Value);
                Assert.Equal("01/12/2026", grid.Rows[0].Cells[3].Value);
                Assert.StartsWith("3526121122233300018155001000000001", grid.Rows[0].Cells[4].Value.ToString());
                Assert.Equal("CLIENTE 1", grid.Rows[0].Cells[5].Value);
                Assert.Contains("<Signature", grid.Rows[0].Cells[7].Value.ToString());
                // The cell value is passed as the failure message, so a non-empty criticism text
                // is shown when this check fails.
                Assert.True(grid.Rows[0].Cells[6].Value.ToString() == "", grid.Rows[0].Cells[6].Value.ToString());
                // Row 2 carries a criticism in column 6 and is painted yellow; row 3 is painted
                // orange.
                Assert.Contains("natOp", grid.Rows[2].Cells[6].Value.ToString());
                Assert.Equal(System.Drawing.Color.Yellow, grid.Rows[2].DefaultCellStyle.BackColor);
                Assert.Equal(System.Drawing.Color.Orange, grid.Rows[3].DefaultCellStyle.BackColor);
                // The row seeded with situacao 6 appears in the pending grid, keyed by its message
                // value.
                Assert.Equal("351000000000099", j.C<DataGridView>("grid_pendentes").Rows[0].Cells[0].Value);
                Assert.Equal(Janela.CNPJ, Properties.Settings.Default.cnpj_cpf_entrada_automatica);
            });
        }
    }
}

namespace Monitoracao_nfe.Tests
{
    public class SelecaoTests
    {
        [Fact]
        public void seleciona_so_as_notas_sem_critica_e_recusa_a_criticada()
        {
            Janela.Executa(j =>
            {
                j.Autoriza(Janela.CNPJ);
                j.Acessa();
                j.C<CheckBox>("checkBox_selecionar_todas").Checked = true;
                var tabela = j.C<System.Data.DataTable>("TableEnvio");
                // Select-all marks every note except row 2, the one with a criticism.
                Assert.Equal(new[] { true, true, false, true }, tabela.Rows.Cast<System.Data.DataRow>().Select(r => (bool)r["enviar"]));
                var grid = j.C<DataGridView>("grid_transmissao");
                j.C<CheckBox>("checkBox_selecionar_todas").Checked = false;
                // o clique marca a caixa da nota criticada (edição em curso) e dispara CellContentClick
                grid.CurrentCell = grid.Rows[2].Cells[0];
                grid.BeginEdit(false);
                ((IDataGridViewEditingCell)grid.CurrentCell).EditingCellFormattedValue = true;
                grid.NotifyCurrentCellDirty(true);
                // `OnCellContentClick` is non-public, so it is invoked by reflection with column
                // 0, row 2.
                typeof(DataGridView).GetMethod("OnCellContentClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(grid, new object[] { new DataGridViewCellEventArgs(0, 2) });
                // Moving the current cell ends the edit, so the check below sees the committed
                // value of row 2.
                grid.CurrentCell = grid.Rows[0].Cells[0];
                Assert.Equal(new[] { "Não é possível selecionar nota com críticas !!!" }, j.mensagens);
                // The refused click must leave the note unselected in the table behind the grid.
                Assert.False((bool)tabela.Rows[2]["enviar"]);
            });
        }

        [Fact]
        public void recusa_id_vazio_nao_autorizado_e_empresa_desconhecida()
        {
            Janela.Executa(j =>
            {
                // An empty id is refused first; the CNPJ is then refused because it was not
                // authorized yet.
                j.Acessa("");
                j.Acessa(Janela.CNPJ);
                Assert.Equal(new[] { "ID não pode ser nulo !!!", "ID não autorizado !!!\n\nEntre em contato com a Welnozo !!!" }, j.mensagens);
                j.Autoriza("52998224725");
                j.Acessa("52998224725");
                // An authorized CPF with no company row reaches the lookup and fails there.
                Assert.Equal(new[] { "Empresa não localizada !!!" }, j.mensagens);
            });
        }

        [Fact]
        public void atualizar_le_a_empresa_de_novo()
        {
            Janela.Executa(j =>
            {
                j.Autoriza(Janela.CNPJ);
                j.Acessa();
                // Renumbers note 4 to 5 straight in the database, so only a fresh read can show 5.
                Janela.Sql("UPDATE atividade_economica SET nota = 5 WHERE nota = 4");
                j.Clica("btn_refresh");
                // Runs pending work for 300 before reading the grid, so the refresh has finished.
                j.Processa(300);
                // The numbers are sorted so the check does not depend on the row order after
                // refresh.
                Assert.Equal(new[] { "1", "2", "3", "5" }, j.C<DataGridView>("grid_transmissao").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value.ToString()).OrderBy(n => n));
            });
        }
    }
}
