using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using RalbeBex;
using Xunit;

// SaudiIDCardHelper is one shared instance and PCSC_READERS is one variable: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Security.Tests
{
    /// <summary>
    /// Gives each test readers of its own, in a folder that PCSC_READERS points at.
    /// </summary>
    static class Readers
    {
        public static string CardText = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "card.txt"));

        /// <summary>
        /// One reader for each card text given, a null text being a reader with no card.
        /// </summary>
        public static string Use(params string[] cards)
        {
            string folder = Directory.CreateTempSubdirectory("readers").FullName;
            for (int i = 0; i < cards.Length; i++)
            {
                string reader = Directory.CreateDirectory(Path.Combine(folder, "Reader " + i)).FullName;
                if (cards[i] != null)
                    File.WriteAllText(Path.Combine(reader, "card.txt"), cards[i]);
            }
            Environment.SetEnvironmentVariable("PCSC_READERS", folder);
            SaudiIDCardHelper.GetInstance().DisconnectReader();
            return folder;
        }

        public static SaudiIDCard UseStandinCard()
        {
            Use(CardText);
            return SaudiIDCardHelper.GetSingleSaudiIDCard();
        }

        /// <summary>
        /// A hex value of the stand-in card's card.txt.
        /// </summary>
        public static byte[] Value(string name)
        {
            string line = CardText.Split('\n').First(l => l.StartsWith(name + "="));
            return Convert.FromHexString(line.Substring(name.Length + 1).Trim());
        }

        /// <summary>
        /// Starts a program of the build as its users do, with PCSC_READERS at the folder given.
        /// </summary>
        public static Process Start(string dll, string readers)
        {
            ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, dll));
            start.RedirectStandardInput = true;
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            start.Environment["PCSC_READERS"] = readers;
            return Process.Start(start);
        }
    }
}
