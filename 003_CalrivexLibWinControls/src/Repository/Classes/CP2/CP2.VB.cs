/*
 * Builds two data folder paths under the user's Personal (Documents) folder; `CP2ClientFolder` is
 * the location where `Connections` looks for its registered connections file.
 */
using System;
using System.IO;

namespace Calrivex.Lib.WinControls.Repository.Classes.CP2
{
    internal class Application
    {
        public static string CP2Folder
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "GarroTix.CubePlayer");
            }
        }

        public static string CP2ClientFolder
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "GarroTix.CubePlayer.Client");
            }
        }

    }
}
