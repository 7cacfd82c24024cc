/*
 * Tests the Core resource model directly against meta.xml files under a TestServer folder, reading
 * each change back through a new MtaResource of the same name to show that it reached disk. The
 * other tests cover mtaserver.conf lookups, editor settings profiles, JSON string escaping, the
 * parameter text built by MtaFunction, and the version check against a local HTTP listener.
 * Describe reduces each file to "source tag side" so whole lists can be compared at once.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using Core;
using JSONSharp.Values;
using Xunit;

namespace Tests
{
    public class ResourceTests
    {
        static List<string> Describe(List<MtaResourceFile> files)
        {
            return files.ConvertAll(f => f.MetaSource + " " + f.FileMetaTag + " " + f.Side);
        }

        [Fact]
        public void FilesAreAddedExcludedAndDeleted()
        {
            using (TestServer server = new TestServer())
            {
                MtaResource resource = MtaResource.CreateNewResource("fresh");
                // A second create with the same name gives null, and FRESH shows that the check
                // ignores letter case.
                Assert.Null(MtaResource.CreateNewResource("fresh"));
                Assert.Null(MtaResource.CreateNewResource("FRESH"));

                Assert.True(resource.AddNewFile("gui.lua", MtaResourceFile.FileType.LUA_FILE, MtaResourceFile.FileSide.CLIENT_SIDE));
                Assert.True(resource.AddNewFile("main.lua", MtaResourceFile.FileType.LUA_FILE, MtaResourceFile.FileSide.SERVER_SIDE));
                Assert.True(resource.AddNewFile("c.xml", MtaResourceFile.FileType.CONFIG_FILE, MtaResourceFile.FileSide.CLIENT_SIDE));
                // The files read back in the order they were added, with LUA_FILE written as a
                // script tag and CONFIG_FILE as a config tag.
                Assert.Equal(new[] { "gui.lua script CLIENT_SIDE", "main.lua script SERVER_SIDE", "c.xml config CLIENT_SIDE" },
                    Describe(new MtaResource("fresh").AllLoadedFiles));
                // The filter matches both side and type, so c.xml is left out: it is client-side
                // but a config file.
                Assert.Equal(new[] { "gui.lua script CLIENT_SIDE" }, Describe(resource.GetClientSideFiles(MtaResourceFile.FileType.LUA_FILE)));

                string folder = server.Resources + "/fresh/";
                // ExcludeFile drops only the meta entry and leaves main.lua on disk, while
                // DeleteFile removes both the entry and the file.
                Assert.True(resource.ExcludeFile(resource.GetFileByPath("main.lua")));
                Assert.True(File.Exists(folder + "main.lua"));
                Assert.True(resource.DeleteFile(resource.GetFileByPath("gui.lua")));
                Assert.False(File.Exists(folder + "gui.lua"));
                Assert.Equal(new[] { "c.xml config CLIENT_SIDE" }, Describe(new MtaResource("fresh").AllLoadedFiles));
                // A file the resource never held makes DeleteFile return false rather than throw.
                Assert.False(resource.DeleteFile(new MtaResourceFile("none.lua", "script", MtaResourceFile.FileType.LUA_FILE, MtaResourceFile.FileSide.SERVER_SIDE, resource)));

                // ModifyMetaXML takes either one attribute name and value, or parallel arrays of
                // names and values. The export added here reads back as the first exported
                // function.
                Assert.True(resource.ModifyMetaXML("include", "resource", "base"));
                Assert.True(resource.ModifyMetaXML("export", new[] { "function", "type" }, new[] { "start", "server" }));
                Assert.Equal("start", new MtaResource("fresh").MetaXML.ResourceExportedFuncs[0].FuncName);
            }
        }

        [Fact]
        public void InfoAndSettingsAreReadAndWritten()
        {
            using (TestServer server = new TestServer())
            {
                string meta = server.AddResource("race", "<meta><info name=\"Race\" author=\"me\" version=\"1.2\" description=\"laps\" type=\"gamemode\"/>" +
                    "<settings><setting name=\"laps\" value=\"3\"/></settings></meta>") + "/meta.xml";
                string before = File.ReadAllText(meta);

                MtaResource resource = new MtaResource("race");

                Assert.Equal(new[] { "Race", "me", "1.2", "laps", "gamemode" },
                    new[] { resource.FriendlyName, resource.Author, resource.Version, resource.Describtion, resource.Type });
                Assert.Equal("laps=3", resource.Settings.Settings[0].SettingName + "=" + resource.Settings.Settings[0].SettingValue);
                // Only constructing the resource leaves meta.xml exactly as it was written.
                Assert.Equal(before, File.ReadAllText(meta));

                resource.Author = "you";
                resource.FriendlyName = "Race 2";
                // The changes stay in memory until SaveSettings writes them. The unchanged Version
                // survives the rewrite, and the setting count goes from 1 to 2.
                resource.Settings.AddSetting(new MtaResourceSetting("time", "60", resource));
                Assert.True(resource.SaveSettings());
                MtaResource reread = new MtaResource("race");
                Assert.Equal("you Race 2 1.2", reread.Author + " " + reread.FriendlyName + " " + reread.Version);
                Assert.Equal(2, reread.Settings.Count);
            }
        }

        [Fact]
        public void MetaXmlWithADeclarationIsEdited()
        {
            using (TestServer server = new TestServer())
            {
                // The meta starts with an XML declaration and a newline; excluding a file and
                // saving settings must still work on such a file.
                string meta = server.AddResource("decl", "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<meta><script src=\"a.lua\"/></meta>", "a.lua", "") + "/meta.xml";
                MtaResource resource = new MtaResource("decl");
                resource.Settings.AddSetting(new MtaResourceSetting("mode", "fast", resource));

                Assert.True(resource.ExcludeFile(resource.GetFileByPath("a.lua")));
                Assert.True(resource.SaveSettings());

                MtaResource reread = new MtaResource("decl");
                Assert.Empty(reread.AllLoadedFiles);
                Assert.Equal("mode", reread.Settings.Settings[0].SettingName);
            }
        }

        [Fact]
        public void ServerSettingsAreReadByIndex()
        {
            using (TestServer server = new TestServer())
            {
                // There are two module tags with the same name, which GetStartupModules returns in
                // file order.
                File.WriteAllText(server.Folder + "/mods/deathmatch/mtaserver.conf",
                    "<config><servername>Test</servername><module src=\"a.dll\"/><module src=\"b.so\"/></config>");

                Assert.Equal("Test", CServer.GetMtaServerSetting("servername"));
                Assert.Equal("Test", CServer.GetMtaServerSetting("servername", 0));
                // With no index, the first matching element is used; index 1 is past the single
                // servername, so the result is null.
                Assert.Null(CServer.GetMtaServerSetting("servername", 1));
                Assert.Equal(new[] { "a.dll", "b.so" }, CServer.GetStartupModules());
            }
        }

        [Fact]
        public void EditorSettingsAreSavedAndReadBack()
        {
            using (new TestServer())
            {
                // GetTempFileName creates an empty file, and settings built from it start at their
                // defaults, such as tab guides on.
                string profile = Path.GetTempFileName();
                SyntaxHighlighterSettings settings = new SyntaxHighlighterSettings(profile);
                Assert.True(settings.SyntaxBoxShowTabGuides);
                settings.SyntaxBoxShowTabGuides = false;
                settings.SyntaxBoxTabsToSpaces = true;
                settings.SyntaxBoxTabSize = 2;
                settings.SyntaxBoxBGColor = Color.Navy;

                settings.SaveCurrentSettings(profile);
                SyntaxHighlighterSettings loaded = new SyntaxHighlighterSettings(profile);

                Assert.False(loaded.SyntaxBoxShowTabGuides);
                Assert.True(loaded.SyntaxBoxTabsToSpaces);
                // Line numbers were never set, yet they read true after loading, so untouched
                // values keep their defaults through a save.
                Assert.True(loaded.SyntaxBoxShowLineNumbers);
                Assert.Equal(2, loaded.SyntaxBoxTabSize);
                Assert.Equal(Color.Navy.ToArgb(), loaded.SyntaxBoxBGColor.ToArgb());

                // The parameterless forms use settings.conf beside the program.
                loaded.SaveCurrentSettings();
                // This file is the settings.conf that TestServer writes and deletes on dispose.
                Assert.True(new SyntaxHighlighterSettings().SyntaxBoxTabsToSpaces);
                File.Delete(profile);
            }
        }

        [Fact]
        public void JsonStringsAreEscaped()
        {
            // Trace: the comma is kept, CR and LF become \r and \n, the quote becomes \", the
            // backslash \\ and the slash \/, and the whole value is wrapped in quotes.
            Assert.Equal("\"a,b\\r\\n\\\"\\\\\\/\"", JSONStringValue.ToJSONString("a,b\r\n\"\\/"));
        }

        [Fact]
        public void FunctionSignatureBracketsTheOptionalParameters()
        {
            MtaFunction function = new MtaFunction("timer", "setTimer");
            function.FuncParamsList = new List<MtaFunctionParameter> {
                new MtaFunctionParameter("function", "fn", true), new MtaFunctionParameter("int", "interval", true),
                new MtaFunctionParameter("int", "times", false), new MtaFunctionParameter("var", "args", false) };

            // The required parameters come first, joined by ", ". The optional ones follow inside
            // brackets that have a space on each inner side.
            Assert.Equal("function fn, int interval, [ int times, var args ]", function.FuncParams);
        }

        [Fact]
        public void LatestVersionIsAskedOfTheUpdateUrl()
        {
            string address;
            // Any other path answers "wrong", so a request to the wrong path shows up in the
            // assert.
            HttpListener site = TestServer.ServeHttp(path => path == "/currentversion.txt" ? "0.5b" : "wrong", out address);
            // UpdaterUrl is static, so its value is saved here and restored in finally for the
            // tests that follow.
            string defaultUrl = CUpdater.UpdaterUrl;
            try
            {
                CUpdater.UpdaterUrl = address + "currentversion.txt";
                Assert.Equal("0.5b", CUpdater.WhatIsTheLatestVersion());
            }
            finally
            {
                CUpdater.UpdaterUrl = defaultUrl;
                site.Close();
            }
        }
    }
}
