/*
 * Validates CPF and CNPJ numbers by recomputing their two modulo-11 check digits in one shared
 * routine that is given the length and the weights.
 */
using System;

namespace Monitoracao_nfe
{
    public class utilitarios
    {
        // valida os dígitos verificadores do CPF (11 dígitos)
        public bool ValidaCPF(string cpf)
        {
            return digitos_validos(cpf, 11, new int[] { 11, 10, 9, 8, 7, 6, 5, 4, 3, 2 });
        }

        // valida os dígitos verificadores do CNPJ (14 dígitos)
        public bool ValidaCNPJ(string cnpj)
        {
            return digitos_validos(cnpj, 14, new int[] { 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 });
        }

        private bool digitos_validos(string numero, int tamanho, int[] pesos)
        {
            numero = (numero ?? "").Trim();
            // The length is checked before numero[0] is read. The trim leaves nothing only when
            // all digits repeat, as in 11111111111, which is rejected.
            if (numero.Length != tamanho || numero.Trim(numero[0]).Length == 0)
                return false;
            foreach (char c in numero)
                if (!char.IsDigit(c))
                    return false;
            for (int d = tamanho - 2; d < tamanho; d++)
            {
                int soma = 0;
                for (int i = 0; i < d; i++)
                    soma += (numero[i] - '0') * pesos[pesos.Length - d + i];
                int resto = soma % 11;
                if (numero[d] - '0' != (resto < 2 ? 0 : 11 - resto))
                    return false;
            }
            return true;
        }
    }
}
