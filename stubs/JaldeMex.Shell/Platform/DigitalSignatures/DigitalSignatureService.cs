// Stand-in for the maker's signature platform: verifies the program folder's modules against allowed keys and reports each failure once.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace JaldeMex.Platform.DigitalSignatures
{
    /// <summary>
    /// Core list (embedded stream) format:
    ///   &lt;certificates&gt;&lt;core&gt;&lt;publicKey&gt;&lt;RSAKeyValue&gt;…&lt;/RSAKeyValue&gt;&lt;/publicKey&gt;&lt;/core&gt;&lt;file name="X.dll"/&gt;&lt;/certificates&gt;
    /// Certificate list file (res.certs.xml) format:
    ///   &lt;certificates&gt;&lt;file name="help.chm"/&gt;&lt;/certificates&gt;, names resolved against the list file's folder.
    /// </summary>
    public class DigitalSignatureService : IDisposable
    {
        private readonly object _sync = new object();
        private readonly object _logSync = new object();
        private readonly ModuleSignatureVerifier _verifier = new ModuleSignatureVerifier();
        private readonly HashSet<string> _coreFileNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private readonly HashSet<string> _seenModules = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private readonly Queue<string> _pending = new Queue<string>();
        private readonly List<FileInfo> _additionalFiles = new List<FileInfo>();
        private readonly ClientEnvironmentInfo _environment;
        private readonly DigitalSignatureConfiguration _configuration;
        private int _checkedCount;
        private int _failedCount;
        private bool _disposed;

        public DigitalSignatureService(string[] publicKeys, string[] certificateListFiles, ClientEnvironmentInfo environment, DigitalSignatureConfiguration configuration)
        {
            _environment = environment;
            _configuration = configuration ?? new DigitalSignatureConfiguration();
            foreach (string key in publicKeys ?? new string[0])
            {
                AddKey(key, "constructor");
            }
            foreach (string listFile in certificateListFiles ?? new string[0])
            {
                ReadCertificateList(listFile);
            }
            Log(string.Format("Service started: warning level {0}, shell extension keys {1}, {2} public key(s), {3} additional file(s).",
                _configuration.WarningLevel, _configuration.ConsiderShellExtensionKeys, _verifier.KeyCount, _additionalFiles.Count));
        }

        /// <summary>Raised once for every module that does not verify.</summary>
        public event EventHandler<VerificationResultUpdateEventArgs> InvalidVerificationResult;

        /// <summary>The files the certificate list files name (a copy, so it can be enumerated from any thread).</summary>
        public IEnumerable<FileInfo> AdditionalFiles
        {
            get { lock (_sync) { return _additionalFiles.ToArray(); } }
        }

        /// <summary>Adds the public keys and core file names of the core list. A null stream adds nothing.</summary>
        public void LoadAllowedPublicKeysFromStream(Stream stream)
        {
            if (stream == null)
            {
                Log("No core list stream: no keys and no core files added.");
                return;
            }
            XDocument document;
            try
            {
                document = XDocument.Load(stream);
            }
            catch (Exception ex) when (ex is XmlException || ex is IOException)
            {
                Log("Core list is unreadable, nothing added: " + ex.Message);
                return;
            }
            foreach (XElement key in document.Descendants("publicKey"))
            {
                XElement rsaElement = key.Element("RSAKeyValue");
                AddKey(rsaElement != null ? rsaElement.ToString(SaveOptions.DisableFormatting) : key.Value, "core list");
            }
            lock (_sync)
            {
                foreach (XElement file in document.Descendants("file"))
                {
                    string name = (string)file.Attribute("name");
                    if (!string.IsNullOrWhiteSpace(name))
                    {
                        _coreFileNames.Add(Path.GetFileName(name.Trim()));
                    }
                }
            }
        }

        /// <summary>Stages every *.dll and *.exe of the program folder and its subfolders that the filter accepts and was not seen before, then checks them.</summary>
        public void VerifyNativeModules(Func<string, bool> filter)
        {
            // A folder that cannot be listed is logged and skipped; the others are still checked.
            var modules = new List<string>();
            var folders = new Stack<string>();
            folders.Push(AppDomain.CurrentDomain.BaseDirectory);
            while (folders.Count > 0)
            {
                string folder = folders.Pop();
                try
                {
                    modules.AddRange(Directory.GetFiles(folder, "*.dll"));
                    modules.AddRange(Directory.GetFiles(folder, "*.exe"));
                    foreach (string subfolder in Directory.GetDirectories(folder))
                    {
                        folders.Push(subfolder);
                    }
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    Log("Cannot list the folder " + folder + ": " + ex.Message);
                }
            }
            foreach (string module in modules)
            {
                // A missing filter means every module is checked.
                if (filter != null && !filter(module))
                {
                    continue;
                }
                lock (_sync)
                {
                    if (!_disposed && _seenModules.Add(Path.GetFullPath(module)))
                    {
                        _pending.Enqueue(Path.GetFullPath(module));
                    }
                }
            }
            ProcessPending();
        }

        /// <summary>Checks whatever is still staged and logs the totals so far.</summary>
        public void FinalizePendingVerifications()
        {
            ProcessPending();
            int checkedCount, failedCount;
            lock (_sync)
            {
                checkedCount = _checkedCount;
                failedCount = _failedCount;
            }
            Log(string.Format("{0} module(s) checked, {1} untrusted.", checkedCount, failedCount));
        }

        public void Dispose()
        {
            lock (_sync)
            {
                if (_disposed)
                {
                    return;
                }
                _disposed = true;
                _pending.Clear();
            }
            InvalidVerificationResult = null;
            Log("Service stopped.");
        }

        private void ProcessPending()
        {
            while (true)
            {
                string module;
                lock (_sync)
                {
                    if (_disposed || _pending.Count == 0)
                    {
                        return;
                    }
                    module = _pending.Dequeue();
                }
                VerifyModule(module);
            }
        }

        private void VerifyModule(string module)
        {
            string reason;
            bool valid = _verifier.Verify(module, out reason);
            bool coreFile;
            lock (_sync)
            {
                _checkedCount++;
                if (!valid)
                {
                    _failedCount++;
                }
                coreFile = _coreFileNames.Contains(Path.GetFileName(module));
            }
            if (valid)
            {
                return;
            }
            Log(string.Format("Untrusted module {0}{1}: {2}.", module, coreFile ? " (core system file)" : string.Empty, reason.TrimEnd('.')));
            // Raised outside the lock: subscribers may block (popups) or call back into the service.
            InvalidVerificationResult?.Invoke(this, new VerificationResultUpdateEventArgs(new VerificationResult(new FileInfo(module), coreFile)));
        }

        private void AddKey(string keyXml, string origin)
        {
            string reason;
            if (!_verifier.AddPublicKey(keyXml, out reason))
            {
                Log("Public key from " + origin + " skipped: " + reason.TrimEnd('.') + ".");
            }
        }

        private void ReadCertificateList(string listFile)
        {
            if (string.IsNullOrWhiteSpace(listFile) || !File.Exists(listFile))
            {
                Log("Certificate list not found: " + listFile);
                return;
            }
            try
            {
                string folder = Path.GetDirectoryName(Path.GetFullPath(listFile));
                XDocument document = XDocument.Load(listFile);
                lock (_sync)
                {
                    foreach (XElement file in document.Descendants("file"))
                    {
                        string name = (string)file.Attribute("name");
                        if (!string.IsNullOrWhiteSpace(name))
                        {
                            _additionalFiles.Add(new FileInfo(Path.Combine(folder, name.Trim())));
                        }
                    }
                }
            }
            catch (Exception ex) when (ex is XmlException || ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is NotSupportedException)
            {
                Log("Certificate list " + listFile + " is unreadable: " + ex.Message);
            }
        }

        /// <summary>Writes a line to the configured logger, else appends it to the log file the environment names (relative names go in the program folder); falls back to Trace.</summary>
        private void Log(string message)
        {
            string product = _environment != null ? _environment.ProductName : string.Empty;
            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss} [{1}] {2}", DateTime.Now, product, message);
            if (_configuration.Logger != null)
            {
                _configuration.Logger.Info(line);
                return;
            }
            lock (_logSync)
            {
                try
                {
                    string name = _environment?.LogFileName?.Invoke();
                    if (string.IsNullOrWhiteSpace(name))
                    {
                        Trace.WriteLine(line);
                        return;
                    }
                    File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name), line + Environment.NewLine);
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is NotSupportedException || ex is System.Security.SecurityException)
                {
                    Trace.WriteLine(line);
                }
            }
        }
    }
}
