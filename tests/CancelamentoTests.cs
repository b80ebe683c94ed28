/*
 * Drives the cancellation and number-voiding tabs end to end. Notes are written straight into
 * atividade_economica, transmitted or searched through the form, and the outcome is read back from
 * the database and from the captured message texts. Autorizada, Pesquisa, Cancela, Faixa and
 * Inutiliza replay the user's clicks in the order the form needs. Pedido seeds the order, cash,
 * stock, bill and account rows that voiding a note must reverse.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Monitoracao_nfe.Tests
{
    public class CancelamentoTests
    {
        /// <summary>
        /// Starting note number, varying with the run's start time: whole seconds modulo 9,000,000,
        /// times 10, plus 7000. For 123,456 s this gives 1,241,560. It stays below 90,007,000,
        /// inside the nine digits Janela.Nota pads to, and above the fixed numbers (92 to 999) the
        /// refusal tests insert. All tests in the class advance the same counter.
        /// </summary>
        static int numero = (int)(System.DateTime.Now.Ticks / 10000000 % 9000000) * 10 + 7000;

        static int Situacao(int nota)
        {
            // Reads the note's status. In these asserts 1 is waiting to be sent, 2 authorised, 3
            // cancelled, 5 voided, 6 pending a SEFAZ query, and 7 follows a rejected voiding.
            return System.Convert.ToInt32(Janela.Sql("SELECT situacao FROM atividade_economica WHERE nota = " + nota));
        }

        // transmite a nota (autorizada na hora pelo stand-in da SEFAZ)
        static void Autorizada(Janela j, int nota)
        {
            Janela.Nota(nota);
            j.Clica("btn_refresh");
            j.C<TabControl>("tabControl1").SelectedTab = j.C<TabPage>("tabPage_transmissao");
            // Only the new note's row is flagged to send, so any other row in the grid stays out
            // of the batch.
            foreach (System.Data.DataRow r in j.C<System.Data.DataTable>("TableEnvio").Rows)
                r["enviar"] = (int)r["n_nota"] == nota;
            j.Clica("btn_transmitir_lote");
            // Transmission runs on backgroundWorker1 behind the loading panel. Both must clear,
            // within 60 seconds, before the status is read.
            j.Espera(() => !j.C<System.ComponentModel.BackgroundWorker>("backgroundWorker1").IsBusy && !j.C<Panel>("panel_carregando").Visible, 60);
            Assert.Equal(2, Situacao(nota));
            // Drops the transmission messages so callers assert only on what follows.
            j.mensagens.Clear();
        }

        /// <summary>
        /// Takes object so an empty string can be searched as well as numbers.
        /// </summary>
        static void Pesquisa(Janela j, object nota)
        {
            j.C<MaskedTextBox>("txt_cancelamento_nota").Text = nota.ToString();
            j.Clica("btn_cancelamento_pesquisar_nota");
        }

        static void Cancela(Janela j, int nota)
        {
            j.C<TabControl>("tabControl1").SelectedTab = j.C<TabPage>("tabPage_cancelamento");
            Pesquisa(j, nota);
            j.C<TextBox>("txt_cancelamento_justificativa").Text = "Nota emitida com erro de valor";
            j.respostas.Enqueue("Yes");
            j.Clica("btn_envio_cancelamento");
            j.Espera(() => !j.C<System.ComponentModel.BackgroundWorker>("backgroundWorker2").IsBusy && !j.C<Panel>("panel_carregando").Visible, 60);
        }

        [Fact]
        public void cancela_nota_autorizada()
        {
            Janela.Executa(j =>
            {
                int a = numero++;
                j.Autoriza(Janela.CNPJ);
                j.Acessa();
                Autorizada(j, a);
                j.C<TabControl>("tabControl1").SelectedTab = j.C<TabPage>("tabPage_cancelamento");
                Pesquisa(j, a);
                Assert.Equal("CLIENTE " + a, j.C<Label>("label_cancelamento_nome_cliente").Text);
                Assert.Equal(a.ToString(), j.C<Label>("label_cancelamento_numero_nota").Text);
                Assert.Matches("^35[0-9]{13}$", j.C<Label>("label_cancelamento_numero_protocolo").Text);
                Assert.Equal(44, j.C<Label>("label_cancelamento_chave").Text.Length);
                // The date comes from dhEmi 2026-12-01 in the XML built by Janela.Nota, shown day
                // first.
                Assert.Equal("01/12/2026", j.C<Label>("label_cancelamento_emissao_nota").Text);
                Assert.Equal("NORMAL", j.C<Label>("label_cancelamento_tipo_emissao").Text);
                var justificativa = j.C<TextBox>("txt_cancelamento_justificativa");
                // A 12-character justification keeps the send button disabled. The 30-character
                // text below enables it.
                justificativa.Text = "curta demais";
                Assert.False(j.C<Button>("btn_envio_cancelamento").Enabled);
                justificativa.Text = "Nota emitida com erro de valor";
                Assert.True(j.C<Button>("btn_envio_cancelamento").Enabled);
                j.respostas.Enqueue("Yes");
                j.Clica("btn_envio_cancelamento");
                j.Espera(() => !j.C<System.ComponentModel.BackgroundWorker>("backgroundWorker2").IsBusy && !j.C<Panel>("panel_carregando").Visible, 60);
                // The cancelled note keeps the event response in xml_cancelado and the
                // justification in mensagem.
                Assert.Equal(3, Situacao(a));
                string proc = (string)Janela.Sql("SELECT xml_cancelado FROM atividade_economica WHERE nota = " + a);
                Assert.StartsWith("<?xml version=\"1.0\" encoding=\"UTF-8\"?><procEventoNFe", proc);
                // -03:00 is the event offset while fuso_horario is 0, the value Configura sets.
                Assert.Contains("-03:00</dhEvento>", proc);
                Assert.Equal("Nota emitida com erro de valor", (string)Janela.Sql("SELECT mensagem FROM atividade_economica WHERE nota = " + a));
                Assert.Equal("Evento registrado e vinculado a NF-e", j.mensagens.Last());
            });
        }

        [Fact]
        public void recusa_numero_vazio_desconhecido_e_nota_em_outra_situacao()
        {
            Janela.Executa(j =>
            {
                // Rows in statuses 3, 5 and 6 are added. Each search below then yields exactly one
                // message, in order: empty field, 999 not found, note 1 not transmitted, then
                // cancelled, voided and pending.
                Janela.Sql("INSERT INTO atividade_economica (empresa_id, nota, situacao) VALUES (1, 93, 3), (1, 95, 5), (1, 96, 6)");
                j.Autoriza(Janela.CNPJ);
                j.Acessa();
                j.C<TabControl>("tabControl1").SelectedTab = j.C<TabPage>("tabPage_cancelamento");
                foreach (object nota in new object[] { "", 999, 1, 93, 95, 96 })
                    Pesquisa(j, nota);
                Assert.Equal(new[] { "Entre com o número da nota que deseja cancelar !!!", "Não foi possível localizar a nota informada !!!", "Nota não foi transmitida para a SEFAZ",
                                     "Nota já está cancelada na SEFAZ", "Nota já foi inutilizada", "Nota pendente de consulta na SEFAZ" }, j.mensagens);
            });
        }

        [Fact]
        public void fuso_horario_salvo_e_usado_no_evento()
        {
            Janela.Executa(j =>
            {
                int a = numero++;
                j.Autoriza(Janela.CNPJ);
                j.Acessa();
                var fuso = j.C<ComboBox>("comboBox_fuso_horario");
                // Setting SelectedIndex from code does not raise SelectionChangeCommitted. Its
                // handler is invoked directly so the form saves index 1, which moves the event
                // offset to -02:00.
                fuso.SelectedIndex = 1;
                Janela.Dispara(fuso, "OnSelectionChangeCommitted", System.EventArgs.Empty);
                Assert.Equal(1, Properties.Settings.Default.fuso_horario);
                Autorizada(j, a);
                Cancela(j, a);
                Assert.Contains("-02:00</dhEvento>", (string)Janela.Sql("SELECT xml_cancelado FROM atividade_economica WHERE nota = " + a));
                j.form.Dispose();
                // Reload rereads the stored settings and discards in-memory values, so the
                // addresses are applied again. The reopened form must still show index 1, proving
                // it was persisted.
                Properties.Settings.Default.Reload();
                Janela.Enderecos();
                j.Abre();
                j.Acessa();
                Assert.Equal(1, j.C<ComboBox>("comboBox_fuso_horario").SelectedIndex);
            });
        }
    
        /// <summary>
        /// Fills the range fields and presses the justify button, which validates the range. Only a
        /// valid range enables the justification box.
        /// </summary>
        static void Faixa(Janela j, object inicial, object final)
        {
            j.C<MaskedTextBox>("txt_inutilizacao_nota_inicial").Text = inicial.ToString();
            j.C<MaskedTextBox>("txt_inutilizacao_nota_final").Text = final.ToString();
            j.Clica("btn_inutilizacao_justificar");
        }

        static void Inutiliza(Janela j, int inicial, int final)
        {
            j.C<TabControl>("tabControl1").SelectedTab = j.C<TabPage>("tabPage_inutilizacao");
            Faixa(j, inicial, final);
            j.C<TextBox>("txt_inutilizacao_justificativa").Text = "Numeração pulada por falha no sistema";
            j.respostas.Enqueue("Yes");
            j.Clica("btn_inutilizacao_enviar_sefaz");
        }

        [Fact]
        public void inutiliza_faixa()
        {
            Janela.Executa(j =>
            {
                // b is a+1. a is a note waiting to be sent and b a row in status 7; the range
                // accepts both.
                int a = numero++, b = numero++;
                Janela.Nota(a);
                Janela.Sql("INSERT INTO atividade_economica (empresa_id, nota, situacao) VALUES (1, " + b + ", 7)");
                j.Autoriza(Janela.CNPJ);
                j.Acessa();
                j.C<TabControl>("tabControl1").SelectedTab = j.C<TabPage>("tabPage_inutilizacao");
                var inicial = j.C<MaskedTextBox>("txt_inutilizacao_nota_inicial");
                inicial.Text = a.ToString();
                Janela.Dispara(inicial, "OnLeave", System.EventArgs.Empty);
                Assert.Equal(a.ToString(), j.C<MaskedTextBox>("txt_inutilizacao_nota_final").Text);
                Faixa(j, a, b);
                Assert.Empty(j.mensagens);
                var justificativa = j.C<TextBox>("txt_inutilizacao_justificativa");
                Assert.True(justificativa.Enabled);
                justificativa.Text = "curta demais";
                Assert.False(j.C<Button>("btn_inutilizacao_enviar_sefaz").Enabled);
                justificativa.Text = "Numeração pulada por falha no sistema";
                j.respostas.Enqueue("Yes");
                j.Clica("btn_inutilizacao_enviar_sefaz");
                // No worker is awaited here. Both notes must already be 5 once the click and its
                // 100 ms of pumping return.
                Assert.Equal(5, Situacao(a));
                Assert.Equal(5, Situacao(b));
                Assert.Equal("Numeração pulada por falha no sistema", (string)Janela.Sql("SELECT mensagem FROM atividade_economica WHERE nota = " + a));
                Assert.Equal("Inutilização de número homologado", j.mensagens.Last());
            });
        }

        [Fact]
        public void rejeicao_e_recusas_da_faixa()
        {
            Janela.Executa(j =>
            {
                int a = numero++;
                // A single-number range on each of statuses 2, 3, 5 and 6 is refused with its own
                // message.
                Janela.Sql("INSERT INTO atividade_economica (empresa_id, nota, situacao) VALUES (1, 92, 2), (1, 93, 3), (1, 95, 5), (1, 96, 6)");
                j.Autoriza(Janela.CNPJ);
                j.Acessa();
                j.C<TabControl>("tabControl1").SelectedTab = j.C<TabPage>("tabPage_inutilizacao");
                Faixa(j, "", "");
                Faixa(j, 3, 2);
                foreach (int nota in new[] { 92, 93, 95, 96 })
                    Faixa(j, nota, nota);
                // Ranges 3-9 and 800-801 give the two "could not locate" messages. That makes
                // eight refusals in this order, after which the justification box is still
                // disabled.
                Faixa(j, 3, 9);
                Faixa(j, 800, 801);
                Assert.Equal(new[] { "Campos nota inicial e nota final são de preenchimento obrigatório !!!", "Nota inicial não pode ser maior que nota final !!!",
                                     "Nota 92 já foi autorizada na SEFAZ", "Nota 93 já está cancelada na SEFAZ", "Nota 95 já foi inutilizada", "Nota 96 pendente de consulta na SEFAZ",
                                     "Não foi possível localizar nota inicial/final no banco de dados !!!", "Não foi possível localizar nota(s) no banco de dados !!!" }, j.mensagens);
                Assert.False(j.C<TextBox>("txt_inutilizacao_justificativa").Enabled);

                // número autorizado na SEFAZ mas de volta à situação 1 no banco: a SEFAZ rejeita a faixa
                Autorizada(j, a);
                Janela.Sql("UPDATE atividade_economica SET situacao = 1 WHERE nota = " + a);
                Inutiliza(j, a, a);
                // The rejection leaves status 7 and stores the SEFAZ reason in mensagem.
                Assert.Equal(7, Situacao(a));
                Assert.StartsWith("Rejeição: Um número da faixa já foi utilizado", (string)Janela.Sql("SELECT mensagem FROM atividade_economica WHERE nota = " + a));
            });
        }

        // pedido da nota com um item que baixou estoque, outro que não, caixa, título e conta corrente
        static void Pedido(int nota, decimal saldo_titulo)
        {
            // The related tables are emptied so each holds only this order. P1 (2.5 units) is
            // marked as having lowered stock and P2 (1 unit) is not; both stock rows start at 10.
            // Only the cash row carries the note number. The balance is formatted with the
            // invariant culture so a decimal prints with a point, e.g. 10.5, not 10,5.
            Janela.Sql("UPDATE empresa_parametro SET status = true WHERE item = 3; DELETE FROM pedido; DELETE FROM pedido_item; DELETE FROM caixa_movimento; DELETE FROM estoque; DELETE FROM titulos; DELETE FROM corrente;" +
                "INSERT INTO pedido VALUES (1, 14, 500, 1, true, true, true, '01/12/2026', '01/12/2026', '01/12/2026', '10:00');" +
                "INSERT INTO pedido_item VALUES (1, 14, 500, 'P1', 2.5, true, true), (1, 14, 500, 'P2', 1, false, true);" +
                "INSERT INTO caixa_movimento VALUES (1, 1, 14, " + nota + ", 500, 2, 5, 1, 77, 1, 30);" +
                "INSERT INTO estoque VALUES (1, 'P1', 10), (1, 'P2', 10);" +
                "INSERT INTO titulos VALUES (1, 1, 1, 77, 30, " + saldo_titulo.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", true);" +
                "INSERT INTO corrente VALUES (1, 77, 500, 2, false, true);");
        }

        [Fact]
        public void inutilizacao_estorna_o_pedido()
        {
            Janela.Executa(j =>
            {
                int a = numero++;
                Janela.Nota(a);
                Pedido(a, 30);
                j.Autoriza(Janela.CNPJ);
                j.Acessa();
                Inutiliza(j, a, a);
                Assert.Contains("Estorno realizado com sucesso !!!", j.mensagens);
                // Postgres concatenates booleans as "false", so the text is normalised before
                // comparing.
                Assert.Equal("False False False", Janela.Sql("SELECT situacao || ' ' || caixa || ' ' || atualizou_estoque FROM pedido").ToString().Replace("false", "False"));
                Assert.Equal(0L, Janela.Sql("SELECT count(*) FROM pedido_item WHERE atualizou_estoque"));
                Assert.Equal(-1, Janela.Sql("SELECT caixa_id FROM caixa_movimento"));
                // P1 gets its 2.5 units back (10 to 12.5), while P2, whose stock flag was false,
                // stays at 10. The numeric text keeps three decimals.
                Assert.Equal("12.500 10.000", Janela.Sql("SELECT string_agg(quantidade::text, ' ' ORDER BY codigo) FROM estoque"));
                Assert.Equal(false, Janela.Sql("SELECT situacao FROM titulos"));
                Assert.Equal(false, Janela.Sql("SELECT status FROM corrente"));
            });
        }

        [Fact]
        public void titulo_ja_baixado_avisa_e_mantem_titulos()
        {
            Janela.Executa(j =>
            {
                int a = numero++;
                Janela.Nota(a);
                // A bill balance of 10 instead of 30, with the order's stock flag cleared, makes
                // voiding warn that bills were already paid. Stock, bill and account are left
                // untouched.
                Pedido(a, 10);
                Janela.Sql("UPDATE pedido SET atualizou_estoque = false");
                j.Autoriza(Janela.CNPJ);
                j.Acessa();
                Inutiliza(j, a, a);
                Assert.Contains("Já foi realizado baixa(s) de título(s) para esta nota !!! Favor fazer o estorno do(s) título(s) manualmente !!!", j.mensagens);
                Assert.Equal("10.000 10.000", Janela.Sql("SELECT string_agg(quantidade::text, ' ' ORDER BY codigo) FROM estoque"));
                Assert.Equal(true, Janela.Sql("SELECT situacao FROM titulos"));
                Assert.Equal(true, Janela.Sql("SELECT status FROM corrente"));
            });
        }
    }
}
