using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Calrivex.Lib.Objects;
using Calrivex.Lib;
using NUnit.Framework;
using Calrivex.XmlSerialization;
using Calrivex.Lib.Core;

namespace Calrivex.Merlin.Tests
{
    /// <summary>
    /// NUnit fixture for NeoRepo over disk, WebDAV and server sources. Tests share persisted
    /// settings and real paths, so each one adds roots and removes them again to leave the settings
    /// count where it started.
    /// </summary>
    public partial class NeoRepoShould
    {
        /// <summary>
        /// Empty setup: every test builds its own source, settings and repository, so no state is
        /// shared through fields.
        /// </summary>
        [SetUp]
        public void Init()
        {
        }
        [Test]
        public void InitRepoWithSqlSource()
        {
            //inicjalizira repo u bazi
            SqlDbSource sds = new SqlDbSource("foo", "bar", RepositoryServers.Sql);
            RepositorySettings rs = new RepositorySettings(sds);
            NeoRepo nr = new NeoRepo(rs);
            Assert.IsTrue(nr.Settings.sType == LocationTypeEnum.Server);
        }
        [Test]
        public void InitRepoWithFileSystemSource()
        {
            //inicjalizira repo na disku
            FileSystemSource fss = new FileSystemSource();
            // The settings take their source type from the source object passed in, which is what
            // the assertion below checks.
            RepositorySettings rs = new RepositorySettings(fss);
            NeoRepo nr = new NeoRepo(rs);
            Assert.IsTrue(nr.Settings.sType == LocationTypeEnum.Disk);
        }
        [Test]
        public void InitRepoWithWebDavSource()
        {
            //inicjalizira repo na webDavu
            string userName = "sampleuser";
            // The test user of the local WebDAV server.
            string password = "<webdav-password>";
            string domain = "CALRIVEX";
            string baseUri = RepositoryServers.WebDav;
            WebDavSource wds = new WebDavSource(userName, password, domain, baseUri);
            RepositorySettings rs = new RepositorySettings(wds);
            NeoRepo nr = new NeoRepo(rs);
            Assert.IsTrue(nr.Settings.sType == LocationTypeEnum.WebDAV);
        }
        [Test]
        public void AddRootsSql()
        {
            // Same scenario as the disk version, with the settings stored in the repository
            // database, where Server roots share the repository's own source.
            string userName = "foo";
            string password = "bar", caption = "diskSourceForTesting";
            List<RootNode> lstRn = new List<RootNode>();
            NeoRepo repoSql = new NeoRepo(new RepositorySettings(new SqlDbSource(userName, password, RepositoryServers.Sql)));
            Assert.IsTrue(repoSql.Settings.sType == LocationTypeEnum.Server);
            int repoCount = repoSql.Settings.Count;

            repoSql.AddRoot(LocationTypeEnum.Disk, caption, string.Empty, string.Empty, string.Empty, RepositoryServers.Folder("repo main"));
            Assert.IsTrue(repoCount == repoSql.Settings.Count - 1);
            lstRn.Add(repoSql.Settings.Find(r => r.Caption == caption));

            caption = "SqlSourceForTesting";
            repoSql.AddRoot(LocationTypeEnum.Server, caption, userName, password, string.Empty, string.Empty);
            Assert.IsTrue(repoCount == repoSql.Settings.Count - 2);
            lstRn.Add(repoSql.Settings.Find(r => r.Caption == caption));

            caption = "webDavSource";
            repoSql.AddRoot(LocationTypeEnum.WebDAV, caption, "sampleuser", "<webdav-password>", string.Empty, RepositoryServers.WebDav);
            Assert.IsTrue(repoCount == repoSql.Settings.Count - 3);
            lstRn.Add(repoSql.Settings.Find(r => r.Caption == caption));

            // The roots are read back from the database by a new repository.
            Assert.IsTrue(new NeoRepo(new RepositorySettings(new SqlDbSource(userName, password, RepositoryServers.Sql))).Settings.Count == repoCount + 3);

            foreach (RootNode rn in lstRn) repoSql.RemoveRoot(rn, false);
            Assert.IsTrue(repoCount == repoSql.Settings.Count);
        }
        /// <summary>
        /// Adds one root of each location type to a disk-backed repository, checks that the count
        /// grows by exactly one each time, then removes them all. This covers both adding and
        /// removing roots.
        /// </summary>
        [Test]
        public void AddRootsFileSystem()
        {
            //vrijednosti su veæ spremne za raspršavanje
            string userName = "foo";
            string password = "bar", caption = "diskSourceForTesting", baseUri = string.Empty;
            string target = RepositoryServers.Folder("repo main"), domain = "CALRIVEX";
            List<RootNode> lstRn = new List<RootNode>();
            FileSystemSource fss = new FileSystemSource(RepositoryServers.Settings("default")); //navodimo da æe predani file biti settings
            RepositorySettings repoSettings = new RepositorySettings(fss); //implicitno inicijaliziramo settings mejdžera
            NeoRepo repo = new NeoRepo(repoSettings); //kreiramo repozitorij kojem šaljemo inicijalizirani settings

            //postavimo repozitorij da koristi fs izvor
            Assert.IsTrue(repo.Settings.sType == LocationTypeEnum.Disk);

            // Baseline taken before any add; every later assert is relative to it, so roots left
            // over from earlier runs do not break the test.
            int repoCount = repo.Settings.Count;
            //dodaj root od lokalnog tipa, upisi u setings samo
            repo.AddRoot(LocationTypeEnum.Disk, caption, string.Empty, string.Empty, string.Empty, target);
            //nakon poziva ove metode, broj cvorova u settingsu se mora poveæat za 1
            Assert.IsTrue(repoCount == repo.Settings.Count-1);
            //zapamtimo koji je node upisan da bi ga kasnije obrisali
            lstRn.Add(repo.Settings.Find(r => r.Caption == caption));

            //i zato dodamo jos par roota sa raznim opcijama
            caption = "SqlSourceForTesting";
            userName = "foo";
            password = "bar";
            // A Server root on a disk repository comes from the repository database; the test
            // only checks that it is stored as one node.
            repo.AddSqlDbRoot(caption, userName, password, RepositoryServers.Sql);
            //broj cvorova mora ponovno narasti za 1
            Assert.IsTrue(repoCount == repo.Settings.Count-2);
            //ponovno zapamtimo zadnji insertani node
            lstRn.Add(repo.Settings.Find(rn => rn.Caption == caption));

            //nastavljamo dodavati opcije
            //nerealan scenarij, ali je moguæ da se doda root koji ima direktorij target u obliku linka
            //kao što je to ovdje ispodre
            caption = "SqlSourceForTestingFromDiffUser";
            userName = "otheruser";
            password = "<user-password>";
            // Same database as the previous Server root but a different caption and user, so this
            // checks that the captions differ and both are kept.
            repo.AddSqlDbRoot(caption, userName, password, RepositoryServers.Sql);
            Assert.IsTrue(repoCount == repo.Settings.Count - 3);
            lstRn.Add(repo.Settings.Find(rn => rn.Caption == caption));

            //i dodajemo link
            caption = "webDavSource";
            userName = "sampleuser";
            password = "<webdav-password>";
            baseUri = RepositoryServers.WebDav;
            repo.AddRoot(LocationTypeEnum.WebDAV, caption, userName, password, domain, 
                                                            baseUri);
            // The count rises by four in total, which shows that no earlier root was replaced or
            // merged.
            Assert.IsTrue(repoCount == repo.Settings.Count - 4);
            // Each node is found by caption right after it is added, so the captions in this test
            // must stay unique.
            lstRn.Add(repo.Settings.Find(rn => rn.Caption == caption));

            //sad je vrijeme da se te dodane opcije izbrisu
            //ovo je ujedno i test brisanja root èvorova
            foreach (RootNode rn in lstRn) repo.RemoveRoot(rn, false);
            //na kraju assertamo da se repozitorij vratio na inicijalno stanje
            Assert.IsTrue(repoCount == repo.Settings.Count);
        }
        /// <summary>
        /// Same scenario as the disk version, but the settings are stored through the WebDAV
        /// source.
        /// </summary>
        [Test]
        public void AddRootsWebDav()
        {
            //vrijednosti se postavljaju za dodavanje
            string userName = "sampleuser";
            string password = "<webdav-password>", caption = "diskSourceForTesting", baseUri = string.Empty;
            string target = RepositoryServers.Folder("repo main");
            string domain = "CALRIVEX";
            List<RootNode> lstRn = new List<RootNode>();
            baseUri = RepositoryServers.WebDav;
            WebDavSource wds = new WebDavSource(userName, password, domain, baseUri); //navodimo da æe predani file biti settings
            RepositorySettings repoWebDavSettings = new RepositorySettings(wds); //implicitno inicijaliziramo settings mejdžera
            NeoRepo repoWebDav = new NeoRepo(repoWebDavSettings); //kreiramo repozitorij kojem šaljemo inicijalizirani settings

            //postavimo repozitorij da koristi webdav izvor
            Assert.IsTrue(repoWebDav.Settings.sType == LocationTypeEnum.WebDAV);

            // The WebDAV settings are emptied and saved first, so the baseline is zero and earlier
            // runs cannot affect the counts.
            repoWebDav.Settings.Clear();
            repoWebDav.Settings.Save();
            int repoCount = repoWebDav.Settings.Count;

            //dodaj root od lokalnog tipa
            repoWebDav.AddRoot(LocationTypeEnum.Disk, caption, string.Empty, string.Empty, string.Empty, target);
            //nakon poziva ove metode, broj cvorova u settingsu se mora poveæat za 1
            Assert.IsTrue(repoCount == repoWebDav.Settings.Count - 1);
            //zapamtimo koji je node upisan da bi ga kasnije obrisali
            lstRn.Add(repoWebDav.Settings.Find(r => r.Caption == caption));

            //i zato dodamo jos par roota sa raznim opcijama
            caption = "SqlSourceForTesting";
            userName = "foo";
            password = "bar";
            // Domain is cleared for the Server roots here, unlike the disk test. The last WebDAV
            // root therefore also gets an empty domain.
            domain = string.Empty;
            repoWebDav.AddSqlDbRoot(caption, userName, password, RepositoryServers.Sql);
            //broj cvorova mora ponovno narasti za 1
            Assert.IsTrue(repoCount == repoWebDav.Settings.Count - 2);
            //ponovno zapamtimo zadnji insertani node
            lstRn.Add(repoWebDav.Settings.Find(rn => rn.Caption == caption));

            //nastavljamo dodavati opcije
            caption = "SqlSourceForTestingFromDiffUser";
            userName = "otheruser";
            password = "<user-password>";
            repoWebDav.AddSqlDbRoot(caption, userName, password, RepositoryServers.Sql);
            Assert.IsTrue(repoCount == repoWebDav.Settings.Count - 3);
            lstRn.Add(repoWebDav.Settings.Find(rn => rn.Caption == caption));

            //i dodajemo link
            caption = "webDavSource";
            userName = "sampleuser";
            password = "<webdav-password>";
            baseUri = RepositoryServers.WebDav;
            repoWebDav.AddRoot(LocationTypeEnum.WebDAV, caption, userName, password, domain, baseUri);
            Assert.IsTrue(repoCount == repoWebDav.Settings.Count - 4);
            lstRn.Add(repoWebDav.Settings.Find(rn => rn.Caption == caption));

            //sad je vrijeme da se te dodane opcije izbrisu
            //ovo je ujedno i test brisanja root èvorova
            foreach (RootNode rn in lstRn) repoWebDav.RemoveRoot(rn, false);
            //na kraju assertamo da se repozitorij vratio na inicijalno stanje
            Assert.IsTrue(repoCount == repoWebDav.Settings.Count);
        }
        [Test]
        public void EditAndRemoveRootSql()
        {
            // A disk root of a repository in the database becomes a Server root, then is removed.
            NeoRepo repoSql = new NeoRepo(new RepositorySettings(new SqlDbSource("foo", "bar", RepositoryServers.Sql)));
            string caption = "diskSourceForTesting";
            int repoCount = repoSql.Settings.Count;
            repoSql.AddRoot(LocationTypeEnum.Disk, caption, string.Empty, string.Empty, string.Empty, RepositoryServers.Folder("repo main"));
            Assert.IsTrue(repoCount == repoSql.Settings.Count - 1);
            RootNode rn = repoSql.Settings.Find(r => r.Caption == caption);

            caption = "SqlSourceNow";
            repoSql.EditRoot(rn, LocationTypeEnum.Server, caption, "foo", "bar", "CALRIVEX", string.Empty);
            Assert.IsTrue(repoCount == repoSql.Settings.Count - 1);
            rn = repoSql.Settings.Find(r => r.Caption == caption);
            Assert.IsTrue(rn.SourceType == LocationTypeEnum.Server);

            repoSql.RemoveRoot(rn, false);
            Assert.IsTrue(repoCount == repoSql.Settings.Count);
        }
        /// <summary>
        /// Edits a root in place, changing its type and caption, then removes it. The count must
        /// stay one above the baseline after the edit, so EditRoot must not add a node.
        /// </summary>
        [Test]
        public void EditAndRemoveRootFileSystem()
        {
            string userName = "foo";
            string password = "bar", caption, baseUri;
            FileSystemSource fss = new FileSystemSource(RepositoryServers.Settings("default")); //navodimo da æe predani file biti settings
            RepositorySettings repoSettings = new RepositorySettings(fss); //implicitno inicijaliziramo settings mejdžera
            NeoRepo repo = new NeoRepo(repoSettings); //kreiramo repozitorij kojem šaljemo inicijalizirani settings

            //postavimo repozitorij da koristi fs izvor
            Assert.IsTrue(repo.Settings.sType == LocationTypeEnum.Disk);

            caption = "diskSourceForTesting";
            baseUri = string.Empty;
            string target = RepositoryServers.Folder("repo main"), domain = "CALRIVEX";
            int repoCount;
            RootNode rn;
            repoCount = repo.Settings.Count;

            //dodaj root od lokalnog tipa, upisi u setings samo
            repo.AddRoot(LocationTypeEnum.Disk, caption, string.Empty, string.Empty, string.Empty, target);
            Assert.IsTrue(repoCount == repo.Settings.Count - 1);
            rn = repo.Settings.Find(r => r.Caption == caption);

            //edit zadnji dodanog noda
            caption = "SqlSourceNow";
            target = "";
            domain = "CALRIVEX";
            // Editing changes the caption, so the node has to be looked up again by its new
            // caption below.
            repo.EditRoot(rn, LocationTypeEnum.WebDAV, caption, userName, password, domain, RepositoryServers.WebDav);
            // Unchanged count: the edit replaced the node rather than adding a new one.
            Assert.IsTrue(repoCount == repo.Settings.Count - 1);
            //mora naci editan root
            rn = repo.Settings.Find(r => r.Caption == caption);
            Assert.IsTrue(rn.Caption == caption);
            
            //brisi root
            repo.RemoveRoot(rn, false);
            Assert.IsTrue(repoCount == repo.Settings.Count);
        }
        [Test]
        public void EditAndRemoveRootWebDav()
        {
            string userName = "sampleuser";
            string password = "<webdav-password>", caption;
            string domain = "CALRIVEX";
            string baseUriDav = RepositoryServers.WebDav;
            WebDavSource wds = new WebDavSource(userName, password, domain, baseUriDav); //navodimo da æe predani file biti settings
            RepositorySettings repoWebDavSettings = new RepositorySettings(wds); //implicitno inicijaliziramo settings mejdžera
            NeoRepo repoWebDav = new NeoRepo(repoWebDavSettings); //kreiramo repozitorij kojem šaljemo inicijalizirani settings

            //postavimo repozitorij da koristi webdav izvor
            Assert.IsTrue(repoWebDav.Settings.sType == LocationTypeEnum.WebDAV);

            caption = "diskSourceForTesting";
            string target = RepositoryServers.Folder("repo main");
            domain = "CALRIVEX";
            int repoCount;
            RootNode rn;
            repoCount = repoWebDav.Settings.Count;

            //dodaj root od lokalnog tipa, upisi u setings samo
            repoWebDav.AddRoot(LocationTypeEnum.Disk, caption, string.Empty, string.Empty, string.Empty, target);
            Assert.IsTrue(repoCount == repoWebDav.Settings.Count - 1);
            rn = repoWebDav.Settings.Find(r => r.Caption == caption);

            //edit zadnji dodanog noda
            caption = "SqlSourceNow";
            target = "";
            domain = "CALRIVEX";
            userName = "foo";
            password = "bar";
            // The root becomes a WebDAV root, as in the disk test.
            repoWebDav.EditRoot(rn, LocationTypeEnum.WebDAV, caption, userName, password, domain, RepositoryServers.WebDav);
            Assert.IsTrue(repoCount == repoWebDav.Settings.Count - 1);
            //mora naci editan root
            rn = repoWebDav.Settings.Find(r => r.Caption == caption);
            Assert.IsTrue(rn.Caption == caption);

            //brisi root
            repoWebDav.RemoveRoot(rn, false);
            Assert.IsTrue(repoCount == repoWebDav.Settings.Count);
        }
        [Test]
        public void CRUDFoldersSql()
        {
            // Folder and subfolder under a Server root, renamed and deleted.
            NeoRepo repoSql = new NeoRepo(new RepositorySettings(new SqlDbSource("foo", "bar", RepositoryServers.Sql)));
            int repoCount = repoSql.Settings.Count;
            RootNode rn = repoSql.AddSqlDbRoot("sqlSource", "foo", "bar", RepositoryServers.Sql);
            repoSql.Open(rn);
            int childCount = rn.Count;

            string shortName = "name of folder";
            Assert.IsTrue(repoSql.Create(shortName, null, rn));
            repoSql.Open(rn);
            Assert.IsTrue(rn.Count == childCount + 1);
            Node n = rn.Find(rns => rns.Caption == shortName);

            Assert.IsTrue(repoSql.Create("sub folder", null, n));
            repoSql.Open(n);
            Assert.IsTrue(n.Count == 1);

            n.Caption = "novi naziv foldera";
            Assert.IsTrue(repoSql.Update(n, null));
            repoSql.Open(rn);
            Assert.IsNotNull(rn.Find(rns => rns.Caption == "novi naziv foldera"));

            Assert.IsTrue(repoSql.Delete(rn.Find(rns => rns.Caption == "novi naziv foldera")));
            repoSql.Open(rn);
            Assert.IsTrue(rn.Count == childCount);

            repoSql.RemoveRoot(rn, false);
            Assert.IsTrue(repoSql.Settings.Count == repoCount);
        }
        /// <summary>
        /// Creates a folder and a subfolder under a new disk root, renames the folder and deletes
        /// it, then removes the root. The target directory must exist.
        /// </summary>
        [Test]
        public void CRUDFoldersDisk()
        {
            string shortName;
            int repoCount; //broj nodova
            int childCount; //broj child nodova u jednom od child root-nodeova
            RootNode rn;
            Node n;
            FileSystemSource fss = new FileSystemSource(RepositoryServers.Settings("default")); //navodimo da æe predani file biti settings
            RepositorySettings repoSettings = new RepositorySettings(fss); //implicitno inicijaliziramo settings mejdžera
            NeoRepo repo = new NeoRepo(repoSettings); //kreiramo repozitorij kojem šaljemo inicijalizirani settings

            //postavimo repozitorij da koristi fs izvor
            Assert.IsTrue(repo.Settings.sType == LocationTypeEnum.Disk);
            
            string caption = "diskSourceForTesting";
            string target = RepositoryServers.Folder("repo main");
            repoCount = repo.Settings.Count;

            //dodaj disk node za folder
            repo.AddRoot(LocationTypeEnum.Disk, caption, string.Empty, string.Empty, string.Empty, target);
            Assert.IsTrue(repoCount == repo.Settings.Count - 1);
            rn = repo.Settings.Find(r => r.Caption == caption);
            
            //napuni child nodeove - u ovom trenutku ih nema
            rn.FillChildren();
            // The child count is read after FillChildren, so folders already on disk under the
            // target are counted in the baseline.
            childCount = rn.Count;
            
            //upisi novi folder na disk
            shortName = "najnoviji folder";
            repo.Create(shortName, null, rn);
            // Create does not refresh the node's children, so they are refilled before counting.
            rn.FillChildren();
            Assert.IsTrue(rn.Count == childCount+1);
            n = rn.Find(rns=>rns.Caption == shortName);

            //upisi podfolder na disk
            shortName = "pod folder";
            repo.Create(shortName, null, n);
            n.FillChildren();
            // The new folder starts empty, so it holds exactly one child after the subfolder is
            // created.
            Assert.IsTrue(n.Count == 1);

            //update foldera
            shortName = "novi naziv foldera";
            n.Caption = shortName;
            // Renaming is done by setting Caption and then calling Update with null content, which
            // is how a folder is told apart from a file.
            Assert.IsTrue(repo.Update(n, null));

            //briši 
            Assert.IsTrue(repo.Delete(n));

            //sad je vrijeme da se dodani root node izbrise
            //ovo je ujedno i test brisanja root èvorova
            repo.RemoveRoot(rn, false);
            //na kraju assertamo da se repozitorij vratio na inicijalno stanje
            Assert.IsTrue(repoCount == repo.Settings.Count);
        }
        [Test]
        public void CRUDFoldersWebDav()
        {
            string userName = "sampleuser";
            string password = "<webdav-password>", caption = "diskSourceForTesting", baseUri = string.Empty;
            string domain = "CALRIVEX";
            string shortName;
            int repoCount; //broj nodova
            int childCount; //broj child nodova u jednom od child root-nodeova
            RootNode rn;
            Node n;
            baseUri = RepositoryServers.WebDav;
            WebDavSource wds = new WebDavSource(userName, password, domain, baseUri); //navodimo da æe predani file biti settings
            RepositorySettings repoWebDavSettings = new RepositorySettings(wds); //implicitno inicijaliziramo settings mejdžera
            NeoRepo repoWebDav = new NeoRepo(repoWebDavSettings); //kreiramo repozitorij kojem šaljemo inicijalizirani settings
            
            //postavimo repozitorij da koristi webdav izvor
            Assert.IsTrue(repoWebDav.Settings.sType == LocationTypeEnum.WebDAV);
            
            repoWebDav.Settings.Clear();
            repoWebDav.Settings.Save();
            repoCount = repoWebDav.Settings.Count;
            caption = "webDavSource";

            //dodaj webdav node za folder
            repoWebDav.AddRoot(LocationTypeEnum.WebDAV, caption, userName, password, domain, baseUri);
            Assert.IsTrue(repoWebDav.Settings.Count == repoCount + 1);
            rn = repoWebDav.Settings.Find(r => r.Caption == caption);

            //napuni child nodeove - u ovom trenutku ih nema
            repoWebDav.Open(rn);
            childCount = rn.Count;

            //upisi novi folder
            shortName = "name of folder";
            repoWebDav.Create(shortName, null, rn);
            repoWebDav.Open(rn);
            Assert.IsTrue(rn.Count == childCount + 1);
            n = rn.Find(rns => rns.Caption == shortName);

            //upisi podfolder
            shortName = "sub folder";
            repoWebDav.Create(shortName, null, n);
            repoWebDav.Open(n);
            Assert.IsTrue(n.Count == 1);

            //briši 
            repoWebDav.Delete(n);

            //sad je vrijeme da se dodani root node izbrise
            //ovo je ujedno i test brisanja root èvorova
            repoWebDav.RemoveRoot(rn, false);

            //na kraju assertamo da se repozitorij vratio na inicijalno stanje
            Assert.IsTrue(repoWebDav.Settings.Count == repoCount);
        }


        /// <summary>
        /// File variant: an analysis deserialized from disk is stored as content under a new root,
        /// renamed, opened and deleted. The source file must exist at that path.
        /// </summary>
        [Test]
        public void CRUDFilesDisk()
        {
            string shortName;
            int repoCount; //broj nodova
            int childCount; //broj child nodova u jednom od child root-nodeova
            RootNode rn;
            Node n;
            FileSystemSource fss = new FileSystemSource(RepositoryServers.Settings("default")); //navodimo da æe predani file biti settings
            RepositorySettings repoSettings = new RepositorySettings(fss); //implicitno inicijaliziramo settings mejdžera
            NeoRepo repo = new NeoRepo(repoSettings); //kreiramo repozitorij kojem šaljemo inicijalizirani settings

            //postavimo repozitorij da koristi fs izvor
            Assert.IsTrue(repo.Settings.sType == LocationTypeEnum.Disk);

            string caption = "diskSourceForTesting";
            string target = RepositoryServers.Folder("repo main");
            repoCount = repo.Settings.Count;


            //dodaj disk node za folder
            repo.AddRoot(LocationTypeEnum.Disk, caption, string.Empty, string.Empty, string.Empty, target);
            Assert.IsTrue(repoCount == repo.Settings.Count - 1);
            rn = repo.Settings.Find(r => r.Caption == caption);

            //napuni child nodeove - u ovom trenutku ih nema
            rn.FillChildren();
            childCount = rn.Count;

            shortName = "nova analiza";
            Deserializer des = new Deserializer();
            DocumentLocation dl = new DocumentLocation();
            dl.Location = RepositoryServers.CompositeAnalysis;
            dl.LocationType = LocationTypeEnum.Disk;
            OmniProject op = des.DesirializeComposite(dl);
            // Passing a non-null project makes Create store a file rather than a folder.
            repo.Create(shortName, op, rn);
            rn.FillChildren();
            Assert.IsTrue(rn.Count == childCount + 1);
            n = rn.Find(rns => rns.Caption == shortName);

            //update analize
            shortName = "novi naziv analize";
            n.Caption = shortName;
            Assert.IsTrue(repo.Update(n, op));

            //read
            object resu = repo.Open(n);
            // Open on a file node returns the deserialized content, unlike on folders, where it
            // loads children.
            Assert.IsTrue(resu is OmniProject);

            //briši 
            Assert.IsTrue(repo.Delete(n));

            //sad je vrijeme da se dodani root node izbrise
            //ovo je ujedno i test brisanja root èvorova
            repo.RemoveRoot(rn, false);
            //na kraju assertamo da se repozitorij vratio na inicijalno stanje
            Assert.IsTrue(repoCount == repo.Settings.Count);
        }
        [Test]
        public void CRUDFilesSql()
        {
            // An analysis stored under a Server root, renamed, opened and deleted.
            NeoRepo repoSql = new NeoRepo(new RepositorySettings(new SqlDbSource("foo", "bar", RepositoryServers.Sql)));
            int repoCount = repoSql.Settings.Count;
            RootNode rn = repoSql.AddSqlDbRoot("sqlSource", "foo", "bar", RepositoryServers.Sql);
            repoSql.Open(rn);
            int childCount = rn.Count;

            OmniProject op = new Deserializer().DesirializeComposite(new DocumentLocation(RepositoryServers.CompositeAnalysis, LocationTypeEnum.Disk));
            Assert.IsTrue(repoSql.Create("nova analiza", op, rn));
            repoSql.Open(rn);
            Assert.IsTrue(rn.Count == childCount + 1);
            Node n = rn.Find(rns => rns.Caption == "nova analiza");

            n.Caption = "novi naziv analize";
            Assert.IsTrue(repoSql.Update(n, op));
            repoSql.Open(rn);
            n = rn.Find(rns => rns.Caption == "novi naziv analize");
            Assert.IsTrue(repoSql.Open(n) is OmniProject);

            Assert.IsTrue(repoSql.Delete(n));
            repoSql.Open(rn);
            Assert.IsTrue(rn.Count == childCount);

            repoSql.RemoveRoot(rn, false);
            Assert.IsTrue(repoSql.Settings.Count == repoCount);
        }

        [Test]
        public void CRUDFilesWebDav()
        {
            string userName = "sampleuser";
            string password = "<webdav-password>", caption = "diskSourceForTesting", baseUri = string.Empty;
            string domain = "CALRIVEX";
            string shortName;
            int repoCount; //broj nodova
            int childCount; //broj child nodova u jednom od child root-nodeova
            RootNode rn;
            Node n;
            baseUri = RepositoryServers.WebDav;
            WebDavSource wds = new WebDavSource(userName, password, domain, baseUri); //navodimo da æe predani file biti settings
            RepositorySettings repoWebDavSettings = new RepositorySettings(wds); //implicitno inicijaliziramo settings mejdžera
            NeoRepo repoWebDav = new NeoRepo(repoWebDavSettings); //kreiramo repozitorij kojem šaljemo inicijalizirani settings

            //postavimo repozitorij da koristi webdav izvor
            Assert.IsTrue(repoWebDav.Settings.sType == LocationTypeEnum.WebDAV);

            repoWebDav.Settings.Clear();
            repoWebDav.Settings.Save();
            repoCount = repoWebDav.Settings.Count;
            caption = "webDavSource";


            //dodaj webdav node za folder
            repoWebDav.AddRoot(LocationTypeEnum.WebDAV, caption, userName, password, domain, baseUri);
            Assert.IsTrue(repoWebDav.Settings.Count == repoCount + 1);
            rn = repoWebDav.Settings.Find(r => r.Caption == caption);

            //napuni child nodeove - u ovom trenutku ih nema
            repoWebDav.Open(rn);
            childCount = rn.Count;

            shortName = "nova analiza";
            Deserializer des = new Deserializer();
            DocumentLocation dl = new DocumentLocation();
            dl.Location = RepositoryServers.CompositeAnalysis;
            dl.LocationType = LocationTypeEnum.Disk;
            OmniProject op = des.DesirializeComposite(dl);
            repoWebDav.Create(shortName, op, rn);
            // Children are refilled here with FillChildren even though this is the WebDAV root,
            // which was opened earlier with repo.Open.
            rn.FillChildren();
            Assert.IsTrue(rn.Count == childCount + 1);
            n = rn.Find(rns => rns.Caption == shortName);

            //update analize
            shortName = "novi naziv analize";
            n.Caption = shortName;
            Assert.IsTrue(repoWebDav.Update(n, op));

            //read
            object resu = repoWebDav.Open(n);
            Assert.IsTrue(resu is OmniProject);

            //briši 
            Assert.IsTrue(repoWebDav.Delete(n));

            //sad je vrijeme da se dodani root node izbrise
            //ovo je ujedno i test brisanja root èvorova
            repoWebDav.RemoveRoot(rn, false);
            //na kraju assertamo da se repozitorij vratio na inicijalno stanje
            Assert.IsTrue(repoCount == repoWebDav.Settings.Count);
        }

        /// <summary>
        /// Gets a node again by its identifier and expects it to equal the first child it came
        /// from. A root and a child are created only when the settings file holds none.
        /// </summary>
        [Test]
        public void GetNodeByGuid()
        {
            FileSystemSource fss = new FileSystemSource(RepositoryServers.Settings("d")); //navodimo da æe predani file biti settings
            RepositorySettings rs = new RepositorySettings(fss); //implicitno inicijaliziramo settings mejdžera
            NeoRepo localhostNr = new NeoRepo(rs); //inicijaliziramo repo

            int count = localhostNr.Settings.Count;
            RootNode rn = null;
            if (count == 0)
            {
                string caption = "diskSourceForTest";
                string target = RepositoryServers.Folder("repo main"); //treba postojat
                localhostNr.AddRoot(LocationTypeEnum.Disk, caption, string.Empty, string.Empty, string.Empty, target);
            }
            rn = localhostNr.Settings.FirstOrDefault();
            localhostNr.Open(rn);
            if (rn.Count == 0)
            {
                //moramo imat bar jedan child
                localhostNr.Create("podFolder", null, rn);
                localhostNr.Open(rn);
            }
            Node n = rn.FirstOrDefault();
            // The second argument is passed as 1000 and the third as null; the test only checks
            // that the node comes back equal.
            Node n1 = localhostNr.GetNode(n.Identifier, 1000, null);
            Assert.AreEqual(n, n1);

        }
        /// <summary>
        /// Copies a disk folder into a Server root, then cuts it from there and pastes it into the
        /// original folder. The target directory must exist.
        /// </summary>
        [Test]
        public void CutCopyPaste()
        {
            string connectionString = RepositoryServers.Settings("d"); //navodimo da æe predani file biti settings
            FileSystemSource fss = new FileSystemSource(connectionString);
            RepositorySettings rs = new RepositorySettings(fss);
            NeoRepo repoDisk = new NeoRepo(rs); //inicijaliziramo repo
            Assert.IsTrue(repoDisk.Settings.sType == LocationTypeEnum.Disk);

            string caption = "diskSourceForTesting";
            string target = RepositoryServers.Folder("repoTst"); //treba postojat!!!
            int countBefore = repoDisk.Settings.Count;
            repoDisk.AddRoot(LocationTypeEnum.Disk, caption, string.Empty, string.Empty, string.Empty, target);
            Assert.IsTrue(countBefore == repoDisk.Settings.Count - 1);
            RootNode rnDisk = repoDisk.Settings.Find(r => r.Caption == caption);
            repoDisk.Open(rnDisk);
            int rnCount = rnDisk.Count;
            string shortName = "novi folder u disku";
            repoDisk.Create(shortName, null, rnDisk);//upisi novi folder u repo.Settings na disku
            repoDisk.Open(rnDisk);
            Assert.IsTrue(rnDisk.Count == rnCount + 1);
            Node nDisk = rnDisk.Find(ns => ns.Caption == shortName);

            caption = "sqlSourceForTesting";
            string userName = "foo";
            string password = "bar";
            string domain = string.Empty;
            string baseUri = string.Empty;
            repoDisk.AddSqlDbRoot(caption, userName, password, RepositoryServers.Sql);
            Assert.IsTrue(countBefore == repoDisk.Settings.Count - 2);
            RootNode rnSql = repoDisk.Settings.Find(r => r.Caption == caption);
            repoDisk.Open(rnSql);


            //odradi copy zapamti s ovim
            repoDisk.Copy(nDisk);
            //paste ovo u ovom novom root node-u
            repoDisk.Paste(rnSql);
            //sad assertaj jeli paste ovog u bazu
            Node nSql = rnSql.Find(ns => ns.Caption == shortName);
            Assert.IsNotNull(nSql);
            //cut paste iz novog u gornji
            repoDisk.Cut(nSql, false);
            repoDisk.Open(nDisk);
            int nDiskCount = nDisk.Count;
            // Pasting into the copied folder itself nests the node one level down, so nDisk gains
            // exactly one child.
            repoDisk.Paste(nDisk);
            repoDisk.Open(nDisk);
            Assert.IsTrue(nDisk.Count == nDiskCount + 1);

            repoDisk.Open(rnSql);
            //nakon cut obavezno paste to mora znaciti da se u novi mjesto postavilo
            Node nSql1 = rnSql.Find(ns => ns.Caption == shortName);
            Assert.IsNull(nSql1);
            //izbrisi node u foldreima gdje je premješten
            repoDisk.Delete(nDisk);

            repoDisk.RemoveRoot(rnDisk, false);
            repoDisk.RemoveRoot(rnSql, false);
        }
        /// <summary>
        /// Adds roots in reverse caption order and expects the settings indexed in ascending
        /// caption order, so AddRoot must keep them sorted.
        /// </summary>
        [Test]
        public void SortSettings()
        {
            string connectionString = RepositoryServers.Settings("d"); //navodimo da æe predani file biti settings
            FileSystemSource fss = new FileSystemSource(connectionString);
            RepositorySettings rs = new RepositorySettings(fss);//implicitno inicijaliziramo settings mejdžera
            NeoRepo repoDisk = new NeoRepo(rs); //inicijaliziramo repo
            // Any existing roots are cleared first, so the indexes 0 to 3 refer only to the four
            // roots added here.
            if (repoDisk.Settings.Count > 0) repoDisk.Settings.Clear();
            repoDisk.AddRoot(LocationTypeEnum.Disk, "aaad", "", "", "", RepositoryServers.Folder("repoTst"));
            repoDisk.AddRoot(LocationTypeEnum.Disk, "aaac", "", "", "", RepositoryServers.Folder("repo Main"));
            repoDisk.AddRoot(LocationTypeEnum.Disk, "aaab", "", "", "", RepositoryServers.Folder("repo2"));
            repoDisk.AddRoot(LocationTypeEnum.Disk, "aaaa", "", "", "", RepositoryServers.Folder("repo3"));
            Assert.IsTrue(repoDisk.Settings[0].Caption == "aaaa");
            Assert.IsTrue(repoDisk.Settings[1].Caption == "aaab");
            Assert.IsTrue(repoDisk.Settings[2].Caption == "aaac");
            Assert.IsTrue(repoDisk.Settings[3].Caption == "aaad");
            // Cleared without saving, so the file on disk may still hold the roots.
            repoDisk.Settings.Clear();
        }

        /// <summary>
        /// Adding a WebDAV root with the same caption twice must throw a plain Exception carrying
        /// this message code.
        /// </summary>
        [Test]
        public void ThrowExceptionForDuplicateRoot()
        {
            string userName = "sampleuser";
            string password = "<webdav-password>", caption, baseUri;
            string domain = "CALRIVEX";
            string baseUriDav = RepositoryServers.WebDav;
            WebDavSource wds = new WebDavSource(userName, password, domain, baseUriDav); //navodimo da æe predani file biti settings
            RepositorySettings repoWebDavSettings = new RepositorySettings(wds); //implicitno inicijaliziramo settings mejdžera
            NeoRepo repoWebDav = new NeoRepo(repoWebDavSettings); //kreiramo repozitorij kojem šaljemo inicijalizirani settings

            //postavimo repozitorij da koristi webdav izvor
            Assert.IsTrue(repoWebDav.Settings.sType == LocationTypeEnum.WebDAV);

            repoWebDav.Settings.Clear();
            repoWebDav.Settings.Save();
            caption = "webDavSource";
            baseUri = RepositoryServers.WebDav;
            repoWebDav.AddRoot(LocationTypeEnum.WebDAV, caption, userName, password, domain, baseUri);
            // The second add must throw before it returns.
            Assert.That(() => repoWebDav.AddRoot(LocationTypeEnum.WebDAV, caption, userName, password, domain, baseUri),
                Throws.TypeOf<Exception>().With.Message.EqualTo("err_xx521"));

        }

        [Test]
        public void HoldSharedNodeList()
        {
            // A folder of another user, shared with this one, is in the repository's shared nodes.
            NeoRepo other = new NeoRepo(new RepositorySettings(new SqlDbSource("otheruser", "<user-password>", RepositoryServers.Sql)));
            RootNode rn = other.AddSqlDbRoot("sqlSource", "otheruser", "<user-password>", RepositoryServers.Sql);
            other.Create("shared folder", null, rn);
            Node shared = Node.LastCreated;
            new SqlRepositoryAdmin("foo", "bar", RepositoryServers.Sql).ShareNodeWithUser(shared, "foo", new NodeAccess(Guid.Empty, true, false, false));

            NeoRepo repoSql = new NeoRepo(new RepositorySettings(new SqlDbSource("foo", "bar", RepositoryServers.Sql)));
            Assert.IsNotNull(repoSql.SharedNodes.Find(n => n.Identifier == shared.Identifier));
            Assert.IsTrue(repoSql.SharedNodes.Find(n => n.Identifier == shared.Identifier).Permissions.Read);

            other.Delete(shared);
            other.RemoveRoot(rn, false);
            Assert.IsNull(new NeoRepo(new RepositorySettings(new SqlDbSource("foo", "bar", RepositoryServers.Sql))).SharedNodes.Find(n => n.Identifier == shared.Identifier));
        }
    }
}
