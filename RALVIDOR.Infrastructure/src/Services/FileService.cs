/*
 * Data shapes for a parsed file listing: a marker for the listing's style and a per-entry record
 * of flags, owner, group, directory bit, time and name.
 */
using System;
using System.ServiceModel;
using RALVIDOR.Contract;
using RALVIDOR.Contract.Service;

namespace RALVIDOR.Infrastructure.Services
{
    public enum FileListStyle
    {
        UnixStyle,
        WindowsStyle,
        Unknown
    }

    public struct FileStruct
    {
        public string Flags;
        public string Owner;
        public string Group;
        public bool IsDirectory;
        public DateTime CreateTime;
        public string Name;
    }
}
