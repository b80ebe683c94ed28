/*
 * Screen handlers for monitoring and sending electronic invoices (model 55) to SEFAZ. They cover
 * the pending-lot grid, an admin password gate, tray minimising, a timer for automatic
 * transmission, cancellation and number-range voiding (inutilização), XML signing and schema
 * validation, loading the certificate, the service status check, and sending a lot. Most
 * operations read the company row from TableDadosEmpresa, build SQL into the shared str_sql, and
 * drive the shared nf_e object, whose TpEmis, xModelo and vUF must be set before each webservice
 * call. Lot sending runs on backgroundWorker1 and cancellation on backgroundWorker2; their
 * Completed handlers restore tabControl1 and hide the loading panel. Results flow through the
 * shared fields numero_recibo, informacao_critica, erro_geral, nota_scan and arr_notas.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using System.Xml;
using System.Data;

namespace Monitoracao_nfe
{
    public partial class Form1 : Form
    {
        #region FUNCIONAMENTO DO SISTEMA
        private void grid_pendentes_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only the button in column 1 reacts. The receipt is read from the binding source's
            // current row rather than from e.RowIndex, and it is stored in the shared
            // numero_recibo that consultando_notas_lote uses.
            if (e.ColumnIndex == 1)
            {
                numero_recibo = ((DataRowView)PendentesBindingSource.Current)["recibo"].ToString().Trim();
                consultando_notas_lote();
            }
        }
        #endregion
        #region CHAMADA PARA TELA ALTERAR CNPJ/CPF
        private void pictureBox_logo_welnozo_Click(object sender, EventArgs e)
        {
            // Hides the tabs and shows the password panel. The box is cleared so a password typed
            // earlier never carries over.
            tabControl1.Visible = false;
            panel_autorizar_sistema.Visible = true;
            txt_senha_alterar_sistema.Text = "";
            txt_senha_alterar_sistema.Focus();
        }

        private void pictureBox_fechar_panel_alterar_sistema_Click(object sender, EventArgs e)
        {
            tabControl1.Visible = true;
            panel_autorizar_sistema.Visible = false;
        }

        private void btn_liberar_sistema_Click(object sender, EventArgs e)
        {
            // The trimmed input must equal the fixed literal exactly, including case, because
            // String.Compare with no options is case-sensitive.
            if (String.Compare(txt_senha_alterar_sistema.Text.Trim(), "SENHA_ADMIN") == 0 )
            {
                panel_autorizar_sistema.Visible = false;
                if (MessageBox.Show("Deseja autorizar CNPJ/CPF ?", "Atenção !!!", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // The dialog is shown modally, so the code below runs only after it closes.
                    Mo_01_00 ag = new Mo_01_00();
                    ag.ShowDialog();
                    ag.Dispose(); // sem isso o finalizador do Mono descarta o diálogo fora da thread da interface e derruba o programa
                }
            }
            else
            {
                MessageBox.Show("Senha Inválida !!!", "Erro !!!", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        #endregion
        #region FUSO HORARIO
        private void comboBox_fuso_horario_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Persists the combo's selected index, not an offset value, and saves at once so the
            // choice survives a restart.
            Monitoracao_nfe.Properties.Settings.Default["fuso_horario"] = comboBox_fuso_horario.SelectedIndex;
            Monitoracao_nfe.Properties.Settings.Default.Save();
        }
        #endregion
        #region MINIMIZA PARA TASKBAR
        private void Form1_Resize(object sender, EventArgs e)
        {
            // Minimising hides the form so only the tray icon remains; notifyIcon1_MouseClick
            // brings it back.
            if (WindowState == FormWindowState.Minimized)
                Hide();
            else if (!Visible && IsHandleCreated) // Mono: volta a Normal só depois do Show() do ícone
                Show();
        }

        private void notifyIcon1_MouseClick(object sender, MouseEventArgs e)
        {
            // Show comes before restoring the state, which lets Form1_Resize see a visible form
            // and skip its own Show call.
            Show();
            WindowState = FormWindowState.Normal;
        }
        #endregion
        #region SELECIONA NOTAS SEM CRITICA NO LOTE
        /// <summary>
        /// Re-reads the note's status from the database just before an operation, so a change made
        /// elsewhere since the grid was loaded is caught. Expected status: TRANSMISSAO needs 1,
        /// CANCELAMENTO needs 2, INUTILIZACAO needs 4 or 7. Any other tipo_ passes unchecked. A
        /// missing row throws on Rows[0] and is reported through the catch as false.
        /// </summary>
        bool verifica_situacao_atual(int nota_,string tipo_)
        {
            bool sit = true;
            int situacao = 0;
            str_sql = "SELECT situacao FROM atividade_economica WHERE empresa_id=" + TableDadosEmpresa.Rows[0]["record_id"].ToString() + " AND nota=" + nota_.ToString();
            try
            {
                situacao = Convert.ToInt32(sql_.RetornaDataSet(str_sql).Tables[0].Rows[0]["situacao"]);
                if (tipo_ == "TRANSMISSAO")
                {
                    if (situacao != 1)
                        sit = false;
                }
                else
                {
                    if (tipo_ == "CANCELAMENTO")
                    {
                        if (situacao != 2)
                            sit = false;
                    }
                    else
                    {
                        if (tipo_ == "INUTILIZACAO")
                        {
                            if (situacao != 4 && situacao != 7)
                                sit = false;
                        }
                    }
                }
                // A mismatch warns the user to refresh and returns false. Callers such as
                // enviar_lote then stop the whole operation.
                if (sit == false)
                    MessageBox.Show("A situação da nota " + nota_.ToString().Trim() + " foi alterada !!!\n\nClique no botão atualizar !!!", "Aviso !!!", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                sit = false;
                MessageBox.Show("Não foi possível verificar a situação da nota " + nota_.ToString().Trim() + " !!!\n\n[Erro]\n" + ex.Message, "Erro !!!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return sit;
        }
        #endregion
        #region CONFIRMA RECIBO
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs the whole lot submission off the UI thread while panel_carregando is shown.
            enviar_lote();
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs back on the UI thread once enviar_lote returns or throws, restoring the tabs
            // that were hidden before the worker started.
            panel_carregando.Visible = false;
            tabControl1.Visible = true;
        }
        #endregion
        #region TIMER
        private void StartTimer()
        {
            // The setting is in minutes and Interval in milliseconds. For example, 5 minutes gives
            // 5 × 60000 = 300000 ms between automatic runs.
            timer1.Interval = Monitoracao_nfe.Properties.Settings.Default.minutos_transmissao * 60000;
            timer1.Start();
            // tempo_restante holds the moment the next run is due, and timer_contagem counts down
            // toward it.
            tempo_restante = DateTime.Now.AddMinutes(Monitoracao_nfe.Properties.Settings.Default.minutos_transmissao);
            timer_contagem.Start();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // An automatic cycle repeats the manual steps in order: refresh the data, tick every
            // note, then transmit. Ticking before the refresh would act on stale rows.
            btn_acessar_Click(sender, e);
            seleciona_notas_sem_critica();
            btn_transmitir_lote_Click(sender, e);
        }

        private void seleciona_notas_sem_critica()
        {
            checkBox_selecionar_todas.Checked = true;
            // Calling the handler directly makes it run even when the box was already checked,
            // because assigning the same Checked value raises no event.
            checkBox_selecionar_todas_CheckedChanged(null, EventArgs.Empty);
        }

        private void timer_contagem_Tick(object sender, EventArgs e)
        {
            // Now minus the due time is negative while the run is pending, so the minus signs are
            // removed. For example, 2 min 30 s left gives -2 and -30, shown as "2:30". Seconds are
            // not zero-padded, so 2 min 5 s shows "2:5".
            TimeSpan ts = DateTime.Now.Subtract(tempo_restante);
            label_tempo_restante.Text = ts.Minutes.ToString().Replace("-", "") + ":" + ts.Seconds.ToString().Replace("-", "");
        }
        #endregion
        #region CANCELAMENTO
        private void btn_cancelamento_pesquisar_nota_Click(object sender, EventArgs e)
        {
            // The masked box pads with '_', so stripping those tells an untouched mask from a
            // typed number.
            if (string.IsNullOrEmpty(txt_cancelamento_nota.Text.Trim(new char[] { '_' })))
            {
                limpa_campos_cancelamento();
                MessageBox.Show("Entre com o número da nota que deseja cancelar !!!", "Aviso!!!", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                int nota_cancelamento = Convert.ToInt32(txt_cancelamento_nota.Text.Trim(new char[] { '_' }).Trim());
                str_sql = "SELECT xml,situacao FROM atividade_economica WHERE  empresa_id=" + TableDadosEmpresa.Rows[0]["record_id"].ToString() + "  AND nota=" + nota_cancelamento.ToString();
                System.Data.DataTable tabela_nfe = sql_.RetornaDataSet(str_sql).Tables[0];
                if (tabela_nfe.Rows.Count == 0)
                {
                    limpa_campos_cancelamento();
                    MessageBox.Show("Não foi possível localizar a nota informada !!!", "Aviso!!!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    string msg = "";
                    // Status codes decide whether cancellation may go ahead. 1, 4 and 7 were never
                    // sent; 3 is already cancelled; 5 is voided; 6 is awaiting a lot query. Only a
                    // status with no message here, such as 2, reaches the XML parsing below.
                    if (Convert.ToInt32(tabela_nfe.Rows[0]["situacao"]) == 1 || Convert.ToInt32(tabela_nfe.Rows[0]["situacao"]) == 4 || Convert.ToInt32(tabela_nfe.Rows[0]["situacao"]) == 7)
                        msg = "Nota não foi transmitida para a SEFAZ";
                    if (Convert.ToInt32(tabela_nfe.Rows[0]["situacao"]) == 3)
                        msg = "Nota já está cancelada na SEFAZ";
                    if (Convert.ToInt32(tabela_nfe.Rows[0]["situacao"]) == 5)
                        msg = "Nota já foi inutilizada";
                    if (Convert.ToInt32(tabela_nfe.Rows[0]["situacao"]) == 6)
                        msg = "Nota pendente de consulta na SEFAZ";
                    if (!string.IsNullOrEmpty(msg))
                    {
                        limpa_campos_cancelamento();
                        MessageBox.Show(msg, "Aviso!!!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        System.Data.DataSet dataSet1 = new System.Data.DataSet();
                        // ReadXml turns the stored XML into one DataTable per element name, so
                        // dest, ide, infProt and infNFe are read as tables. The XML must already
                        // contain the authorisation protocol (infProt) for nProt to be found.
                        XmlTextReader reader = new XmlTextReader(new StringReader(tabela_nfe.Rows[0]["xml"].ToString()));
                        dataSet1.ReadXml(reader);

                        label_cancelamento_nome_cliente.Text = dataSet1.Tables["dest"].Rows[0]["xNome"].ToString();
                        label_cancelamento_numero_nota.Text = dataSet1.Tables["ide"].Rows[0]["nNF"].ToString();
                        label_cancelamento_numero_protocolo.Text = dataSet1.Tables["infProt"].Rows[0]["nProt"].ToString();
                        // The infNFe id holds a three-character prefix before the 44-digit access
                        // key, which the Substring removes.
                        label_cancelamento_chave.Text = dataSet1.Tables["infNFe"].Rows[0]["id"].ToString().Substring(3);
                        try
                        {
                            // First tries the older dEmi field in yyyy-MM-dd form, rearranging it
                            // to dd/MM/yyyy. When dEmi is absent, the catch falls back to the
                            // dhEmi date-time.
                            label_cancelamento_emissao_nota.Text = dataSet1.Tables["ide"].Rows[0]["dEmi"].ToString().Substring(8, 2) + "/" + dataSet1.Tables["ide"].Rows[0]["dEmi"].ToString().Substring(5, 2) + "/" + dataSet1.Tables["ide"].Rows[0]["dEmi"].ToString().Substring(0, 4);
                        }
                        catch
                        {
                            try
                            {
                                label_cancelamento_emissao_nota.Text = Convert.ToDateTime(dataSet1.Tables["ide"].Rows[0]["dhEmi"]).ToString("dd/MM/yyyy");
                            }
                            catch
                            {
                                // Last resort: the access key carries the year at positions 2–3
                                // and the month at 4–5, right after the two-digit state code, so
                                // only "MM/yy" can be shown.
                                label_cancelamento_emissao_nota.Text = label_cancelamento_chave.Text.Substring(4, 2) + "/" + label_cancelamento_chave.Text.Substring(2, 2);
                            }
                        }
                        //TIPO EMISSÃO
                        if (Convert.ToInt16(dataSet1.Tables["ide"].Rows[0]["tpEmis"]) == 6 || Convert.ToInt16(dataSet1.Tables["ide"].Rows[0]["tpEmis"]) == 7)
                        {
                            // tpEmis 6 or 7 marks a contingency issue. nota_scan carries that to
                            // backgroundWorker2_DoWork so the cancellation event uses the same
                            // mode.
                            nota_scan = true;
                            label_cancelamento_tipo_emissao.Text = "Contingência";
                            label_cancelamento_tipo_emissao.ForeColor = Color.Orange;
                        }
                        else
                        {
                            nota_scan = false;
                            label_cancelamento_tipo_emissao.Text = "NORMAL";
                            label_cancelamento_tipo_emissao.ForeColor = Color.Green;
                        }
                        // The justification box is enabled only after a note has been found and
                        // parsed. Every failure path above calls limpa_campos_cancelamento, which
                        // disables it again.
                        txt_cancelamento_justificativa.Enabled = true;
                        txt_cancelamento_justificativa.Focus();
                    }
                }
            }
        }

        private void txt_cancelamento_nota_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter in the note box behaves like clicking the search button.
                btn_cancelamento_pesquisar_nota_Click(sender, e);
            }
        }

        /// <summary>
        /// Every change is posted with BeginInvoke, so it can be called from a non-UI thread. The
        /// changes take effect when the UI thread next processes messages, not before this method
        /// returns. Each control's handle must already exist.
        /// </summary>
        private void limpa_campos_cancelamento()
        {
            label_cancelamento_numero_nota.BeginInvoke(new MethodInvoker(() =>
            {
                label_cancelamento_numero_nota.Text = "";
            }));
            label_cancelamento_nome_cliente.BeginInvoke(new MethodInvoker(() =>
            {
                label_cancelamento_nome_cliente.Text = "";
            }));
            label_cancelamento_emissao_nota.BeginInvoke(new MethodInvoker(() =>
            {
                label_cancelamento_emissao_nota.Text = "";
            }));
            label_cancelamento_numero_protocolo.BeginInvoke(new MethodInvoker(() =>
            {
                label_cancelamento_numero_protocolo.Text = "";
            }));
            label_cancelamento_chave.BeginInvoke(new MethodInvoker(() =>
            {
                label_cancelamento_chave.Text = "";
            }));
            label_cancelamento_tipo_emissao.BeginInvoke(new MethodInvoker(() =>
            {
                label_cancelamento_tipo_emissao.Text = "";
            }));
            txt_cancelamento_justificativa.BeginInvoke(new MethodInvoker(() =>
            {
                txt_cancelamento_justificativa.Text = ""; 
            }));
            txt_cancelamento_justificativa.BeginInvoke(new MethodInvoker(() =>
            {
                txt_cancelamento_justificativa.Enabled = false;
            }));
        }

        private void txt_cancelamento_justificativa_TextChanged(object sender, EventArgs e)
        {
            label_caracteres.Text = txt_cancelamento_justificativa.Text.Length.ToString();
            // Sending is allowed only with at least 15 characters of justification;
            // label_caracteres shows the live count.
            if (txt_cancelamento_justificativa.Text.Length > 14)
                btn_envio_cancelamento.Enabled = true;
            else
                btn_envio_cancelamento.Enabled = false;
        }

        private void btn_envio_cancelamento_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Deseja realmente cancelar a nota selecionada ?", "Atenção !!!", MessageBoxButtons.YesNo, MessageBoxIcon.Question)== System.Windows.Forms.DialogResult.Yes)
            {
                tabControl1.Visible = false;
                // The tabs are hidden before the worker starts, and
                // backgroundWorker2_RunWorkerCompleted brings them back.
                panel_carregando.Visible = true;
                backgroundWorker2.RunWorkerAsync();
            }
        }

        private void backgroundWorker2_DoWork(object sender, DoWorkEventArgs e)
        {
            if (nota_scan)
            {
                // Contingency notes choose type 6 for the listed states and 7 for the others.
                // Contains works on the space-separated text, so any two-letter state code in the
                // list matches.
                if ("AC AL AP DF ES MG PB RJ RN RO RR RS SC SE SP TO".Contains(TableDadosEmpresa.Rows[0]["estado"].ToString()))
                    nf_e.TpEmis = 6;
                else
                    nf_e.TpEmis = 7;
            }
            else
                nf_e.TpEmis = 1;

            // The event is sent only when the event-cancellation option is selected; otherwise the
            // worker does nothing beyond setting TpEmis. 110111 is the NF-e cancellation event
            // type, and sequence 1 is its first occurrence.
            if (radioButton_cancelamento_evento.Checked)
            {
                nf_e.xModelo = "55";
                nf_e.evento(label_cancelamento_chave.Text.Trim(), 1, "110111", txt_cancelamento_justificativa.Text.Trim(), TableDadosEmpresa.Rows[0]["cgc_cic"].ToString().Trim(), label_cancelamento_numero_protocolo.Text.Trim());
                retorno_cancelamento_evento();
            }
        }

        private void backgroundWorker2_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            tabControl1.Visible = true;
            panel_carregando.Visible = false;
        }
        #endregion
        #region INUTILIZAÇÃO
        private void txt_inutilizacao_nota_inicial_Leave(object sender, EventArgs e)
        {
            // Copies the start number to the end number when the user leaves the box, so by
            // default the range covers a single note.
            txt_inutilizacao_nota_final.Text = txt_inutilizacao_nota_inicial.Text.Trim();
        }

        private void btn_inutilizacao_justificar_Click(object sender, EventArgs e)
        {
            // Cleared first so a failed check never leaves rows from an earlier range for
            // retorno_inutilizacao.
            TableIntervaloInutilizacao.Clear();
            if (string.IsNullOrEmpty(txt_inutilizacao_nota_inicial.Text.Trim()) || string.IsNullOrEmpty(txt_inutilizacao_nota_final.Text.Trim()))
            {
                MessageBox.Show("Campos nota inicial e nota final são de preenchimento obrigatório !!!", "ERRO !!!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                desabilita_campos_inutilizacao();
            }
            else
            {
                // The range must be ascending. For example, 120 to 110 is rejected before any
                // query runs.
                if (Convert.ToInt32(txt_inutilizacao_nota_inicial.Text.Trim()) > Convert.ToInt32(txt_inutilizacao_nota_final.Text.Trim()))
                {
                    MessageBox.Show("Nota inicial não pode ser maior que nota final !!!", "ERRO !!!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    desabilita_campos_inutilizacao();
                }
                else
                {
                    str_sql = "SELECT * FROM atividade_economica WHERE  empresa_id =" + TableDadosEmpresa.Rows[0]["record_id"].ToString() + "  AND nota BETWEEN  '" + Convert.ToInt32(txt_inutilizacao_nota_inicial.Text.Trim()).ToString() + "' AND '" + Convert.ToInt32(txt_inutilizacao_nota_final.Text.Trim()).ToString() + "'";
                    TableIntervaloInutilizacao = sql_.RetornaDataSet(str_sql).Tables[0];
                    string msg = null;
                    bool nota_inicial = false;
                    bool nota_final = false;
                    // Every row in the range is checked. A blocking status (2 authorised, 3
                    // cancelled, 5 voided, 6 awaiting query) sets msg, and a later row overwrites
                    // an earlier message, so only the last problem is shown.
                    if (TableIntervaloInutilizacao.Rows.Count > 0)
                    {
                        for (int item = 0; item < TableIntervaloInutilizacao.Rows.Count; item++)
                        {
                            if (Convert.ToInt32(TableIntervaloInutilizacao.Rows[item]["situacao"]) == 2)
                                msg = "Nota " + TableIntervaloInutilizacao.Rows[item]["nota"].ToString().Trim() + " já foi autorizada na SEFAZ";
                            if (Convert.ToInt32(TableIntervaloInutilizacao.Rows[item]["situacao"]) == 3)
                                msg = "Nota " + TableIntervaloInutilizacao.Rows[item]["nota"].ToString().Trim() + " já está cancelada na SEFAZ";
                            if (Convert.ToInt32(TableIntervaloInutilizacao.Rows[item]["situacao"]) == 5)
                                msg = "Nota " + TableIntervaloInutilizacao.Rows[item]["nota"].ToString().Trim() + " já foi inutilizada";
                            if (Convert.ToInt32(TableIntervaloInutilizacao.Rows[item]["situacao"]) == 6)
                                msg = "Nota " + TableIntervaloInutilizacao.Rows[item]["nota"].ToString().Trim() + " pendente de consulta na SEFAZ";
                            if (TableIntervaloInutilizacao.Rows[item]["nota"].ToString().Trim() == txt_inutilizacao_nota_inicial.Text.Trim(new char[] { '_' }))
                                nota_inicial = true;
                            if (TableIntervaloInutilizacao.Rows[item]["nota"].ToString().Trim() == txt_inutilizacao_nota_final.Text.Trim(new char[] { '_' }))
                                nota_final = true;
                        }
                        // Both ends of the range must exist in the database. A gap in the middle
                        // is not detected, because only rows that exist are looped over.
                        if (!nota_inicial || !nota_final)
                            msg = "Não foi possível localizar nota inicial/final no banco de dados !!!";
                    }
                    else
                    {
                        msg = "Não foi possível localizar nota(s) no banco de dados !!!";
                    }

                    if (!string.IsNullOrEmpty(msg))
                    {
                        desabilita_campos_inutilizacao();
                        MessageBox.Show(msg, "Aviso !!!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        // The justification becomes editable only when the whole range has passed
                        // the checks; sending stays locked until it reaches 15 characters.
                        txt_inutilizacao_justificativa.Enabled = true;
                        txt_inutilizacao_justificativa.Focus();
                    }
                }
            }
        }

        private void txt_inutilizacao_justificativa_TextChanged(object sender, EventArgs e)
        {
            label_caracteres2.Text = txt_inutilizacao_justificativa.Text.Length.ToString();
            // Uses the same 15-character minimum as the cancellation justification.
            if (txt_inutilizacao_justificativa.Text.Length > 14)
                btn_inutilizacao_enviar_sefaz.Enabled = true;
            else
                btn_inutilizacao_enviar_sefaz.Enabled = false;
        }

        private void txt_inutilizacao_nota_inicial_Enter(object sender, EventArgs e)
        {
            // Editing either range box relocks the justification and the send button, forcing a
            // new check of the range before sending.
            desabilita_campos_inutilizacao();
        }

        private void txt_inutilizacao_nota_final_Enter(object sender, EventArgs e)
        {
            desabilita_campos_inutilizacao();
        }

        private void desabilita_campos_inutilizacao()
        {
            txt_inutilizacao_justificativa.Text = "";
            txt_inutilizacao_justificativa.Enabled = false;
            btn_inutilizacao_enviar_sefaz.Enabled = false;
        }

        private void btn_inutilizacao_enviar_sefaz_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Deseja realmente inutilizar a(s) nota(s) no intervalo especificado ?", "Atenção !!!", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                nf_e.TpEmis = 1;
                nf_e.xModelo = "55";
                //recupera serie
                str_sql = "SELECT campo_string FROM empresa_parametro WHERE  empresa_id=" + TableDadosEmpresa.Rows[0]["record_id"].ToString() + "  AND item=33";
                System.Data.DataTable tb = sql_.RetornaDataSet(str_sql).Tables[0];

                // Builds the voiding id from the state code, two-digit year, CNPJ/CPF, model 55,
                // series padded to 3 digits, and start and end numbers padded to 9 digits. For
                // example, series "1" becomes "001" and note "150" becomes "000000150". nf_e.vUF
                // must already have been set, for example by verifica_status.
                string chave_inutilizacao = nf_e.vUF.ToString();
                chave_inutilizacao += DateTime.Now.ToString("yy");
                chave_inutilizacao += TableDadosEmpresa.Rows[0]["cgc_cic"].ToString().Trim();
                chave_inutilizacao += "55";
                chave_inutilizacao += tb.Rows[0]["campo_string"].ToString().Trim().PadLeft(3, '0');
                chave_inutilizacao += txt_inutilizacao_nota_inicial.Text.PadLeft(9, '0');
                chave_inutilizacao += txt_inutilizacao_nota_final.Text.PadLeft(9, '0');

                nf_e.inutilizacao(chave_inutilizacao.Trim(), tb.Rows[0]["campo_string"].ToString().Trim().PadLeft(3, '0'), txt_inutilizacao_nota_inicial.Text.PadLeft(9, '0'), txt_inutilizacao_nota_final.Text.PadLeft(9, '0'), txt_inutilizacao_justificativa.Text.Trim(), TableDadosEmpresa.Rows[0]["cgc_cic"].ToString().Trim());
                // TableIntervaloInutilizacao still holds the rows checked by
                // btn_inutilizacao_justificar_Click. The range boxes are not re-validated here, so
                // editing them relocks the send button through their Enter handlers.
                retorno_inutilizacao(TableIntervaloInutilizacao);
            }
        }
        #endregion
        #region ASSINA XML
        /// <summary>
        /// Signs the infNFe element with the loaded certificate. A return starting with "0" means
        /// success, and the rest is the signed XML. Any other non-empty return is the error text,
        /// saved to informacao_critica. An empty return sets erro_geral. In every failure case an
        /// empty string is returned, so callers test for empty.
        /// </summary>
        public string AssinaXML(string arquivoXml)
        {
            string arquivo = "";

            string ret = nf_e.RotinaAssinatura(arquivoXml, nf_e.oCertificado,"infNFe");  

            if (!string.IsNullOrEmpty(ret))
            {
                if (ret.Substring(0, 1) == "0")
                {
                    arquivo = ret.Substring(1);
                }
                else
                    informacao_critica = ret;
            }
            else
            {
                erro_geral = true;
                MessageBox.Show("Problemas com o certificado !!!", "Erro !!!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return arquivo;
        }
        #endregion 
        #region VALIDA XML
        private bool valida_xml(string XML_)
        {
            bool ret = false;
            string critica = null;

            //verfica versao xml
            if (XML_.Contains("versao=\"4.00\""))
            {
                nf_e.cVersaoDados = "4.00";
            }
            else
            {
                nf_e.cVersaoDados = "3.10";
            }

            // TipoArquivoXML identifies the document type. Codes 1–7 are accepted and give the
            // schema file name in cArquivoSchema; anything else is reported with the returned
            // description.
            nf_e.TipoArquivoXML(XML_);
            if (nf_e.nRetornoTipoArq >= 1 && nf_e.nRetornoTipoArq <= 7)
            {
                if (nf_e.cVersaoDados == "3.10")
                    critica = nf_e.ValidarXML(XML_, System.AppDomain.CurrentDomain.BaseDirectory + @"nota_eletronica\schemas3\" + nf_e.cArquivoSchema);
                else
                    critica = nf_e.ValidarXML(XML_, System.AppDomain.CurrentDomain.BaseDirectory + @"nota_eletronica\schemas4\" + nf_e.cArquivoSchema);

                // Valid only when the schema check returns no critique. Any critique, from the
                // schema or from the type check, ends up in informacao_critica for the caller.
                if (string.IsNullOrEmpty(critica))
                    ret = true;
            }
            else
            {
                critica = nf_e.cRetornoTipoArq;
                MessageBox.Show("XML INCONSISTENTE !!!\n\n[Erro]\n" + nf_e.cRetornoTipoArq, "Erro !!!", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            if (!string.IsNullOrEmpty(critica))
            {
                informacao_critica = critica;
            }
            return ret;
        }
        #endregion
        #region CARREGA CERTIFICADO
        private void btn_selecionar_certificado_Click(object sender, EventArgs e)
        {
            // A new nota_eletronica replaces the current one, so values set earlier on nf_e such
            // as vUF and TpEmis are lost. The form then closes so the program starts over with the
            // new certificate.
            nf_e = new nota_eletronica("4.00");
            nf_e.utilizar_ssl = ckSSL.Checked;
            if (nf_e.SelecionarCertificado())
            {                
                // The subject name is saved so carrega_certificado can find the same certificate
                // in the store on the next start.
                Monitoracao_nfe.Properties.Settings.Default["certificado_nfe"] = nf_e.oCertificado.Subject;
                Monitoracao_nfe.Properties.Settings.Default.Save();
                txt_certificado.Text = "[Sujeito]";
                txt_certificado.Text += System.Environment.NewLine + nf_e.oCertificado.Subject;
                txt_certificado.Text += System.Environment.NewLine;
                txt_certificado.Text += System.Environment.NewLine;
                txt_certificado.Text += "[Validade]";
                txt_certificado.Text += System.Environment.NewLine + nf_e.oCertificado.GetExpirationDateString();
                MessageBox.Show("O formulário será fechado para realizar validações com o certificado selecionado !!!", "ERRO !!!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.Close();
            }
        }
        
        private void carrega_certificado()
        {
            try
            {
                X509Store store = new X509Store("MY", StoreLocation.CurrentUser);
                store.Open(OpenFlags.OpenExistingOnly);
                X509Certificate2Collection collection = store.Certificates;
                // Searches the current user's personal store by the exact subject name saved
                // earlier, including expired certificates (validOnly false).
                X509Certificate2Collection collection1 = collection.Find(X509FindType.FindBySubjectDistinguishedName, Monitoracao_nfe.Properties.Settings.Default["certificado_nfe"].ToString().Trim(), false);
                // No match leaves nf_e.oCertificado and the text box unchanged and shows no
                // message. Only an exception clears the saved subject and sets erro_geral.
                if (collection1.Count == 0)
                { }
                else
                {
                    nf_e.oCertificado = collection1[0];
                    txt_certificado.Text = "[Sujeito]";
                    txt_certificado.Text += System.Environment.NewLine + nf_e.oCertificado.Subject;
                    txt_certificado.Text += System.Environment.NewLine;
                    txt_certificado.Text += System.Environment.NewLine;
                    txt_certificado.Text += "[Validade]";
                    txt_certificado.Text += System.Environment.NewLine + nf_e.oCertificado.GetExpirationDateString();
                }
            }
            catch (Exception)
            {
                Monitoracao_nfe.Properties.Settings.Default["certificado_nfe"] ="";
                Monitoracao_nfe.Properties.Settings.Default.Save();
                erro_geral = true;
                MessageBox.Show("Não foi possível localizar o certificado padrão !!!\n\nVá em certificado e selecione o certificado para emissão da Carta de Correção Eletrônica !!!", "ERRO !!!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion
        #region STATUS SERVIÇO
        private bool verifica_status()
        {
            bool ret = false;
            nf_e.xModelo = "55";
            // Municipality codes begin with the two-digit state code, so the first two digits of
            // the code returned for the company's state give vUF. That value is reused later by
            // the voiding id.
            nf_e.vUF = Convert.ToInt32(nf_e.codigo_municipio(TableDadosEmpresa.Rows[0]["estado"].ToString().Trim()).ToString().Substring(0, 2));

            // A non-empty ErroRetorno means the call itself failed. Otherwise the response text
            // starts with the SEFAZ status code, and 107 counts as service running.
            string envio =  nf_e.VerStatusServico();
            if (!string.IsNullOrEmpty(nf_e.ErroRetorno))
            {
                MessageBox.Show("Problemas ao verificar status com a SEFAZ !!!\n\n[Erro]\n" + nf_e.ErroRetorno, "Erro !!!", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                if (envio.Substring(0, 3) == "107")
                {
                    // Image 0 marks the service as available and image 1 as a problem. The method
                    // returns true only for the 107 case.
                    pictureBox_status.Image = imageList1.Images[0];
                    ret = true;
                }
                else
                {
                    pictureBox_status.Image = imageList1.Images[1];
                    MessageBox.Show("Problemas ao verificar status com a SEFAZ !!!\n\n[Erro]\n" + envio, "Erro !!!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            return ret;
        }
        #endregion
        #region WEBSERVICE METODOS
        #region ENVIAR LOTE
        private void enviar_lote()
        {
            // arr_notas lists the notes included in this lot, so retorno_lote can mark exactly
            // those notes with the receipt.
            arr_notas.Clear();

            bool envia = true;

            string notas_assinadas = null;
            for (int item = 0; item < TableEnvio.Rows.Count; item++)
            {
                // Only rows ticked in "enviar" are sent. The first note whose status is no longer
                // 1 stops the loop and cancels the whole send, but notes before it already had
                // their signed XML saved.
                if ((bool)TableEnvio.Rows[item]["enviar"])
                {
                    if (!verifica_situacao_atual(Convert.ToInt32(TableEnvio.Rows[item]["n_nota"]), "TRANSMISSAO"))
                    {
                        envia = false;
                        break;
                    }
                    else 
                    {
                        //salva xml assinado
                        str_sql = "UPDATE atividade_economica SET xml='" + TableEnvio.Rows[item]["xml_assinado"].ToString().Trim().Replace("'", "''") + "'  WHERE empresa_id=" + TableDadosEmpresa.Rows[0]["record_id"].ToString() + "  AND nota=" + TableEnvio.Rows[item]["n_nota"].ToString().Trim();
                        sql_.RetornaUpdate(str_sql);

                        notas_assinadas += TableEnvio.Rows[item]["xml_assinado"].ToString();
                        arr_notas.Add(TableEnvio.Rows[item]["n_nota"].ToString());
                    }
                }
            }
            if (envia)
            {
                if (!string.IsNullOrEmpty(notas_assinadas))
                {
                    // The signed documents are joined one after another, so each XML declaration
                    // is removed to leave a single body for the lot envelope.
                    notas_assinadas = notas_assinadas.Replace("<?xml version=\"1.0\" encoding=\"utf-8\"?>", "");
                    //enviar xml para sefaz
                    int idlote = 1;
                    // Uses the same contingency choice (6 or 7 by state, else 1) as cancellation,
                    // driven by nota_scan.
                    if (nota_scan)
                    {
                        if ("AC AL AP DF ES MG PB RJ RN RO RR RS SC SE SP TO".Contains(TableDadosEmpresa.Rows[0]["estado"].ToString()))
                            nf_e.TpEmis = 6;
                        else
                            nf_e.TpEmis = 7;
                    }
                    else
                        nf_e.TpEmis = 1;
                    nf_e.xModelo = "55";
                    nf_e.Recepcao(notas_assinadas, idlote);               
                    // ErroRetorno reports a communication failure. The message appears only in
                    // MANUAL mode, so automatic timer runs fail without a dialog and the notes
                    // keep their status.
                    if (!string.IsNullOrEmpty(nf_e.ErroRetorno))
                    {
                        if (label_modo_ativado.Text == "MANUAL")
                            MessageBox.Show("Problemas de comunicação com a SEFAZ !!!\n\n[Erro]\n" + nf_e.ErroRetorno, "Erro !!!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        // The lot is queried only when retorno_lote accepted it and produced a
                        // receipt. A synchronous response leaves numero_recibo null, so no query
                        // follows.
                        if (retorno_lote())
                        {
                            if (!string.IsNullOrEmpty(numero_recibo))
                            {
                                consultando_notas_lote();
                            }
                        }
                    }
                }
            }        
        }
        #endregion
        #region RETORNO LOTE DE NFe
        /// <summary>
        /// Reads SEFAZ's reply to the lot. numero_recibo is cleared first so enviar_lote never
        /// queries a receipt left from an earlier run. An empty reply returns true with no receipt.
        /// </summary>
        private bool retorno_lote()
        {
            bool ret = true;
            numero_recibo = null;
            System.Data.DataSet dataSet1 = new System.Data.DataSet();
            if (!string.IsNullOrEmpty(nf_e.vStrXmlRetorno))
            {
                XmlTextReader reader = new XmlTextReader(new StringReader(nf_e.vStrXmlRetorno));
                dataSet1.ReadXml(reader);

                // A reply containing nRec is an asynchronous acceptance. Status 103 means the lot
                // was received, and anything else is a rejection shown with its reason, plus the
                // protocol reason when infProt is present.
                if (nf_e.vStrXmlRetorno.Contains("nRec")) 
                {
                    if (dataSet1.Tables["retEnviNFe"].Rows[0]["cStat"].ToString() != "103")
                    {
                        ret = false;
                        string motivo = "";
                        if (dataSet1.Tables.Contains("infProt"))
                        {
                            motivo = "\n" + dataSet1.Tables["infProt"].Rows[0]["xMotivo"].ToString();
                        }
                        if (label_modo_ativado.Text == "MANUAL")
                            MessageBox.Show(dataSet1.Tables["retEnviNFe"].Rows[0]["xMotivo"].ToString() + motivo, "Aviso !!!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        numero_recibo = dataSet1.Tables["infRec"].Rows[0]["nRec"].ToString();
                        if (!string.IsNullOrEmpty(numero_recibo))
                        {
                            for (int item = 0; item < arr_notas.Count; item++) 
                            {
                                // Each sent note moves to status 6 (awaiting query), with the
                                // receipt kept in mensagem. This lets the pending grid query it
                                // later through grid_pendentes_CellContentClick.
                                str_sql = "UPDATE atividade_economica SET situacao=6, mensagem='" + numero_recibo.Replace("'", "''") + "'  WHERE empresa_id=" + TableDadosEmpresa.Rows[0]["record_id"].ToString() + " AND nota=" + arr_notas[item].ToString().Trim();
                                long x = sql_.RetornaUpdate(str_sql);
                                // An update that changes no row stops the loop and returns false.
                                // Notes already updated keep status 6.
                                if (x == 0)
                                {
                                    ret = false;
                                    MessageBox.Show("Não foi possível salvar recibo na base de dados !!!", "Erro !!!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Without nRec the reply already holds the per-note results, which
                    // retorno_notas_lote processes under the retEnviNFe element.
                    if (retorno_notas_lote("retEnviNFe"))
                        ret = true;
                    else
                        ret = false;
                }
            }
            return ret;
        }
        #endregion
        #endregion
    }
}
