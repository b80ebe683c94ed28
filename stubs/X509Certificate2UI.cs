// Stand-in: o seletor de certificados do Windows (X509Certificate2UI), que o Mono
// não implementa (SelectFromCollection lança NotImplementedException). Mesmo nome e
// chamada: um diálogo simples que lista os certificados recebidos e devolve o escolhido
// (coleção vazia quando cancelado). Por estar no namespace do programa, é ele que
// nota_eletronica.SelecionarCertificado encontra.
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace Monitoracao_nfe
{
    public static class X509Certificate2UI
    {
        public static X509Certificate2Collection SelectFromCollection(X509Certificate2Collection certificates, string title, string message, X509SelectionFlag selectionFlag)
        {
            X509Certificate2Collection escolhidos = new X509Certificate2Collection();
            using (Form dialogo = new Form())
            {
                ListBox lista = new ListBox { Dock = DockStyle.Fill };
                Button ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                Label texto = new Label { Text = message, Dock = DockStyle.Top };
                foreach (X509Certificate2 certificado in certificates)
                    lista.Items.Add(certificado.Subject);
                dialogo.Text = title;
                dialogo.Controls.AddRange(new Control[] { lista, ok, texto });
                dialogo.AcceptButton = ok;
                if (dialogo.ShowDialog() == DialogResult.OK && lista.SelectedIndex >= 0)
                    escolhidos.Add(certificates[lista.SelectedIndex]);
            }
            return escolhidos;
        }
    }
}
