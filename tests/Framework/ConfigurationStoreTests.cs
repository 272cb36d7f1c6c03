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
    [Collection("Framework")]
    public class ConfigurationStoreTests : FrameworkTestBase
    {
        static IEnumerable<IRestorePoint10> ThisSession()
        {
            return All(FrameworkManagers.ConfigurationManager.RestorePointSessions.Last().RestorePoints);
        }

        static IEnumerable<IRestorePoint10> All(IEnumerable<IRestorePoint10> Points)
        {
            return Points.SelectMany(p => new[] { p }.Concat(All(p.RestorePoints)));
        }

        [Fact]
        public void SavesReloadsRecoversAndRestoresRestorePoints()
        {
            ConfigurationManager store = FrameworkManagers.ConfigurationManager;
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
            Assert.Equal("two", next.RootNode["Store/Camera/Name"].Value);
            Assert.True(next.ClosedDownIncorrectly);
            next.Recover();
            Assert.Equal("three", next.RootNode["Store/Camera/Name"].Value);
            Assert.False(next.ClosedDownIncorrectly);

            RestorePoint one = (RestorePoint)ThisSession().Single(p => p.Description == "one");
            store.Restore(one);
            Assert.Equal("one", Value("Store/Camera/Name"));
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
            store.PopRestorePoint(true);
            Assert.Equal("before", Value("Level/Value"));
            Assert.DoesNotContain(ThisSession(), p => p.Description == "inside");

            store.PushRestorePoint("PropertyDialog");
            SetValue("Level/Value", "kept");
            store.PopRestorePoint(false);
            Assert.Equal("kept", Value("Level/Value"));
        }

        [Fact]
        public void ExportsAndImportsCloneAndBackupAndRefusesATamperedFile()
        {
            ConfigurationManager store = FrameworkManagers.ConfigurationManager;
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

            store.ImportConfiguration(clone);
            Assert.Equal("camera", Value("Export/Name"));
            Assert.NotEqual(id, Value("Export/Id"));
            Assert.True(Guid.TryParse(Value("Export/Id"), out _));

            File.WriteAllText(backup, File.ReadAllText(backup).Replace(">camera<", ">tampered<"));
            Assert.Throws<ImportConfigurationInvalidFileException>(() => store.ImportConfiguration(backup));
            Assert.Equal("camera", Value("Export/Name"));
        }
    }
}
