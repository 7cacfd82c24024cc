/*
 * Writes a minidump of the running process to a file through the dbghelp MiniDumpWriteDump export,
 * and can tag it with the exception currently being handled. Write opens the target file and fills
 * a MiniDumpExceptionInformation with the calling thread and the exception pointers. It passes the
 * process pseudo-handle, the process id, the raw file handle and the DumpType bits straight to the
 * native call, and returns that call's success flag.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.IO;

namespace Core.CMinidump
{
    public sealed class CMiniDump
    {

        /// <summary>
        /// Bit flags that are OR-ed together and cast to uint for MiniDumpWriteDump;
        /// MiniDumpValidTypeFlags is the union of every single flag above, bits 0 through 17.
        /// </summary>
        [Flags]
        public enum DumpType : uint
        {
            MiniDumpNormal = 0x0000,
            MiniDumpWithDataSegs = 0x0001,
            MiniDumpWithFullMemory = 0x0002,
            MiniDumpWithHandleData = 0x0004,
            MiniDumpFilterMemory = 0x0008,
            MiniDumpScanMemory = 0x0010,
            MiniDumpWithUnloadedModules = 0x0020,
            MiniDumpWithIndirectlyReferencedMemory = 0x0040,
            MiniDumpFilterModulePaths = 0x0080,
            MiniDumpWithProcessThreadData = 0x0100,
            MiniDumpWithPrivateReadWriteMemory = 0x0200,
            MiniDumpWithoutOptionalData = 0x0400,
            MiniDumpWithFullMemoryInfo = 0x0800,
            MiniDumpWithThreadInfo = 0x1000,
            MiniDumpWithCodeSegs = 0x2000,
            MiniDumpWithoutAuxiliaryState = 0x4000,
            MiniDumpWithFullAuxiliaryState = 0x8000,
            MiniDumpWithPrivateWriteCopyMemory = 0x10000,
            MiniDumpIgnoreInaccessibleMemory = 0x20000,
            MiniDumpValidTypeFlags = 0x3ffff
        };


        /// <summary>
        /// Managed mirror of the native exception-information record; it is passed by ref, so the
        /// native call receives its address.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]  // Pack=4 is important! So it works also for x64!
        private struct MiniDumpExceptionInformation
        {
          public uint ThreadId;
          public IntPtr ExceptionPtrs;
          [MarshalAs(UnmanagedType.Bool)]
          public bool ClientPtrs;
        }

      
        [DllImport("kernel32.dll", EntryPoint = "GetCurrentThreadId", ExactSpelling = true)]
        private static extern uint GetCurrentThreadId();

        [DllImport("kernel32.dll", EntryPoint = "GetCurrentProcess", ExactSpelling = true)]
        private static extern IntPtr GetCurrentProcess();

        [DllImport("kernel32.dll", EntryPoint = "GetCurrentProcessId", ExactSpelling = true)]
        private static extern uint GetCurrentProcessId();

        /// <summary>
        /// SetLastError = true lets a caller read Marshal.GetLastWin32Error after a false return.
        /// </summary>
        [DllImport("dbghelp.dll", EntryPoint = "MiniDumpWriteDump", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool MiniDumpWriteDump(IntPtr hProcess, uint processId, IntPtr hFile, uint dumpType, ref MiniDumpExceptionInformation expParam, IntPtr userStreamParam, IntPtr callbackParam);
       
         public static bool Write(string fileName, DumpType dumpType)
         {
             // FileMode.Create truncates an existing file, and constructor failures such as a bad
             // path or denied access propagate out of Write uncaught. The using block keeps the
             // stream, and so the raw handle, open until the native call returns.
             using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None))
             {
                 MiniDumpExceptionInformation expParam;
                 expParam.ThreadId = GetCurrentThreadId();
                 // False tells dbghelp that ExceptionPtrs lies in the calling process's address
                 // space, which here is also the process being dumped.
                 expParam.ClientPtrs = false;
                 try
                 {
                     expParam.ExceptionPtrs = Marshal.GetExceptionPointers();
                 }
                 catch (NotImplementedException)
                 {
                     // Mono does not implement it; the dump then has no exception record.
                     expParam.ExceptionPtrs = IntPtr.Zero;
                 }

                 // If this returns false, the file created above is still left on disk.
                 return MiniDumpWriteDump(CMiniDump.GetCurrentProcess(),
                                          CMiniDump.GetCurrentProcessId(),
                                          fs.SafeFileHandle.DangerousGetHandle(), 
                                          (uint)dumpType, 
                                          ref expParam, 
                                          IntPtr.Zero, 
                                          IntPtr.Zero);
             }
         }
    }
}
