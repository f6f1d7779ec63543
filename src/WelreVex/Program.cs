using System;
using System.Windows.Forms;

namespace WelreVex
{
    /// <summary>
    /// Builds Settings once in Main and exposes it read-only through _AssetIdOption and
    /// CameraPattern.
    /// </summary>
    static class Program
    {
        public static AssetIdOption _AssetIdOption
        {
            get
            {
                return ConfigSettings.AssetOption;
            }
        }

        public static string CameraPattern
        {
            get { return ConfigSettings.CameraPattern; }
        }

        private static Settings ConfigSettings
        {
            get;
            set;
        }
        
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            ConfigSettings = new Settings();

            // Prefixes match with case, so "/p:3" is ignored, and "/T" also matches "/Track".
            // Later arguments win where they overlap: "/P:3 /T" keeps pattern "3" under
            // VRMTRACKID. A bare "/P:" sets an empty pattern, which the dialog shows as Track ID.
            string PatternMatch = "/P:";
            string TrackIDMatch = "/T";
            foreach(string arg in args)
            {
                // VRM Track ID input check
                // tag : /P:3
                // tell the system to set AssetIdOption to VRMTRACKID
                // set CameraPattern to 3
                // eg : NorneVex.exe /P:1
                if (arg.StartsWith(PatternMatch))
                {
                    ConfigSettings.CameraPattern = arg.Substring(PatternMatch.Length);
                    ConfigSettings.AssetOption = AssetIdOption.VRMTRACKID;
                }
                
                // VRM Track ID input check
                // tag : /T
                // tell the system to set AssetIdOption to VRMTRACKID
                // eg : NorneVex.exe /T
                else if (arg.StartsWith(TrackIDMatch))
                {
                    ConfigSettings.AssetOption = AssetIdOption.VRMTRACKID;
                }
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new CConfiguratorMainForm(ConfigSettings));            
        }
    }
}
