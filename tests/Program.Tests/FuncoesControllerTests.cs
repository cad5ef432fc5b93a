/*
 * Checks the PellaRex library's general functions one group at a time: ini keys by section, date,
 * number and currency formats, CPF and CNPJ check digits, date range validation, JSON settings, a
 * file's SHA-256, and a zip round trip. Each test works in its own temp folder, which the
 * constructor creates and Dispose deletes with its contents.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PellaRex.Net;
using PellaRex.Net.Interface;
using Xunit;

namespace Program.Tests
{
    public class FuncoesControllerTests : IDisposable
    {
        private readonly IFuncoesController _library = PellaRexNet.Me.Library;
        private readonly string _pasta = Path.Combine(Path.GetTempPath(), "funcoes_" + Guid.NewGuid().ToString("N"));

        public FuncoesControllerTests() => Directory.CreateDirectory(_pasta);

        public void Dispose() => Directory.Delete(_pasta, true);

        public class Config { public string RotaApi { get; set; } public int Empresa { get; set; } }

        [Fact]
        public void IniGravaELeChavesPorSecao()
        {
            var ini = Path.Combine(_pasta, "Config.ini");
            // A file or key that doesn't exist reads as an empty string.
            Assert.Equal("", _library.RecuperaChaveIni(ini, "RotaApi"));
            _library.GravarChaveIni(ini, "RotaApi", "http://127.0.0.1:5080/");
            // Empresa goes into section Outra, and the default section stays without it, as the
            // last assert shows.
            _library.GravarChaveIni(ini, "Empresa", "1", "Outra");
            // Writing an existing key replaces its value.
            _library.GravarChaveIni(ini, "RotaApi", "http://127.0.0.1:6000/");
            Assert.Equal("http://127.0.0.1:6000/", _library.RecuperaChaveIni(ini, "RotaApi"));
            Assert.Equal("1", _library.RecuperaChaveIni(ini, "Empresa", "Outra"));
            Assert.Equal("", _library.RecuperaChaveIni(ini, "Empresa"));
        }

        [Fact]
        public void FormatosDeDataNumeroEMoeda()
        {
            var data = new DateTime(2026, 3, 9, 14, 5, 7);
            Assert.Equal("'2026-03-09'", _library.DataMySQL(data));
            Assert.Equal("'2026-03-09 14:05:07'", _library.DataMySQL(data, true));
            // By default the number is padded to six digits; a number longer than the given width
            // is kept whole.
            Assert.Equal("000042", _library.ZeroEsquerda(42));
            Assert.Equal("1234567", _library.ZeroEsquerda(1234567, 3));
            Assert.Equal("10,50", _library.Moeda(10.5m));          // the users' culture, pt-BR (test.sh)
            // IsNumeric accepts the pt-BR thousands and decimal separators.
            Assert.True(_library.IsNumeric("1.234,56"));
            Assert.False(_library.IsNumeric("12a"));
            Assert.True(_library.IsDate(data.ToString()));
            Assert.False(_library.IsDate("31/31/2026x"));
        }

        [Fact]
        public void CpfECnpjConferemDigitos()
        {
            Assert.True(_library.IsCpf("529.982.247-25"));
            // A wrong last check digit is refused, and so is a number made of a single repeated
            // digit.
            Assert.False(_library.IsCpf("529.982.247-24"));
            Assert.False(_library.IsCpf("111.111.111-11"));
            Assert.True(_library.IsCnpj("11.222.333/0001-81"));
            Assert.False(_library.IsCnpj("11.222.333/0001-80"));
        }

        [Fact]
        public void ValidaDatasRecusaInicioDepoisDoFim()
        {
            var hoje = DateTime.Today;
            Assert.True(_library.ValidaDatas(hoje, hoje.AddDays(1), false));
            // By default, a start two hours after the end on the same day still passes; with the
            // fourth argument true, it fails.
            Assert.True(_library.ValidaDatas(hoje.AddHours(2), hoje.AddHours(1), false));
            Assert.False(_library.ValidaDatas(hoje.AddHours(2), hoje.AddHours(1), false, true));
            Assert.False(_library.ValidaDatas(hoje.AddDays(1), hoje, false));
        }

        [Fact]
        public void JsonZipEHashDeArquivos()
        {
            // The sub folder doesn't exist yet, so saving has to create it.
            var json = Path.Combine(_pasta, "sub", "config.json");
            _library.SalvarJsonConfiguracao(new Config { RotaApi = "r", Empresa = 3 }, json);
            Assert.Equal(3, _library.RecuperaJsonConfiguracao<Config>(json).Empresa);
            _library.SalvarJsonConfiguracao(new List<Config> { new Config { Empresa = 7 } }, json);
            // After a one-item list is saved, reading with true returns that item.
            Assert.Equal(7, _library.RecuperaJsonConfiguracao<Config>(json, true).Empresa);
            // A file that doesn't exist reads as null.
            Assert.Null(_library.RecuperaJsonConfiguracao<Config>(Path.Combine(_pasta, "nada.json")));

            var texto = Path.Combine(_pasta, "a.txt");
            File.WriteAllText(texto, "abc");
            // The expected value is the lowercase hex SHA-256 of the three bytes abc.
            Assert.Equal("ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad", _library.RecuperaHash256Arquivo(texto));
            var zip = Path.Combine(_pasta, "a.zip");
            Assert.True(_library.CompactaArquivo(texto, zip));
            var destino = Path.Combine(_pasta, "saida");
            // Extracts into a folder that doesn't exist yet; the entry keeps its name, a.txt.
            _library.DescompactaArquivoListaZip(zip, destino);
            Assert.Equal("abc", File.ReadAllText(Path.Combine(destino, "a.txt")));
        }
    }
}
