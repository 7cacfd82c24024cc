# Points a built copy of the editor at this machine's stand-ins (see README): PATHS in its
# settings.conf, the update and mail settings merged into its exe.config, and an update site for
# the update stand-in holding currentversion.txt and files/MTASE.<version>.zip.
# Usage: python3 configure.py BIN_FOLDER SERVER_FOLDER SITE_FOLDER NEW_VERSION UPDATE_PORT
import os, re, sys, zipfile

bin_dir, server, site, version, port = sys.argv[1:6]
SYSTEM = ", System, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089"
SECTION = "Script_Editor.Properties.Settings"


def write_paths(path):
    lines, skip = [], False
    if os.path.exists(path):
        for line in open(path).read().splitlines():
            if line.strip().startswith("["):
                skip = line.strip().upper() == "[PATHS]"
            if not skip:
                lines.append(line)
    open(path, "w").write("\n".join(lines + ["[PATHS]", "server=" + server]) + "\n")


def merged_config(path, values):
    text = re.sub(r"\s*<(configSections|applicationSettings)>.*?</\1>", "", open(path).read(), flags=re.S)
    sections = ('<configSections><sectionGroup name="applicationSettings" type="System.Configuration.'
                'ApplicationSettingsGroup%s"><section name="%s" type="System.Configuration.ClientSettingsSection%s" />'
                '</sectionGroup></configSections>') % (SYSTEM, SECTION, SYSTEM)
    settings = "".join('<setting name="%s" serializeAs="String"><value>%s</value></setting>' % item
                       for item in values.items())
    text = text.replace("<configuration>", "<configuration>\n  " + sections, 1)
    return text.replace("</configuration>", "  <applicationSettings><%s>%s</%s></applicationSettings>\n</configuration>"
                        % (SECTION, settings, SECTION), 1)


config = os.path.join(bin_dir, "Script Editor.exe.config")
values = {"UpdateUrl": "http://127.0.0.1:%s/currentversion.txt" % port,
          "DownloadDirUrl": "http://127.0.0.1:%s/files/" % port, "mailserver": "localhost"}
write_paths(os.path.join(bin_dir, "settings.conf"))
merged = merged_config(config, values)
open(config, "w").write(merged)

# The newer version: this build, with the new version number in its exe.config.
os.makedirs(os.path.join(site, "files"), exist_ok=True)
open(os.path.join(site, "currentversion.txt"), "w").write(version)
with zipfile.ZipFile(os.path.join(site, "files", "MTASE.%s.zip" % version), "w") as update:
    for name in ["Script Editor.exe", "Core.dll", "StandInLibraries.dll"]:
        update.write(os.path.join(bin_dir, name), name)
    update.writestr("Script Editor.exe.config", merged_config(config, dict(values, Version=version)))
