/*
 * xUnit tests for Core: reading and writing ini values, parsing meta.xml, filling the resource
 * combo box, starting and stopping the server, and writing a minidump. Most use a TestServer
 * disposed by a using block, with resources written to disk before the code under test reads them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Core;
using Core.CMinidump;
using Xunit;

namespace Tests
{
    public class CoreTests
    {
        [Fact]
        public void ProfileValuesAreWrittenAndReadBack()
        {
            string file = Path.GetTempFileName();
            // The OTHER section checks that writes to another section leave it intact.
            File.WriteAllText(file, "[OTHER]\nkeep=this\n");
            Assert.True(DirectIniFile.WriteProfileValue(file, "EDITOR", "TabSize", 8));
            Assert.True(DirectIniFile.WriteProfileValue(file, "EDITOR", "font", "Courier"));
            // The same section and key in another case replaces "Courier", showing that names
            // match case-insensitively.
            Assert.True(DirectIniFile.WriteProfileValue(file, "editor", "FONT", "Consolas"));

            Assert.Equal(8, DirectIniFile.ReadProfileValue(file, "EDITOR", "TabSize", 4));
            Assert.Equal("Consolas", DirectIniFile.ReadProfileValue(file, "Editor", "Font", ""));
            Assert.Equal("this", DirectIniFile.ReadProfileValue(file, "OTHER", "keep", ""));
            Assert.Equal("none", DirectIniFile.ReadProfileValue(file, "EDITOR", "missing", "none"));
            // "Consolas" fails int parsing, so the default 4 comes back.
            Assert.Equal(4, DirectIniFile.ReadProfileValue(file, "EDITOR", "font", 4));
            // A directory cannot be opened as a file, so the write reports false.
            Assert.False(DirectIniFile.WriteProfileValue(Path.GetTempPath(), "EDITOR", "font", "x"));
            File.Delete(file);
        }

        [Fact]
        public void MetaXmlIsRead()
        {
            using (TestServer server = new TestServer())
            {
                server.AddResource("race", "<?xml version=\"1.0\"?><meta>" +
                    "<info author=\"me\" name=\"Race\" version=\"1.2\" description=\"d\" type=\"gamemode\"/>" +
                    "<script src=\"server.lua\"/><script src=\"client\\gui.lua\" type=\"client\"/><script src=\"util.lua\" type=\"shared\"/>" +
                    "<file src=\"img.png\"/><config src=\"c.xml\" type=\"client\"/><map src=\"m.map\"/><html src=\"p.html\" default=\"\"/>" +
                    "<settings><setting name=\"laps\" value=\"3\"/><setting name=\"empty\" value=\"\"/></settings>" +
                    "<include resource=\"base\" minversion=\"1\"/>" +
                    "<export function=\"start\" http=\"true\"/></meta>");

                MtaResourceMetaXML meta = new MtaResource("race").MetaXML;

                Assert.Equal("me", meta.ResourceAuthor);
                Assert.Equal("gamemode", meta.ResourceType);
                // Entries follow their tag order in meta.xml. The source "client\gui.lua" is
                // expected back as "client/gui.lua".
                string[] expected = { "server.lua script LUA_FILE SERVER_SIDE", "client/gui.lua script LUA_FILE CLIENT_SIDE",
                    "util.lua script LUA_FILE SHARED_SIDE", "img.png file DFF_COL_TXT_IMG_FILE CLIENT_SIDE",
                    "c.xml config CONFIG_FILE CLIENT_SIDE", "m.map map MAP_FILE SERVER_SIDE", "p.html html HTML_FILE SERVER_SIDE" };
                List<string> files = meta.ResourceFiles.ConvertAll(f => f.MetaSource + " " + f.FileMetaTag + " " + f.Type + " " + f.Side);
                Assert.Equal(expected, files);
                // FullPath is the resource folder, then '/', then the source; the Replace aligns
                // the resources part with how server.Resources spells it.
                Assert.Equal(server.Resources + "\\race/client/gui.lua", meta.ResourceFiles[1].FullPath.Replace("\\mods\\deathmatch\\resources", "/mods/deathmatch/resources"));
                // The export's http="true" attribute sets IsAccessableViaHTTP.
                Assert.True(meta.ResourceExportedFuncs[0].IsAccessableViaHTTP);
            }
        }

        [Fact]
        public void AllResourcesFillTheComboBox()
        {
            using (TestServer server = new TestServer())
            {
                server.AddResource("b", "<meta/>");
                server.AddResource("a", "<meta/>");
                server.AddResource("with space", "<meta/>");
                // By the assertions below, neither this folder nor "with space" nor a.zip, which
                // shares folder a's name, adds a resource.
                Directory.CreateDirectory(server.Resources + "/nometa");
                File.WriteAllText(server.Resources + "/c.zip", "");
                File.WriteAllText(server.Resources + "/a.zip", "");
                ComboBox combo = new ComboBox();

                List<MtaResource> resources = MtaResource.LoadAllMTAResources(ref combo, "--");

                List<string> items = new List<string>();
                foreach (object item in combo.Items)
                    items.Add((string)item);
                // Only the two folder rows are sorted, since directory order is not fixed. The
                // separator and zip rows are expected in place.
                items.Sort(0, 2, StringComparer.Ordinal);
                Assert.Equal(new[] { "a", "b", "--", "c" }, items);
                Assert.Equal(3, resources.Count);
                // A zip resource keeps ".zip" in Name but not in its combo text. Its index 3 is
                // the row after the separator.
                Assert.Equal("c.zip", resources[2].Name);
                Assert.Equal(3, resources[2].ComboBoxIndex);
            }
        }

        [Fact]
        public void ServerStandInStartsLogsAndStops()
        {
            using (new TestServer(TestServer.StandInServer))
            {
                // Makes sure server.log exists before MtaLogFile starts watching it.
                File.AppendAllText(TestServer.StandInServer + "/mods/deathmatch/logs/server.log", "");
                MtaLogFile log = new MtaLogFile(MtaLogFile.LogFile.SERVER_LOG);
                ManualResetEvent changed = new ManualResetEvent(false);
                log._LogFileWatcher.Changed += delegate { changed.Set(); };
                try
                {
                    Assert.True(CServer.StartMTAServer());
                    Assert.True(changed.WaitOne(10000), "the watcher reported no change to server.log");
                    Assert.True(CServer.IsMTAServerRunning());
                    // A second start while the server runs returns false.
                    Assert.False(CServer.StartMTAServer());
                }
                finally
                {
                    // Stopping in finally keeps a failed assertion from leaving the process
                    // running.
                    Assert.True(CServer.StopMTAServer());
                }
                // Stopping may complete later, so this polls up to 50 × 100 ms = 5 s.
                for (int i = 0; i < 50 && CServer.IsMTAServerRunning(); i++)
                    Thread.Sleep(100);
                Assert.False(CServer.IsMTAServerRunning());
                // Stopping with nothing running returns false.
                Assert.False(CServer.StopMTAServer());
            }
        }

        [Fact]
        public void MiniDumpIsWritten()
        {
            string file = Path.GetTempFileName();

            Assert.True(CMiniDump.Write(file, CMiniDump.DumpType.MiniDumpWithDataSegs));

            byte[] dump = File.ReadAllBytes(file);
            // Minidump files begin with the ASCII signature "MDMP".
            Assert.Equal("MDMP", System.Text.Encoding.ASCII.GetString(dump, 0, 4));
            // Offset 24 holds the header's Flags, which should equal the dump type passed to
            // Write.
            Assert.Equal((int)CMiniDump.DumpType.MiniDumpWithDataSegs, BitConverter.ToInt32(dump, 24));
            Assert.Equal(Process.GetCurrentProcess().Id, BitConverter.ToInt32(dump, 32));
            File.Delete(file);
        }
    }
}
