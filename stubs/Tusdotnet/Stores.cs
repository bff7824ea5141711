// Stand-in for tusdotnet: the store interface and the disk store (one data file per upload, beside it
// {id}.uploadlength and {id}.metadata, as tusdotnet's TusDiskStore lays them out).
using System.Text;
using tusdotnet.Models;

namespace tusdotnet.Interfaces
{
    public interface ITusFile
    {
        string Id { get; }
        Task<Stream> GetContentAsync(CancellationToken cancellationToken);
        Task<Dictionary<string, Metadata>> GetMetadataAsync(CancellationToken cancellationToken);
    }

    public interface ITusStore
    {
        Task<string> CreateFileAsync(long uploadLength, string metadata, CancellationToken cancellationToken);
        Task<ITusFile> GetFileAsync(string fileId, CancellationToken cancellationToken);
        Task<long?> GetUploadLengthAsync(string fileId, CancellationToken cancellationToken);
        Task<long> GetUploadOffsetAsync(string fileId, CancellationToken cancellationToken);
        Task<string> GetUploadMetadataAsync(string fileId, CancellationToken cancellationToken);
        Task<long> AppendDataAsync(string fileId, Stream stream, CancellationToken cancellationToken);
        Task DeleteFileAsync(string fileId, CancellationToken cancellationToken);
    }
}

namespace tusdotnet.Stores
{
    using tusdotnet.Interfaces;

    public class TusDiskStore : ITusStore
    {
        private readonly string directoryPath;

        public TusDiskStore(string directoryPath)
        {
            this.directoryPath = directoryPath;
        }

        public Task<string> CreateFileAsync(long uploadLength, string metadata, CancellationToken cancellationToken)
        {
            Directory.CreateDirectory(directoryPath);
            var fileId = Guid.NewGuid().ToString("N");
            File.WriteAllBytes(DataPath(fileId), Array.Empty<byte>());
            File.WriteAllText(DataPath(fileId) + ".uploadlength", uploadLength.ToString());
            File.WriteAllText(DataPath(fileId) + ".metadata", metadata ?? string.Empty);
            return Task.FromResult(fileId);
        }

        public Task<ITusFile> GetFileAsync(string fileId, CancellationToken cancellationToken)
        {
            ITusFile file = Exists(fileId) ? new TusDiskFile(fileId, DataPath(fileId)) : null;
            return Task.FromResult(file);
        }

        public Task<long?> GetUploadLengthAsync(string fileId, CancellationToken cancellationToken)
        {
            var lengthFile = DataPath(fileId) + ".uploadlength";
            long? length = Exists(fileId) && File.Exists(lengthFile) ? long.Parse(File.ReadAllText(lengthFile)) : null;
            return Task.FromResult(length);
        }

        public Task<long> GetUploadOffsetAsync(string fileId, CancellationToken cancellationToken) =>
            Task.FromResult(new FileInfo(DataPath(fileId)).Length);

        public Task<string> GetUploadMetadataAsync(string fileId, CancellationToken cancellationToken)
        {
            var metadataFile = DataPath(fileId) + ".metadata";
            return Task.FromResult(File.Exists(metadataFile) ? File.ReadAllText(metadataFile) : string.Empty);
        }

        /// <summary>Appends the body to the upload and returns how many bytes were written; what arrived
        /// before the client dropped stays, so the upload can resume from there.</summary>
        public async Task<long> AppendDataAsync(string fileId, Stream stream, CancellationToken cancellationToken)
        {
            long written = 0;
            var buffer = new byte[81920];
            using (var file = new FileStream(DataPath(fileId), FileMode.Append, FileAccess.Write, FileShare.Read))
            {
                int read;
                try
                {
                    while ((read = await stream.ReadAsync(buffer, 0, buffer.Length, cancellationToken)) > 0)
                    {
                        await file.WriteAsync(buffer, 0, read, CancellationToken.None);
                        written += read;
                    }
                }
                catch (Exception) when (cancellationToken.IsCancellationRequested)
                {
                }
            }
            return written;
        }

        public Task DeleteFileAsync(string fileId, CancellationToken cancellationToken)
        {
            foreach (var path in new[] { DataPath(fileId), DataPath(fileId) + ".uploadlength", DataPath(fileId) + ".metadata" })
            {
                File.Delete(path);
            }
            return Task.CompletedTask;
        }

        private bool Exists(string fileId) =>
            !string.IsNullOrEmpty(fileId) && fileId.All(char.IsLetterOrDigit) && File.Exists(DataPath(fileId));

        private string DataPath(string fileId) => Path.Combine(directoryPath, fileId);

        private sealed class TusDiskFile : ITusFile
        {
            private readonly string path;

            public TusDiskFile(string id, string path)
            {
                Id = id;
                this.path = path;
            }

            public string Id { get; }

            public Task<Stream> GetContentAsync(CancellationToken cancellationToken) =>
                Task.FromResult<Stream>(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete));

            public Task<Dictionary<string, Metadata>> GetMetadataAsync(CancellationToken cancellationToken)
            {
                var metadataFile = path + ".metadata";
                var header = File.Exists(metadataFile) ? File.ReadAllText(metadataFile, Encoding.UTF8) : string.Empty;
                return Task.FromResult(Metadata.Parse(header) ?? new Dictionary<string, Metadata>());
            }
        }
    }
}
