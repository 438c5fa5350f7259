using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.CSharp;
using Newtonsoft.Json.Linq;
using StandIns;
using VALNOTRA.Common;
using VALNOTRA.Update;
using Xunit;

namespace Backend.Tests.Update
{
    // 006 update.exe against the update-server stand-in, each test with its own program folder.
    public class UpdateTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance per test, so each test gets its own temp folder.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "update-" + Guid.NewGuid().ToString("N"));
        private readonly string app;
        private readonly StandInServer server;

        public UpdateTests()
        {
            app = Directory.CreateDirectory(Path.Combine(root, "app")).FullName;
            string files = Directory.CreateDirectory(Path.Combine(root, "data", "update", "files")).FullName;
            File.WriteAllText(Path.Combine(files, "readme.txt"), "readme v2");
            File.WriteAllText(Path.Combine(files, "same.txt"), "same v1 from server");
            using (ZipArchive zip = ZipFile.Open(Path.Combine(files, "help.zip"), ZipArchiveMode.Create))
            using (StreamWriter writer = new StreamWriter(zip.CreateEntry("help/help.txt").Open()))
            {
                writer.Write("help v1");
            }
            server = new StandInServer(Path.Combine(root, "data"));
            server.Start(new Random().Next(20000, 60000));
            // CommonHelper is static, so each test points it at its own folder and server.
            CommonHelper.AppBaseFolder = app;
            CommonHelper.UpdateUrl = server.BaseUrl + "update/info";
        }

        public void Dispose()
        {
            server.Dispose();
            // A file still held open leaves the temp folder behind rather than failing the test.
            try { Directory.Delete(root, true); } catch (IOException) { }
        }

        // A manifest as update.exe reads it; files are "name:ver", each served by the stand-in.
        private string Manifest(string version, params string[] files)
        {
            // "readme.txt:2" becomes
            // {"name":"readme.txt","url":"<base>update/files/readme.txt","ver":2}, with ver as a
            // bare number.
            return "{\"version\":\"" + version + "\",\"comment\":\"\",\"info\":[" + string.Join(",", files.Select(f => string.Format(
                "{{\"name\":\"{0}\",\"url\":\"{1}update/files/{0}\",\"ver\":{2}}}", f.Split(':')[0], server.BaseUrl, f.Split(':')[1]))) + "]}";
        }

        private void WriteInfos(string local, string remote)
        {
            if (local != null)
            {
                File.WriteAllText(Path.Combine(app, "info"), local);
            }
            File.WriteAllText(Path.Combine(root, "data", "update", "info"), remote);
        }

        private static object Call(UpdateForm form, string method, params object[] args)
        {
            try
            {
                return typeof(UpdateForm).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
            }
            catch (TargetInvocationException e)
            {
                // Unwraps the reflection wrapper so a failing private method surfaces as its own
                // exception type in the test output.
                throw e.InnerException;
            }
        }

        private static List<UpdateFileInfo> Files(UpdateForm form, string field)
        {
            return (List<UpdateFileInfo>)typeof(UpdateForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        [Fact]
        public void UpdateDownloadsNewerAndMissingFilesUnzipsAndCopiesThemIntoTheProgramFolder()
        {
            string remote = Manifest("1.0.1.0", "readme.txt:2", "same.txt:1", "help.zip:1");
            WriteInfos(Manifest("1.0.0.0", "readme.txt:1", "same.txt:1", "gone.txt:1"), remote);
            File.WriteAllText(Path.Combine(app, "same.txt"), "same v1 local");
            using (UpdateForm form = new UpdateForm())
            {
                // 检查: a higher file version or a file not in the local info is updated; an equal one is not.
                Call(form, "DoLoadUp2dateInfo");
                List<UpdateFileInfo> updateFiles = Files(form, "updateFiles");
                Assert.Equal(new[] { "readme.txt", "help.zip" }, updateFiles.Select(f => f.Name));
                Assert.Equal(new[] { "gone.txt" }, Files(form, "delFiles").Select(f => f.Name));
                Assert.Equal("1.0.0.0", CommonHelper.OldVersion);
                Assert.Equal("1.0.1.0", CommonHelper.NewVersion);

                // 升级, as Up2date does it (on a pool thread) before restarting the main exe: download (unzip), copy, save info.
                Task<object> download = Task.Run(() => Call(form, "DownloadFileAsync", updateFiles));
                Assert.True(download.Wait(120000) && (bool)download.Result);
                CommonHelper.CopyAllInDirectory(CommonHelper.GetFolderPath(CommonHelper.UpdateFolder), app, null);
                Call(form, "SaveUpdateInfo", CommonHelper.ServerVersionJasonString);
            }
            Assert.Equal("readme v2", File.ReadAllText(Path.Combine(app, "readme.txt")));
            Assert.Equal("help v1", File.ReadAllText(Path.Combine(app, "help", "help.txt")));
            // same.txt has equal versions, so the local copy is kept.
            Assert.Equal("same v1 local", File.ReadAllText(Path.Combine(app, "same.txt")));
            // The zip is unpacked, not copied as is.
            Assert.False(File.Exists(Path.Combine(app, "help.zip")));
            Assert.Equal(remote, File.ReadAllText(Path.Combine(app, "info")));
        }

        [Fact]
        public void WithoutLocalInfoEveryServerFileIsMissingAndTheLocalVersionIsZero()
        {
            WriteInfos(null, Manifest("1.0.1.0", "readme.txt:2", "same.txt:1"));
            using (UpdateForm form = new UpdateForm())
            {
                Call(form, "DoLoadUp2dateInfo");
                Assert.Equal(new[] { "readme.txt", "same.txt" }, Files(form, "updateFiles").Select(f => f.Name));
            }
            Assert.Equal("0.0.0.0", CommonHelper.OldVersion);
        }

        // The real update.exe, started as the programs start it: no newer version, so it starts the main exe at once.
        [Theory]
        [InlineData("1.0.1.0", "1.0.1.0")]
        [InlineData("1.0.10.0", "1.0.9.0")]
        public void WithoutANewerVersionUpdateExeStartsTheMainExeWithoutUpdating(string local, string remote)
        {
            WriteInfos(Manifest(local, "readme.txt:1"), Manifest(remote, "readme.txt:2"));
            // update.exe runs from the program folder, so it and the assemblies it loads are
            // copied there first.
            foreach (Assembly assembly in new[] { typeof(UpdateForm).Assembly, typeof(JObject).Assembly, typeof(LogHandlerService).Assembly })
            {
                File.Copy(assembly.Location, Path.Combine(app, Path.GetFileName(assembly.Location)));
            }
            // A tiny main exe that leaves a "started" file in its own folder, proving update.exe
            // launched it.
            CompilerResults main = new CSharpCodeProvider().CompileAssemblyFromSource(
                new CompilerParameters { GenerateExecutable = true, OutputAssembly = Path.Combine(app, "FakeMainApp.exe") },
                "class P { static void Main() { System.IO.File.WriteAllText(System.AppDomain.CurrentDomain.BaseDirectory + \"started\", \"\"); } }");
            Assert.Empty(main.Errors);

            // Arguments are the update URL and the main exe name without ".exe".
            ProcessStartInfo start = new ProcessStartInfo("mono", "update.exe " + CommonHelper.UpdateUrl + " FakeMainApp") { WorkingDirectory = app, UseShellExecute = false };
            using (Process update = Process.Start(start))
            {
                bool exited = update.WaitForExit(60000);
                if (!exited)
                {
                    // A hung update.exe is killed so it does not outlive the test.
                    update.Kill();
                }
                Assert.True(exited, "update.exe waits for the user");
                // An exit code of 1 is what update.exe returns when it finds nothing newer.
                Assert.Equal(1, update.ExitCode);
            }
            // The main exe starts after update.exe exits, so this polls for its marker file for up
            // to 300 × 100 ms = 30 s.
            for (int i = 0; i < 300 && !File.Exists(Path.Combine(app, "started")); i++)
            {
                Thread.Sleep(100);
            }
            Assert.True(File.Exists(Path.Combine(app, "started")));
            Assert.False(File.Exists(Path.Combine(app, "readme.txt")));
        }
    }
}
