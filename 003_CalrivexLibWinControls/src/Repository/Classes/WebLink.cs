/*
 * File entry for a .website internet shortcut that reads its URL at construction and chooses an
 * icon from the resulting WebPage.
 */
using System.Drawing;

namespace Calrivex.Lib.WinControls.Repository.Classes
{
    public class WebLink : File
    {
        private WebPage mvarReference;

        public WebLink(Folder Parent, string Name) : base(Parent, Name, ".website")
        {

             // The URL comes from the URL key in the InternetShortcut section of the named file
             // inside Parent.Path.
             string URL = INIFile.Read(Parent.Path + "\\" + Name,
                "InternetShortcut", "URL");

            mvarReference = new WebPage(URL);
        }
        public WebPage Reference { get { return mvarReference; } }


        public override Icon Icon
        {
            get
            {

                if(this.Reference == null)
                {
                    return Calrivex.Lib.Resources.Media.BrokenShorcut;
                }

                else
                {


                    // ACC targets supply their own icon; any other target uses the icon associated
                    // with the .website file.
                    if (this.Reference.WebPageTarget == WebPage.WebPageTargetEnum.ACC)
                    {
                        return Reference.Icon;
                    }

                    else
                    {
                        {
                            Icon _Icon = System.Drawing.Icon.ExtractAssociatedIcon(this.Path);

                            // A null extracted icon falls back to the broken-shortcut image.
                            if (_Icon == null)
                            { return Calrivex.Lib.Resources.Media.BrokenShorcut; }
                            else
                            { return _Icon; }
                        }
                    }
                }
            }
        }
    }

}
