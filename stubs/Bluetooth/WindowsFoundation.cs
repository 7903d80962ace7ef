// Stand-in for the Windows Bluetooth LE stack and the gauges (WinRT support part).
// Why: BleCore is written against the Windows Runtime API, which does not exist under Mono/Linux.
// This file declares the few WinRT base types that BleCore's Bluetooth calls need, under their
// Windows names: Windows.Foundation (TypedEventHandler, IAsyncOperation), the awaiter that makes
// `await` work on IAsyncOperation (on Windows: System.WindowsRuntimeSystemExtensions in
// System.Runtime.WindowsRuntime.dll), Windows.Storage.Streams.IBuffer and
// Windows.Security.Cryptography.CryptographicBuffer (IBuffer <-> byte[]). Only what BleCore uses.

using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Windows.Foundation;

namespace Windows.Foundation
{
    /// <summary>WinRT event handler: sender and event data.</summary>
    public delegate void TypedEventHandler<TSender, TResult>(TSender sender, TResult args);

    /// <summary>WinRT asynchronous operation with a result.</summary>
    public interface IAsyncOperation<TResult>
    {
        /// <summary>The result; waits for it when the operation has not finished yet.</summary>
        TResult GetResults();
    }

    /// <summary>An IAsyncOperation carried by a Task.</summary>
    internal sealed class AsyncOperation<TResult> : IAsyncOperation<TResult>
    {
        internal AsyncOperation(Task<TResult> task)
        {
            Task = task;
        }

        internal Task<TResult> Task { get; }

        public TResult GetResults()
        {
            return Task.GetAwaiter().GetResult();
        }
    }

    internal static class AsyncOperation
    {
        /// <summary>Runs the function on the thread pool, after the given delay (a radio is not instant).</summary>
        internal static IAsyncOperation<TResult> Run<TResult>(System.Func<TResult> func, int delayMilliseconds = 0)
        {
            return new AsyncOperation<TResult>(System.Threading.Tasks.Task.Run(async () =>
            {
                if (delayMilliseconds > 0)
                {
                    await System.Threading.Tasks.Task.Delay(delayMilliseconds).ConfigureAwait(false);
                }
                return func();
            }));
        }
    }
}

namespace System
{
    /// <summary>
    /// As on Windows (System.Runtime.WindowsRuntime): lets C# `await` an IAsyncOperation.
    /// </summary>
    public static class WindowsRuntimeSystemExtensions
    {
        public static Task<TResult> AsTask<TResult>(this IAsyncOperation<TResult> source)
        {
            if (source is AsyncOperation<TResult> op)
            {
                return op.Task;
            }
            return Task.Run(() => source.GetResults());
        }

        public static TaskAwaiter<TResult> GetAwaiter<TResult>(this IAsyncOperation<TResult> source)
        {
            return source.AsTask().GetAwaiter();
        }
    }
}

namespace Windows.Storage.Streams
{
    /// <summary>WinRT byte buffer.</summary>
    public interface IBuffer
    {
        uint Capacity { get; }
        uint Length { get; set; }
    }

    /// <summary>An IBuffer over a byte array.</summary>
    internal sealed class ByteBuffer : IBuffer
    {
        internal ByteBuffer(byte[] data)
        {
            Data = (byte[])data.Clone();
            Length = (uint)Data.Length;
        }

        internal byte[] Data { get; }

        public uint Capacity => (uint)Data.Length;

        public uint Length { get; set; }

        internal byte[] ToArray()
        {
            byte[] copy = new byte[Length];
            System.Array.Copy(Data, copy, (int)Length);
            return copy;
        }
    }
}

namespace Windows.Security.Cryptography
{
    using Windows.Storage.Streams;

    /// <summary>As on Windows: converts between IBuffer and byte[].</summary>
    public static class CryptographicBuffer
    {
        public static IBuffer CreateFromByteArray(byte[] value)
        {
            return new ByteBuffer(value ?? new byte[0]);
        }

        public static void CopyToByteArray(IBuffer buffer, out byte[] value)
        {
            value = buffer == null ? null : ((ByteBuffer)buffer).ToArray();
        }
    }
}
