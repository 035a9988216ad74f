// Stand-in for the LED controller library's DVI encryption settings editor
// (Nova.LCT.GigabitSystem.UI.UC_EncryptConfig, not available) and the name of its settings file.
// It keeps the computer's MAC address it is given and saves it to, and loads it from, that file.
using System;
using System.IO;
using System.Windows.Forms;

namespace Nova.LCT.GigabitSystem.Common
{
    public static class ConfigFile
    {
        public static readonly string DVIENCRYPT_CONFIGFILE = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DVIEncryptConfig.txt");
    }
}

namespace Nova.LCT.GigabitSystem.UI
{
    public enum SaveFileResult
    {
        Success,
        MacValid,
        Indefinite,
        DVIExist,
        ConfigFailed,
    }

    public class UC_EncryptConfig : UserControl
    {
        private string _configFile;

        public UC_EncryptConfig(string configFile)
        {
            LoadConfigFile(configFile);
        }

        public string LocalComputerMac { get; set; }

        /// <summary>MacValid when no MAC address is set, ConfigFailed when the file cannot be written.</summary>
        public SaveFileResult SaveConfigFile()
        {
            if (string.IsNullOrEmpty(LocalComputerMac))
            {
                return SaveFileResult.MacValid;
            }
            try
            {
                File.WriteAllText(_configFile, LocalComputerMac);
                return SaveFileResult.Success;
            }
            catch (Exception)
            {
                return SaveFileResult.ConfigFailed;
            }
        }

        public void LoadConfigFile(string configFile)
        {
            _configFile = configFile;
            if (File.Exists(configFile))
            {
                LocalComputerMac = File.ReadAllText(configFile);
            }
        }
    }
}
