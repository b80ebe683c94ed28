using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Monitoracao_nfe;
using Npgsql;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Monitoracao_nfe.Tests
{
    // Abre o Form1 como o programa abre, numa thread STA com laço de mensagens, responde às
    // caixas de mensagem (guardando o texto) e roda roteiros nos diálogos que se abrem.
    public class Janela
    {
        /// <summary>
        /// Every generated access key embeds this value at a fixed position, so it must stay
        /// exactly 14 digits.
        /// </summary>
        public const string CNPJ = "11222333000181";
        public const string BANCO = "Host=127.0.0.1;Username=postgres;Password=postgres;Database=monitoracao";
        public Form1 form;
        public List<string> mensagens = new List<string>();
        public Queue<string> respostas = new Queue<string>();
        public Dictionary<string, Action<Form>> roteiros = new Dictionary<string, Action<Form>>();
        // dois vigias: no Mono um Timer não dispara de novo enquanto o seu Tick roda, e um roteiro abre caixas de mensagem
        System.Windows.Forms.Timer vigia, vigia_roteiros;
        HashSet<Form> vistos = new HashSet<Form>();

        // todos os testes rodam numa só thread STA com laço de mensagens, como o programa: no Mono o
        // contexto de sincronização do WinForms fica preso à primeira thread que o cria
        static readonly System.Collections.Concurrent.BlockingCollection<Action> fila = new System.Collections.Concurrent.BlockingCollection<Action>();
        /// <summary>
        /// Created once, on the first call, and reused by every later test. The assembly attribute
        /// keeps tests sequential, so only one caller reaches this check at a time.
        /// </summary>
        static Thread thread_ui;

        /// <summary>
        /// Blocks the calling thread until the test has run on the UI thread. An exception from the
        /// test is rethrown here, with the original kept as the inner exception.
        /// </summary>
        public static void Executa(Action<Janela> teste)
        {
            if (thread_ui == null)
            {
                thread_ui = new Thread(() =>
                {
                    SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                    // ponteiro num canto fora das janelas: no Mono o timer de hover é um só para todas as threads, e a caixa de
                    // mensagem que um BackgroundWorker abre sob o ponteiro o liga e desliga junto com a thread da janela
                    Cursor.Position = new System.Drawing.Point(Screen.PrimaryScreen.Bounds.Right - 1, Screen.PrimaryScreen.Bounds.Bottom - 1);
                    // Runs queued tests one after another for as long as the process lives. The
                    // thread is a background thread, so it does not keep the process from exiting.
                    foreach (Action a in fila.GetConsumingEnumerable()) a();
                }) { IsBackground = true };
                thread_ui.SetApartmentState(ApartmentState.STA);
                thread_ui.Start();
            }
            Exception falha = null;
            ManualResetEvent fim = new ManualResetEvent(false);
            // Every step below runs on the UI thread. The test body itself runs there too, so the
            // timers only tick while the test calls DoEvents, through Processa, Espera, or a modal
            // loop.
            fila.Add(() =>
            {
                try
                {
                    Configura();
                    Janela j = new Janela();
                    j.vigia = new System.Windows.Forms.Timer { Interval = 50 };
                    j.vigia.Tick += j.Vigia;
                    j.vigia.Start();
                    j.vigia_roteiros = new System.Windows.Forms.Timer { Interval = 50 };
                    j.vigia_roteiros.Tick += j.VigiaRoteiros;
                    j.vigia_roteiros.Start();
                    j.Abre();
                    try { teste(j); }
                    finally
                    {
                        // a verificação de atualização de uma janela não pode correr junto com a da próxima
                        // e nenhum trabalho de uma janela (ainda que o teste falhe) corre junto com o próximo teste
                        if (j.form != null)
                            foreach (string w in new[] { "backgroundWorker_update", "backgroundWorker1", "backgroundWorker2" })
                                j.Espera(() => !j.C<System.ComponentModel.BackgroundWorker>(w).IsBusy, 60);
                        // The timers are stopped before the form is disposed, so no tick touches a
                        // disposed form.
                        j.vigia.Stop();
                        j.vigia_roteiros.Stop();
                        if (j.form != null) j.form.Dispose();
                    }
                }
                catch (Exception e) { falha = e; }
                fim.Set();
            });
            // Nothing is thrown until the queued action has finished, including its cleanup.
            fim.WaitOne();
            if (falha != null)
                throw new Exception(falha.Message, falha);
        }

        public static void Configura()
        {
            // sem domínio próprio (xunit.runner.json: no Mono o fim da execução às vezes travava ao descarregá-lo),
            // a pasta base é a do testhost; o programa concatena nomes à pasta base, que deve terminar em '/'
            var setup = (AppDomainSetup)typeof(AppDomain).GetMethod("getSetup", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(AppDomain.CurrentDomain, null);
            // ApplicationBase is set through the private setup object because AppDomain offers no
            // public setter for it.
            setup.ApplicationBase = System.IO.Path.GetDirectoryName(typeof(Janela).Assembly.Location) + "/";
            // The working directory is made the base folder so that relative paths resolve beside
            // the test assembly.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            var s = Properties.Settings.Default;
            // Settings are reset and then overwritten on every test, so values saved by an earlier
            // test never carry over.
            s.Reset();
            s.cnpj_cpf_autorizado = s.cnpj_cpf_entrada_automatica = s.pendente_consulta = "";
            s.fuso_horario = s.minutos_transmissao = 0;
            s.transmissao_manual = true;
            Enderecos();
            var loja = new System.Security.Cryptography.X509Certificates.X509Store("MY", System.Security.Cryptography.X509Certificates.StoreLocation.CurrentUser);
            loja.Open(System.Security.Cryptography.X509Certificates.OpenFlags.ReadOnly);
            // First throws when no certificate in the current user's personal store has this
            // subject, so the test fails here rather than later.
            s.certificado_nfe = loja.Certificates.Cast<System.Security.Cryptography.X509Certificates.X509Certificate2>().First(c => c.Subject.Contains("EMPRESA TESTE LTDA")).Subject;
            // The SQL script runs before every test, ahead of the form's first query.
            Sql(System.IO.File.ReadAllText(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dados", "exemplo.sql")));
        }

        // aponta as configurações de aplicação para os stand-ins desta máquina
        public static void Enderecos()
        {
            var s = Properties.Settings.Default;
            s["URLPrincipal"] = "http://127.0.0.1";
            s["URLSecundario"] = "http://127.0.0.1";
            s["endereco_sefaz"] = "http://127.0.0.1:5001";
            s["endereco_servidor"] = "http://127.0.0.1:5001/atualizacao/";
        }

        public void Abre()
        {
            form = new Form1();
            form.Show();
            Espera(() => form.Visible);
            // Lets the work started by showing the form settle before the test acts.
            Processa(300);
        }

        // grava uma nota a transmitir (situacao 1) com chave de acesso válida; chave_errada troca o dígito verificador
        public static string Nota(int n, int tpEmis = 1, bool chave_errada = false)
        {
            // 43 digits: 6 + 14 + 5 + 9 + 1 + 7 + 1. n must fit in 9 digits and tpEmis must be a
            // single digit, or every index after them shifts.
            string chave = "352612" + CNPJ + "55001" + n.ToString("D9") + tpEmis + "1234567" + (n % 10);
            int soma = 0, peso = 2;
            // Mod-11 weights run 2..9 from the rightmost digit, then repeat from 2.
            for (int i = 42; i >= 0; i--) { soma += (chave[i] - '0') * peso; peso = peso == 9 ? 2 : peso + 1; }
            // A remainder of 0 or 1 gives a check digit of 0. A remainder of 3 gives 11 - 3 = 8.
            int dv = 11 - soma % 11 >= 10 ? 0 : 11 - soma % 11;
            // The wrong digit is always one above the right one, modulo 10. For example, a check
            // digit of 9 becomes 0.
            chave += chave_errada ? (dv + 1) % 10 : dv;
            string xml = "<NFe xmlns=\"http://www.portalfiscal.inf.br/nfe\"><infNFe Id=\"NFe" + chave + "\" versao=\"4.00\"><ide><cUF>35</cUF><natOp>VENDA</natOp><mod>55</mod><serie>1</serie>" +
                "<nNF>" + n + "</nNF><dhEmi>2026-12-01T10:00:00-03:00</dhEmi><tpEmis>" + tpEmis + "</tpEmis><tpAmb>2</tpAmb></ide><emit><CNPJ>" + CNPJ + "</CNPJ><xNome>EMPRESA TESTE LTDA</xNome></emit>" +
                "<dest><xNome>CLIENTE " + n + "</xNome></dest><det nItem=\"1\"><prod><cProd>P1</cProd><xProd>PRODUTO</xProd><qCom>1</qCom><vProd>1.00</vProd></prod></det><total><vNF>1.00</vNF></total></infNFe></NFe>";
            Sql("INSERT INTO atividade_economica (empresa_id, nota, situacao, xml) VALUES (1, " + n + ", 1, '" + xml + "')");
            return xml;
        }

        public static object Sql(string sql)
        {
            using (var con = new NpgsqlConnection(BANCO))
            {
                con.Open();
                // A new connection is opened for each call. INSERT and UPDATE return null here; a
                // SELECT returns the first column of the first row.
                return new NpgsqlCommand(sql, con).ExecuteScalar();
            }
        }

        public T C<T>(string nome)
        {
            // A misspelled name makes GetField return null, and GetValue then throws
            // NullReferenceException.
            return (T)typeof(Form1).GetField(nome, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);
        }

        public static T Campo<T>(object alvo, string nome)
        {
            return (T)alvo.GetType().GetField(nome, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(alvo);
        }

        // dispara um evento do controle como o usuário dispararia (OnClick, OnKeyDown...)
        public static void Dispara(Control c, string metodo, EventArgs e)
        {
            c.GetType().GetMethod(metodo, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { e });
        }

        public void Clica(string nome)
        {
            object c = C<object>(nome);
            // Controls other than Button have no PerformClick, so they are clicked through their
            // protected OnClick.
            if (c is Button) ((Button)c).PerformClick();
            else Dispara((Control)c, "OnClick", EventArgs.Empty);
            Processa(100);
        }

        public void Processa(int ms)
        {
            DateTime fim = DateTime.Now.AddMilliseconds(ms);
            // Pumps messages for the whole interval so that timers and worker callbacks get to run
            // on this thread.
            while (DateTime.Now < fim) { Application.DoEvents(); Thread.Sleep(10); }
        }

        public void Espera(Func<bool> condicao, int segundos = 30)
        {
            DateTime fim = DateTime.Now.AddSeconds(segundos);
            while (!condicao())
            {
                // The captured message-box texts are included to show what the program said before
                // the wait gave up.
                if (DateTime.Now > fim) throw new TimeoutException("condição não atingida; mensagens: " + string.Join(" | ", mensagens));
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        void Vigia(object sender, EventArgs e)
        {
            // The list is copied first because closing a box changes OpenForms during the loop.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                // A box is answered only once, even while it stays open after the click.
                if (vistos.Contains(f) || !f.Visible) continue;
                if (f.GetType().Name == "MessageBoxForm")
                {
                    vistos.Add(f);
                    mensagens.Add(Campo<string>(f, "msgbox_text"));
                    // Answers are consumed in the order the boxes appear. When the queue is empty,
                    // "Ok" is used.
                    string r = respostas.Count > 0 ? respostas.Dequeue() : "Ok";
                    // The answer names a private handler, so "Yes" calls YesClick. An unknown
                    // answer makes m null.
                    MethodInfo m = f.GetType().GetMethod(r + "Click", BindingFlags.NonPublic | BindingFlags.Instance);
                    m.Invoke(f, new object[] { null, EventArgs.Empty });
                }
            }
        }

        void VigiaRoteiros(object sender, EventArgs e)
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (f.Visible && roteiros.ContainsKey(f.GetType().Name))
                {
                    vistos.Add(f);
                    Action<Form> roteiro = roteiros[f.GetType().Name];
                    // The script is removed before it runs, so it runs once even if it throws or
                    // the dialog stays open.
                    roteiros.Remove(f.GetType().Name);
                    roteiro(f);
                }
            }
        }

        // autoriza o CNPJ pelo diálogo Mo_01_00, como o técnico faz
        public void Autoriza(string id)
        {
            // Registered before the clicks so the script is in place whenever Mo_01_00 appears.
            roteiros["Mo_01_00"] = d =>
            {
                Campo<MaskedTextBox>(d, "txt_cnpj_cpf_autorizado").Text = id;
                Campo<Button>(d, "btn_inserir_cpf_cnpj_autorizado").PerformClick();
                Campo<Button>(d, "btn_salvar_cnpj_cpf_autorizado").PerformClick();
            };
            Clica("pictureBox_logo_welnozo");
            C<TextBox>("txt_senha_alterar_sistema").Text = "SENHA_ADMIN";
            // Only the next message box gets Yes; later boxes fall back to Ok.
            respostas.Enqueue("Yes");
            Clica("btn_liberar_sistema");
            // Messages from authorization are dropped, so tests see only their own.
            mensagens.Clear();
        }

        public void Acessa(string id = CNPJ)
        {
            C<MaskedTextBox>("txt_id").Text = id;
            Clica("btn_acessar");
            Processa(300);
        }
    }
}
