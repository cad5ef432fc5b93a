/*
 * Treats an INI file as a list of lines on every call. Read and Write each reload the whole file
 * and find the key with Localizar; Write then changes or inserts one line and writes every line
 * back, using Encoding.Default in both directions. Section and key names are compared without
 * case, and values are trimmed on read. Dispose does nothing, so the using blocks of callers hold
 * no resource.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace PellaRex.Net.ClassesInternas
{
    /// <summary>
    /// Reads and writes key=value pairs under [section] headers of an INI file, in managed code.
    /// Read returns "" for a missing file, section or key; Write keeps the other lines as they are.
    /// </summary>
    public class InternalArquivoIni : IDisposable
    {
        private readonly string _arquivo;

        public InternalArquivoIni(string arquivo)
        {
            _arquivo = arquivo;
        }

        /// <summary>
        /// A missing file is an empty list, so Write then creates the file with the section header
        /// and the key.
        /// </summary>
        private List<string> Linhas() => File.Exists(_arquivo) ? new List<string>(File.ReadAllLines(_arquivo, Encoding.Default)) : new List<string>();

        private static bool IsSecao(string linha, out string secao)
        {
            var l = linha.Trim();
            // A header needs brackets at both ends after trimming, e.g. " [Settings] " gives
            // Settings; "[]" passes with an empty name.
            secao = l.Length > 1 && l.StartsWith("[") && l.EndsWith("]") ? l.Substring(1, l.Length - 2).Trim() : null;
            return secao != null;
        }

        /// <summary>Index of the key's line inside the section, or -1; fimSecao is where the section ends.</summary>
        private static int Localizar(List<string> linhas, string chave, string secao, out int fimSecao)
        {
            fimSecao = -1;
            bool naSecao = false;
            for (int i = 0; i < linhas.Count; i++)
            {
                if (IsSecao(linhas[i], out string nome))
                {
                    // A second header after the wanted section ends the search, so only the first
                    // matching section is ever searched and fimSecao keeps the last line seen in
                    // it.
                    if (naSecao) return -1;
                    naSecao = string.Equals(nome, secao, StringComparison.OrdinalIgnoreCase);
                    if (naSecao) fimSecao = i + 1;
                    continue;
                }
                if (!naSecao) continue;
                // fimSecao follows the last non-blank line, so a new key goes right after it,
                // before any blank lines that separate sections.
                if (linhas[i].Trim().Length > 0) fimSecao = i + 1;
                int igual = linhas[i].IndexOf('=');
                // igual > 0 skips lines without '=' and lines that start with it; the first
                // matching key wins, e.g. " Porta = 10" matches Porta.
                if (igual > 0 && string.Equals(linhas[i].Substring(0, igual).Trim(), chave, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }

        public string Read(string chave, string secao = "Settings")
        {
            var linhas = Linhas();
            int i = Localizar(linhas, chave, secao, out _);
            // The value is everything after the first '=', so "a=b=c" gives "b=c".
            return i < 0 ? string.Empty : linhas[i].Substring(linhas[i].IndexOf('=') + 1).Trim();
        }

        public void Write(string chave, string valor, string secao = "Settings")
        {
            var linhas = Linhas();
            int i = Localizar(linhas, chave, secao, out int fimSecao);
            string linha = chave + "=" + (valor ?? string.Empty);
            // An existing line is replaced whole, so any spacing or trailing text on it is lost.
            if (i >= 0) linhas[i] = linha;
            else if (fimSecao >= 0) linhas.Insert(fimSecao, linha);
            else
            {
                // A section that does not exist is appended at the end of the file, followed by
                // the new key.
                linhas.Add("[" + secao + "]");
                linhas.Add(linha);
            }
            File.WriteAllLines(_arquivo, linhas, Encoding.Default);
        }

        public void Dispose() { }
    }
}
