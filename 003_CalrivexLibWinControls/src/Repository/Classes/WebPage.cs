/*
 * Wraps a file path as a repository item. The constructor keeps the path's extension as Domain,
 * uses the file name as both Caption and Name, and builds a DocumentConfiguration from the full
 * path. WebPageTarget is then derived from that extension alone.
 */
using System;
using System.Drawing;
using System.IO;

using Calrivex.Lib.CP3;
using Calrivex.Lib.Resources;

namespace Calrivex.Lib.WinControls.Repository.Classes {
    public class WebPage : Object {

        public enum WebPageTargetEnum {
            System,
            ACC
        }
        
        private string mvarDomain;
        private string mvarPath;

        public WebPage(string Path) : base(Path) {
            this.mvarDomain = System.IO.Path.GetExtension(Path);
            this.Parent = null;
            this.mvarPath = Path;
            this.Caption = this.Name = System.IO.Path.GetFileName(Path);
            this.DocumentConfiguration = new Calrivex.Lib.CP3.DocumentConfiguration(Path);
        }

        public string Domain {
            get { return this.mvarDomain; }
        }

        public override string Path {
            get { return this.mvarPath; }
        }

        public WebPageTargetEnum WebPageTarget {
            get {
                // The match ignores case, so "Setup.DYNDOC-CFG" yields ACC, while "index.html" or
                // a path with no extension yields System.
                if (this.mvarDomain.ToLower() == ".dyndoc-cfg")
                    return WebPageTargetEnum.ACC;
                else
                    return WebPageTargetEnum.System;
            }
        }

        public override System.Drawing.Icon Icon {
            get {
                if (base.Icon == null) {
                }
                return base.Icon;
            }
            set {
                base.Icon = value;
            }
        }

    }

}
