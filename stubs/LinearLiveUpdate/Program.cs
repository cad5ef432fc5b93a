// A plain stand-in for the maker's updater Linear.Live.Update.Net.exe, for this project only.
// It updates nothing: it appends, with a timestamp, the count of the arguments it was given and
// each argument on its own line (e.g. "[0] --download_e_Atualizacao;{route};{idSolucao};{exe path};{pid};")
// to Linear.Live.Update.Net.log beside itself, and exits.
using System;
using System.IO;
using System.Linq;

static class Program
{
    static void Main(string[] args) =>
        File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Linear.Live.Update.Net.log"),
            $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {args.Length} argument(s){Environment.NewLine}" +
            string.Concat(args.Select((argumento, i) => $"  [{i}] {argumento}{Environment.NewLine}")));
}
