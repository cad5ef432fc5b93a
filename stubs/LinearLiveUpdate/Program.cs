// A plain stand-in for the maker's updater Linear.Live.Update.Net.exe, for this project only.
// It updates nothing: it appends the argument line it was given (e.g.
// "--download_e_Atualizacao;{route};{idSolucao};{exe path};{pid};"), with a timestamp, to
// Linear.Live.Update.Net.log beside itself, and exits.
using System;
using System.IO;

static class Program
{
    static void Main(string[] args) =>
        File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Linear.Live.Update.Net.log"),
            $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {string.Join(" ", args)}{Environment.NewLine}");
}
