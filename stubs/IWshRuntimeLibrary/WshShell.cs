// Stand-in for Windows Script Host's WScript.Shell, which this machine lacks and no package
// serves. CreateShortcut gives a shortcut whose Save writes its target, working folder and
// description as plain text to the shortcut's path, not a Windows .lnk file.
using System.IO;

namespace IWshRuntimeLibrary
{
    public class WshShell
    {
        public IWshShortcut CreateShortcut(string PathLink)
        {
            return new WshShortcut(PathLink);
        }

        private class WshShortcut : IWshShortcut
        {
            public WshShortcut(string fullName)
            {
                FullName = fullName;
            }

            public string FullName { get; private set; }

            public string Description { get; set; }

            public string TargetPath { get; set; }

            public string WorkingDirectory { get; set; }

            public void Save()
            {
                File.WriteAllLines(FullName, new[] { "TargetPath=" + TargetPath, "WorkingDirectory=" + WorkingDirectory, "Description=" + Description });
            }
        }
    }
}
