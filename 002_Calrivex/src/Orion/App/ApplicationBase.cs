/*
 * Base for an application host that owns the extension list, the data-source collection, the
 * configuration and the window used as the user interface. LoadExtensions scans a folder and hands
 * each DLL to LoadExtension. LoadExtension reflects over the assembly, creates each concrete type
 * exposing IExtension, and keeps those that auto-initialise successfully against this application.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Calrivex.Lib;
using Calrivex.Lib.Core;
using Calrivex.Lib.Extensions;
using Calrivex.Lib.Objects;
using Calrivex.Lib.Storage;

namespace Calrivex.Orion.App{
    public abstract class ApplicationBase : Particle, IApplication{
        internal IWin32Window userInterface = null;
        internal ApplicationExtensions applicationExtensions = new ApplicationExtensions();
        internal DataSources connections = new DataSources();
        internal IApplicationConfiguration configuration = new ApplicationConfiguration();

        public abstract void ShowWindow(Form f);

        public ApplicationExtensions Extensions{
            get { return applicationExtensions; }
            set { applicationExtensions = value; }
        }

        /// <summary>
        /// Only *.dll files directly in the folder are scanned. A missing folder throws inside the
        /// try and goes to Utility.E, so nothing loads. One failing DLL does not stop the scan,
        /// because LoadExtension catches its own errors.
        /// </summary>
        public void LoadExtensions(String folder){
            try{
                if (Extensions == null) Extensions = new ApplicationExtensions();
                DirectoryInfo di = new DirectoryInfo(folder);
                foreach (FileInfo fi in di.GetFiles("*.dll")){
                    LoadExtension(fi.FullName);
                }
            } catch (Exception ex){
                Utility.E(ex, true);
            }
        }

        public void LoadExtension(String f){
            try{
                // The loaded assemblies are captured before LoadFrom. If one with the same full
                // name was already present, that earlier instance is used and its types are
                // reflected instead.
                Assembly[] ll = AppDomain.CurrentDomain.GetAssemblies();
                Assembly l = Assembly.LoadFrom(f);

                foreach (Assembly a in ll){
                    if (a.FullName == l.FullName){
                        l = a;
                        break;
                    }
                }

                Type[] tt = l.GetTypes();
                IExtension ext;

                foreach (Type t in tt){
                    if (t.IsAbstract) continue;

                    // The interface is matched by simple name only, so any interface named
                    // IExtension qualifies. A type without a public parameterless constructor
                    // makes CreateInstance throw, which ends the scan of the remaining types in
                    // this assembly.
                    if (t.GetInterface(typeof (IExtension).Name) != null){
                        ext = (IExtension) Activator.CreateInstance(t);
                        if (ext.AutoInit){
                            if (ext.Initialize(this)){
                                Extensions.Add(ext);
                            } else{
                                Utility.E(new Exception(String.Format("Proširenje '{0}' se nije inicijaliziralo.", ext.Caption)), true);
                            }
                        }
                    }
                }
            } catch (Exception ex){
                Utility.E(ex, true);
            }
        }

        public DataSources Connections{
            get { return connections; }
            set { connections = value; }
        }

        public IApplicationConfiguration Configuration{
            get { return configuration; }
            set { configuration = value; }
        }

        public IWin32Window UserInterface{
            get { return userInterface; }
            set { userInterface = value; }
        }
    }
}
