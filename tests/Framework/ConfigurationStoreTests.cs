/*
 * Checks the ConfigurationManager reached through FrameworkManagers, with each test working under
 * tree paths of its own via SetValue and Value. The tests cover making, resetting to, recovering
 * and restoring restore points, and saving names that are not valid XML names. They also cover
 * reading a file edited by hand, refusing renames and moves, nested restore-point levels, and
 * export, backup and import. Each fresh ConfigurationManager built in a test reads the file the
 * shared one saved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using VideoOS.Administrator.Framework;
using VideoOS.Administrator.Framework.Configuration;
using VideoOS.Administrator.PluginInterfaces;
using Xunit;

namespace Tests.Framework
{
    /// <summary>
    /// Being in the Framework collection means xUnit runs these tests one at a time alongside the
    /// forms tests, which use the same FrameworkManagers.
    /// </summary>
    [Collection("Framework")]
    public class ConfigurationStoreTests : FrameworkTestBase
    {
        static IEnumerable<IRestorePoint10> ThisSession()
        {
            return All(FrameworkManagers.ConfigurationManager.RestorePointSessions.Last().RestorePoints);
        }

        /// <summary>
        /// Depth first: each point comes before every point nested below it, at any depth.
        /// </summary>
        static IEnumerable<IRestorePoint10> All(IEnumerable<IRestorePoint10> Points)
        {
            return Points.SelectMany(p => new[] { p }.Concat(All(p.RestorePoints)));
        }

        [Fact]
        public void SavesReloadsRecoversAndRestoresRestorePoints()
        {
            ConfigurationManager store = FrameworkManagers.ConfigurationManager;
            // Four values in order: one as a restore point, two saved to the file, three as a
            // restore point, and four left unsaved. Reset goes back to the last restore point,
            // three.
            SetValue("Store/Camera/Name", "one");
            store.MakeRestorePoint("one");
            SetValue("Store/Camera/Name", "two");
            store.Save();
            SetValue("Store/Camera/Name", "three");
            store.MakeRestorePoint("three");
            SetValue("Store/Camera/Name", "four");
            store.Reset();
            Assert.Equal("three", Value("Store/Camera/Name"));

            // A second start reads the saved file; the first run has not shut down, so its last
            // restore point can be recovered.
            ConfigurationManager next = new ConfigurationManager();
            // The file holds two, from the last Save; three exists only as a restore point.
            Assert.Equal("two", next.RootNode["Store/Camera/Name"].Value);
            Assert.True(next.ClosedDownIncorrectly);
            // Recover takes the restore point left by the run that never shut down, which is
            // three, and clears the flag.
            next.Recover();
            Assert.Equal("three", next.RootNode["Store/Camera/Name"].Value);
            Assert.False(next.ClosedDownIncorrectly);

            RestorePoint one = (RestorePoint)ThisSession().Single(p => p.Description == "one");
            // Restoring the first point brings back one and skips the saved two.
            store.Restore(one);
            Assert.Equal("one", Value("Store/Camera/Name"));
        }

        [Fact]
        public void SavesNamesThatAreNoXmlNamesAndReadsAFileEditedByHand()
        {
            ConfigurationManager store = FrameworkManagers.ConfigurationManager;
            ((IConfigurationNode10)store.RootNode["Names"]).CreateNamedNode("Camera {0}")["Name"].Value = "front";
            // Neither Camera 0 (CreateNamedNode filled in {0} with 0) nor 2nd is a valid XML
            // element name, yet both survive Save and a fresh load.
            SetValue("Names/2nd", "back");
            store.Save();
            ConfigurationManager next = new ConfigurationManager();
            Assert.Equal("front", next.RootNode["Names/Camera 0/Name"].Value);
            Assert.Equal("back", next.RootNode["Names/2nd"].Value);

            // The tree's own writer, from the top node.
            var doc = new System.Xml.XmlDocument();
            // The tree is written under a new Configuration element and its text reparsed, so Load
            // must read what the tree's own writer produces.
            doc.AppendChild(doc.CreateElement("Configuration"));
            store.RootNode.AddToXmlDocument(doc, doc.DocumentElement);
            doc.LoadXml(doc.OuterXml);
            next.Load(doc.DocumentElement);
            Assert.Equal("back", next.RootNode["Names/2nd"].Value);

            // Comments, and a section written as an element with attributes.
            File.WriteAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "VideoOS", "Administrator", "Configuration.xml"),
                "<Configuration><!-- servers --><Hosts><Host Name=\"SRV1\" /></Hosts><Mode><!-- kept -->Save</Mode></Configuration>");
            // Comments are skipped. Hosts, whose child element holds only an attribute, is read as
            // a node named Hosts/ with the attribute as Host/Name, and Mode's text around a
            // comment reads as Save.
            next = new ConfigurationManager();
            Assert.Equal(new[] { "Hosts/", "Mode" }, next.RootNode.Children.Select(c => c.NodeName));
            Assert.Equal("SRV1", next.RootNode["Hosts/Host/Name"].Value);
            Assert.Equal("Save", next.RootNode["Mode"].Value);
        }

        [Fact]
        public void AMoveOntoATakenNameKeepsTheNode()
        {
            SetValue("Move/Camera/Name", "one");
            SetValue("Move/Other/Name", "two");
            SetValue("Move/Host/Camera/Name", "three");
            VideoOS.Administrator.Configuration.ConfigurationNode move = FrameworkManagers.ConfigurationManager.RootNode["Move"];
            // Renaming Camera onto the existing Other, or moving it under Host, which already has
            // a Camera, throws and leaves Camera and its value in place.
            Assert.Throws<ArgumentException>(() => move.RenameNode("Camera", "Other"));
            Assert.Throws<ArgumentException>(() => move.MoveNode("Camera", move["Host"]));
            Assert.Equal("one", Value("Move/Camera/Name"));
        }

        [Fact]
        public void RestorePointLevelRollsBackOrKeepsItsChanges()
        {
            ConfigurationManager store = FrameworkManagers.ConfigurationManager;
            SetValue("Level/Value", "before");
            store.PushRestorePoint("PropertyDialog");
            SetValue("Level/Value", "inside");
            store.MakeRestorePoint("inside");
            Assert.True(store.HasChangedInThisRestorePointLevel());
            // true rolls back to the value at Push and drops the restore points made inside the
            // level.
            store.PopRestorePoint(true);
            Assert.Equal("before", Value("Level/Value"));
            Assert.DoesNotContain(ThisSession(), p => p.Description == "inside");

            store.PushRestorePoint("PropertyDialog");
            SetValue("Level/Value", "kept");
            // false keeps what was changed inside the level.
            store.PopRestorePoint(false);
            Assert.Equal("kept", Value("Level/Value"));
        }

        [Fact]
        public void ExportsAndImportsCloneAndBackupAndRefusesATamperedFile()
        {
            ConfigurationManager store = FrameworkManagers.ConfigurationManager;
            // A fresh Guid lets the imports below show whether Export/Id was kept or replaced.
            string id = Guid.NewGuid().ToString();
            SetValue("Export/Id", id);
            SetValue("Export/Name", "camera");
            string clone = Path.GetTempFileName(), backup = Path.GetTempFileName();
            store.ExportConfiguration(clone);
            store.BackupConfiguration(backup);

            SetValue("Export/Name", "changed");
            store.ImportConfiguration(backup);
            Assert.Equal("camera", Value("Export/Name"));
            Assert.Equal(id, Value("Export/Id"));

            // The clone keeps Name but gives Id a new Guid, whereas the backup kept both.
            store.ImportConfiguration(clone);
            Assert.Equal("camera", Value("Export/Name"));
            Assert.NotEqual(id, Value("Export/Id"));
            Assert.True(Guid.TryParse(Value("Export/Id"), out _));

            // Changing one value in the backup's text makes the import throw and leaves the
            // configuration as it was.
            File.WriteAllText(backup, File.ReadAllText(backup).Replace(">camera<", ">tampered<"));
            Assert.Throws<ImportConfigurationInvalidFileException>(() => store.ImportConfiguration(backup));
            Assert.Equal("camera", Value("Export/Name"));
        }
    }
}
