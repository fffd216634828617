using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.Json;

namespace Game.Tests
{
    /// <summary>
    /// Runs the game from its start (Program.Main) in a process of its own, as a player would:
    /// typed commands in, what the program prints out. Each run gets a save folder of its own
    /// unless one is handed in, so a test can play on where a former run stopped.
    /// </summary>
    public sealed class GameProcess
    {
        /// <summary>From the start to the map: the logo, then a guest login.</summary>
        public static readonly string[] ToMapAsGuest = { "wait 12", "click TourstAndChange", "wait 8" };

        public string SaveFolder { get; }
        public int ServerPort { get; set; }

        /// <summary>Settings (environment) of this run only, e.g. GAME_CHANNEL_USER.</summary>
        public Dictionary<string, string> Settings { get; } = new Dictionary<string, string>();

        /// <summary>The phone this run plays on: the device id the save folder keeps.</summary>
        public string DeviceId
        {
            get { return File.ReadAllText(Path.Combine(SaveFolder, "device-id.txt")); }
            set { File.WriteAllText(Path.Combine(SaveFolder, "device-id.txt"), value); }
        }

        /// <summary>A value the game kept through DataEncryption (Base64 of "owner\u001Fvalue"), null if none.</summary>
        public string Saved(string key)
        {
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(Path.Combine(SaveFolder, "playerprefs.json"))))
            {
                JsonElement entry;
                if (!doc.RootElement.TryGetProperty(key, out entry)) return null;
                string record = Encoding.UTF8.GetString(Convert.FromBase64String(entry.GetProperty("v").GetString()));
                return record.Substring(record.IndexOf('\u001F') + 1);
            }
        }

        public GameProcess(string saveFolder = null)
        {
            SaveFolder = saveFolder ?? Directory.CreateTempSubdirectory("game-save-").FullName;
        }

        public string Play(params string[] commands)
        {
            string folder = AppContext.BaseDirectory;
            ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(folder, "Game.dll") + "\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                WorkingDirectory = folder,
            };
            // Only this run's settings: none leaks in from the test process.
            foreach (string inherited in new List<string>(start.Environment.Keys))
            {
                if (inherited.StartsWith("GAME_")) start.Environment.Remove(inherited);
            }
            start.Environment["GAME_PREFS_DIR"] = SaveFolder;
            // A repeatable run: the same random tiles each time.
            start.Environment["GAME_RANDOM_SEED"] = "5";
            start.Environment["GAME_RESOURCES_DIR"] = Path.Combine(folder, "Resources");
            start.Environment["GAME_SERVER_HOST"] = "127.0.0.1";
            // With no server of the test's own, a port nobody listens on: requests fail at once.
            start.Environment["GAME_SERVER_PORT"] = (ServerPort == 0 ? 9 : ServerPort).ToString();
            foreach (KeyValuePair<string, string> setting in Settings)
            {
                start.Environment[setting.Key] = setting.Value;
            }
            using (Process process = Process.Start(start))
            {
                StringBuilder output = new StringBuilder();
                process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (output) output.AppendLine(e.Data); };
                process.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (output) output.AppendLine("ERR " + e.Data); };
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
                foreach (string command in commands)
                {
                    process.StandardInput.WriteLine(command);
                }
                process.StandardInput.WriteLine("quit");
                process.StandardInput.Close();
                if (!process.WaitForExit(120000))
                {
                    process.Kill(true);
                    throw new TimeoutException("the game did not stop:\n" + output);
                }
                process.WaitForExit();
                lock (output) return output.ToString();
            }
        }
    }
}
