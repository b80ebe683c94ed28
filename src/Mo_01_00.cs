/*
 * Lets the user keep a list of authorized CNPJ/CPF numbers, stored as one '|'-separated string in
 * the application settings. On load the setting is split and its entries fill the list box. Insert
 * checks the typed number by its length and with the utilitarios validators before adding it. The
 * Delete key removes the selected entry. Save joins the list back into one string, persists the
 * settings and closes the form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Net.NetworkInformation;
using Npgsql;
using System.Data.SqlClient;
using Monitoracao_nfe.Properties;
using Ionic.Zip;

namespace Monitoracao_nfe
{
    public partial class Mo_01_00 : Form
    {
        public Mo_01_00()
        {
            InitializeComponent();
        }

        utilitarios util_ = new utilitarios();

        private void CC_01_00_Load(object sender, EventArgs e)
        {
            String listaCnpj_CpfAutorizado = Monitoracao_nfe.Properties.Settings.Default.cnpj_cpf_autorizado;
            // The saved string starts with '|', so "|A|B" splits into "", "A" and "B"; the empty
            // first element is skipped by the check below.
            string[] lista = listaCnpj_CpfAutorizado.Split('|');
            foreach (var item in lista)
            {
                if (!String.IsNullOrEmpty(item))
                    listBox1.Items.Add(item);
            }
        }

        private void btn_inserir_cpf_cnpj_autorizado_Click(object sender, EventArgs e)
        {
            // After '_' is trimmed from both ends, the length picks the check: 11 characters go to
            // CPF validation, 14 to CNPJ validation, and any other length is rejected. No
            // duplicate check is made, so the same number can be added twice.
            if (txt_cnpj_cpf_autorizado.Text.Trim('_').Length == 11)
            {
                if (util_.ValidaCPF(txt_cnpj_cpf_autorizado.Text.Trim('_')))
                {
                    listBox1.Items.Add(txt_cnpj_cpf_autorizado.Text.Trim('_'));
                }
                else
                    MessageBox.Show("CPF inválido !!!");
            }
            else
            {
                if (txt_cnpj_cpf_autorizado.Text.Trim('_').Length == 14)
                {
                    if (util_.ValidaCNPJ(txt_cnpj_cpf_autorizado.Text.Trim('_')))
                    {
                        listBox1.Items.Add(txt_cnpj_cpf_autorizado.Text.Trim('_'));
                    }
                    else
                        MessageBox.Show("CNPJ inválido !!!");
                }
                else
                    MessageBox.Show("Tamanho do CNPJ/CPF inválido !!!");
            }

        }

        private void listBox1_KeyDown(object sender, KeyEventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, so Delete then does nothing.
            if(e.KeyCode.ToString() == "Delete" && listBox1.SelectedIndex >= 0)
            {
                listBox1.Items.Remove(listBox1.Items[listBox1.SelectedIndex]);
            }
        }

        private void btn_salvar_cnpj_cpf_autorizado_Click(object sender, EventArgs e)
        {
            String listaCnpj_CpfAutorizado = "";
            for (int i = 0; i < listBox1.Items.Count; i++)
            {
                // Every entry gets a '|' prefix, so the items "A" and "B" become "|A|B". An empty
                // list saves "", which the load handler turns into no entries.
                listaCnpj_CpfAutorizado = listaCnpj_CpfAutorizado + '|' + listBox1.Items[i].ToString();
            }
            Monitoracao_nfe.Properties.Settings.Default["cnpj_cpf_autorizado"] = (Object)listaCnpj_CpfAutorizado;
            Monitoracao_nfe.Properties.Settings.Default.Save();
            MessageBox.Show("CNPJ/CPF autorizado com sucesso !!!");
            this.Close();
        }
    }
}
