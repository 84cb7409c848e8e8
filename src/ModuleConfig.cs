namespace Lannovia.Gartetec.Site.Configuration {

    using System;
    using System.IO;
    using System.Text.Json;

    /// <summary>
    /// Settings of the sites module.
    /// </summary>
    public sealed class ModuleSettings {

        public string GartetecConnectionString { get; set; }
    }

    /// <summary>
    /// Reads the module settings from ModuleSettings.json beside the assembly.
    /// </summary>
    public static class ModuleConfig {

        public static ModuleSettings GetSettings() {

            string path = Path.Combine(AppContext.BaseDirectory, "ModuleSettings.json");
            return JsonSerializer.Deserialize<ModuleSettings>(File.ReadAllText(path));
        }
    }
}
