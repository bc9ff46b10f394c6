/*
 * Models the repository tree. `Object` is a node with a name, an optional parent `Container`, and
 * a folder used only when it has no parent; its `Path` is built by walking up the parents.
 * `Container` holds children in a dictionary keyed by lower-cased name, plus an `Organization`
 * created on first use. Renaming re-registers a node under its new key, and removal also drops the
 * node from the parent's `Organization`. `DocumentConfiguration` is created on demand and
 * re-pointed at the current `Path` on each read.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;
using b = System.Threading;
using f = System.Drawing;
using gr = Calrivex.Lib.Resources.Media;
using m = Calrivex.Lib.Core;
using r = Calrivex.Lib.Resources;
using static System.Reflection.Assembly;
using Desktop = Calrivex.Lib.WinControls.Repository.Controls.Desktop;
using Environment = System.Environment;

namespace Calrivex.Lib.WinControls.Repository.Classes
{
  public class Object : Calrivex.Lib.Core.SubParticle, Calrivex.Lib.Core.IExecutableObject, Calrivex.Lib.Core.IExecuteProvider, Calrivex.Lib.Core.IAnalysisDocumentAC, Calrivex.Lib.Core.IAnalysisInfo, Calrivex.Lib.Core.ISubParticle, Calrivex.Lib.Core.IOID, Calrivex.Lib.Core.ISettingsProvider
  {
    private Container mvarParent;
    private string mvarName;
    private string mvarGroup;
    private m.IDocumentInformation mvarDocumentConfiguration;
    private string mvarFolder = "";

    public Calrivex.Lib.Configuration.IGenericConfiguration settings = new Calrivex.Lib.Configuration.GenericConfiguration();
    /// <summary>
    /// No document configuration is set here; `DocumentConfiguration` creates one on first access.
    /// </summary>
    public Object(Container Parent, string Name)
    {
      mvarParent = Parent;
      mvarName = Name;
    }

    // constructor based on path (Object)
    public Object(string Path)
    {
      mvarParent = null;
      // E.g. "C:\Repo\a.dyndoc-cfg" gives folder "C:\Repo" and name "a.dyndoc-cfg".
      mvarFolder = System.IO.Path.GetDirectoryName(Path);
      this.Caption = mvarName = System.IO.Path.GetFileName(Path);
      // A root such as "C:\" has no file name, so the whole path becomes the name and the folder
      // is cleared.
      if (mvarName == null || mvarName == "")
      {
        mvarFolder = "";
        this.Caption = mvarName = Path;
      }

      mvarDocumentConfiguration = new Calrivex.Lib.CP3.DocumentConfiguration(Path);
    }

    public Object(m.IDocumentInformation di)
      : this(di.Location)
    {
      // The chained constructor has already built a configuration from `di.Location`; it is
      // replaced by `di` here.
      mvarDocumentConfiguration = di;
    }
    public Container Parent
    {
      get { return mvarParent; }
      set { mvarParent = value; }
    }

    public virtual string Name
    {
      get { return mvarName; }
      set { mvarName = value; }
    }

    public virtual void Rename(string Name)
    {
      if (mvarName != Name)
      {
        // The key ignores case, so a case-only change keeps the same entry.
        if (mvarName.ToLower() == Name.ToLower())
        {
          mvarName = Name;
          return;
        }
        // A sibling already holds the new name, so the item keeps its current name.
        if (Parent.Contains(Name))
          return;
        // Requires a `Parent`. The node is added under the new key before the old key is removed,
        // and that `Remove` also takes it out of `Parent.Organization` if it was there.
        string tmpName = mvarName;
        mvarName = Name;
        Parent.Add(this);
        Parent.Remove(tmpName);
      }
    }

    /// <summary>
    /// E.g. parent path "C:\Repo" and name "Reports" give "C:\Repo\Reports"; without a parent, the
    /// name is joined to the stored folder, or stands alone when the folder is "".
    /// </summary>
    public virtual string Path => mvarParent == null
      ? (mvarFolder == "" ? mvarName : mvarFolder + "\\" + mvarName)
      : Parent.Path + "\\" + mvarName;

    public virtual System.Drawing.Icon Icon
    {
      get { return Calrivex.Lib.Resources.Media.Document32; }
      set { }
    }

    /// <summary>
    /// Removes the node from its parent only; a null `Parent` throws.
    /// </summary>
    public virtual void Delete()
    {
      mvarParent.Remove(this.Name);
    }

    void Calrivex.Lib.Core.IExecuteProvider.Execute()
    {
    }

    /// <summary>
    /// Setting this changes `Name` only; the parent's dictionary key is not updated.
    /// </summary>
    public string DocumentID
    {
      get { return this.Name; }
      set { this.Name = value; }
    }

    /// <summary>
    /// `Location` is reset to `Path` on every read, so a configuration set through the setter is
    /// also re-pointed at this node.
    /// </summary>
    public Calrivex.Lib.Core.IDocumentInformation DocumentConfiguration
    {
      get
      {
        if (mvarDocumentConfiguration == null)
          mvarDocumentConfiguration = new Calrivex.Lib.CP3.DocumentConfiguration(Path);
        mvarDocumentConfiguration.Location = Path;
        return mvarDocumentConfiguration;
      }
      set { mvarDocumentConfiguration = value; }
    }

    public Calrivex.Lib.Configuration.IGenericConfiguration Settings
    {
      get
      {
        return settings;
      }
      set { this.settings = value; }
    }

    public string Group
    {
      get { return mvarGroup; }
      set { mvarGroup = value; }
    }
  }

  /// <summary>
  /// Keys are lower-cased names, so lookups, `Add` and `Contains` ignore case.
  /// </summary>
  public class Container : Object, System.Collections.Generic.IEnumerable<Object>
  {
    private Dictionary<string, Object> mvarObjects;
    private Organization mvarOrganization;

    public Container(Container Parent, string Name) : base(Parent, Name)
    {
    }

    public Container(string Path) : base(Path)
    {
    }

    public Container(Calrivex.Lib.Core.IDocumentInformation di) : base(di)
    {
    }

    public Organization Organization
    {
      get
      {
        if (mvarOrganization == null)
          mvarOrganization = new Organization(this);
        return mvarOrganization;
      }
    }

    /// <summary>
    /// Null until assigned in a plain `Container`; members that use it fail until then. `Folder`
    /// overrides it to fill from disk on first use.
    /// </summary>
    public virtual Dictionary<string, Object> _Objects
    {
      get { return mvarObjects; }
      set { mvarObjects = value; }
    }

    /// <summary>
    /// E.g. template "New" with ".txt" tries "New.txt", then "New 1.txt", "New 2.txt" and so on.
    /// </summary>
    public virtual string GetNewName(string Template, string Extension)
    {
      int Counter = 0;
      string Result = Template + Extension;
      while (Contains(Result))
      {
        Counter++;
        Result = Template + " " + Convert.ToString(Counter) + Extension;
      }

      return Result;
    }

    /// <summary>
    /// Throws `KeyNotFoundException` when no child has that name.
    /// </summary>
    public Object this[string Name] => _Objects[Name.ToLower()];

    /// <summary>
    /// A name already present is silently ignored, and the existing entry is kept.
    /// </summary>
    public void Add(Object Item)
    {
      if (!_Objects.ContainsKey(Item.Name.ToLower()))
        _Objects.Add(Item.Name.ToLower(), Item);
    }

    /// <summary>
    /// Throws `KeyNotFoundException` for an unknown name, before anything is removed.
    /// </summary>
    public void Remove(string Name)
    {
      Object Item = _Objects[Name.ToLower()];
      if (Organization.Contains(Item))
        Organization.Remove(Item);
      _Objects.Remove(Name.ToLower());
    }

    /// <summary>
    /// Works on the fields directly, so neither the `Organization` nor a `Folder`'s disk listing is
    /// created just to be cleared.
    /// </summary>
    public void Clear()
    {
      if (mvarObjects != null)
      {
        mvarObjects.Clear();
      }

      if (mvarOrganization != null)
      {
        mvarOrganization.Clear();
      }
    }

    public virtual void Create(Object Item)
    {
      Add(Item);
    }

    public bool Contains(string Name)
    {
      return _Objects.ContainsKey(Name.ToLower());
    }

    System.Collections.Generic.IEnumerator<Object>
      System.Collections.Generic.IEnumerable<Object>.GetEnumerator()
    {
      return (System.Collections.Generic.IEnumerator<Object>)_Objects.Values.GetEnumerator();
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return (System.Collections.IEnumerator)_Objects.Values.GetEnumerator();
    }

    // Container icon
    public override System.Drawing.Icon Icon
    {
      get { return Calrivex.Lib.Resources.Media.General_LocalRepository; }
      set
      {
      }
    }

    /// <summary>
    /// Creates the `Organization` first if it doesn't exist yet.
    /// </summary>
    public void Save()
    {
      Organization.Save();
    }
  }
}
