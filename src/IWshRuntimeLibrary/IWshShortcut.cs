/*
 * Declares the COM shortcut interface that Methods.install gets from WshShell.CreateShortcut. It
 * sets Description, TargetPath and WorkingDirectory, then calls Save to write the file. Each
 * member carries the dispatch id of the COM type, and FullName, id 0, is the default member.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace IWshRuntimeLibrary
{
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [DefaultMember("FullName")]
    [Guid("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B")]
    [TypeIdentifier]
    public interface IWshShortcut
    {
        [DispId(0)]
        string FullName { [DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(1001)]
        string Description { [DispId(1001)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(1001)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1005)]
        string TargetPath { [DispId(1005)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(1005)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(1007)]
        string WorkingDirectory { [DispId(1007)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(1007)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(2001)]
        void Save();
    }
}
