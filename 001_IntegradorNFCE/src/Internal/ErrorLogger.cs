#pragma warning disable

using System;
using System.IO;

namespace IntegradorNFCE.Internal
{
    /// <summary>
    /// Every catch block in both NFC-e method classes reports through this type. Each call appends
    /// one line to Logs/&lt;assembly name&gt;.log beside the assembly; the lock keeps two calls at once
    /// from writing the file together.
    /// </summary>
    internal sealed class ErrorLogger
    {
        private static readonly object trava = new object();

        internal static void Log(string text, string label, string operation)
        {
            string pasta = Path.Combine(Path.GetDirectoryName(typeof(ErrorLogger).Assembly.Location), "Logs");
            string linha = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " | " + label + " | " + operation + " | " + text.Replace(Environment.NewLine, " ") + Environment.NewLine;

            lock (trava)
            {
                Directory.CreateDirectory(pasta);
                File.AppendAllText(Path.Combine(pasta, typeof(ErrorLogger).Assembly.GetName().Name + ".log"), linha);
            }
        }
    }
}
